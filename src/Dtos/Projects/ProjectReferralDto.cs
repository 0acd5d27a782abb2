/*
 * Request that pairs a project Id with a RoleId and a Description.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;


namespace Pelrovio.PS.Auto.Core.Dtos.Projects
{
    public class ProjectReferralDto
    {
        public Guid Id { get; set; }
        public Guid RoleId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only RoleId is checked: an empty Guid gives BadRequest with one message, and Id and
        /// Description pass whatever they hold.
        /// </summary>
        public ResponseDto Validate()
        {
            var result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };
            if (RoleId == Guid.Empty)
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("لطفا یک نقش را جهت ارجاع انتخاب کنید");
            }
            return result;
        }
    }
    
}
