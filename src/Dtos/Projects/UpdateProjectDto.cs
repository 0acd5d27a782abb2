/*
 * Input for changing a project, with InsertProjectDto's fields and checks plus the Id of the
 * project to change.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;


namespace Pelrovio.PS.Auto.Core.Dtos.Projects
{
    public class UpdateProjectDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; }
        public List<Guid> WorkIds { get; set; } = new List<Guid>();
        public Guid InsertUserId { get; set; }
        public DateTime InsertTime { get; set; }
        /// <summary>
        /// Id is not checked, so an empty Guid still passes. Title and WorkIds are checked as for
        /// insert, with all failures gathered, and WorkIds must not be null because Count is read
        /// directly.
        /// </summary>
        public ResponseDto Validate()
        {
            var result = new ResponseDto
            {
                HttpStatusCode = HttpStatusCode.OK
            };
            if (string.IsNullOrWhiteSpace(this.Title))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("عنوان نمی‌تواند خالی باشد");
            }
            if (this.WorkIds.Count == 0)
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("اثر نمی‌تواند خالی باشد");
            }
            return result;
        }
    }
}
