/*
 * Input for creating a project from a set of work ids, with a local check of its title and work
 * list.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;


namespace Pelrovio.PS.Auto.Core.Dtos.Projects
{
    public class InsertProjectDto
    {
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; }
        public List<Guid> WorkIds { get; set; } = new List<Guid>();
        public Guid InsertUserId { get; set; }
        public DateTime InsertTime { get; set; }
        /// <summary>
        /// Gathers all failures: a blank title and an empty WorkIds give BadRequest with two
        /// messages, while any non-blank title with at least one id keeps OK. WorkIds starts as an
        /// empty list, and Count is read with no null check, so it must not be set to null.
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
