/*
 * Input for adding one work to a collection. It carries the catalogue fields, the target
 * CollectionId and the uploaded file's content description, and checks the required parts before
 * sending.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Dtos.Works
{
    public class InsertWorkDto
    {
        public WorkShareLevel WorkShareLevel { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public string Subject { get; set; }
        public string PublicFigure { get; set; }
        public string Location { get; set; }
        public string? Description { get; set; }
        public DateTime? PictureDate { get; set; }
        public DateTime? SecondPictureDate { get; set; }
        public DateEnum? Date { get; set; }
        public string FileNumber { get; set; }
        public string FrameNumber { get; set; }
        public string Binder { get; set; }
        public Guid CollectionId { get; set; }
        /// <summary>
        /// Runs every check and gathers all failures instead of stopping at the first. Status
        /// starts as OK and any failed check sets BadRequest and adds its message. For example, a
        /// missing file and an empty CollectionId give BadRequest with two messages.
        /// </summary>
        public ResponseDto Validate()
        {
            var result = new ResponseDto
            {
                HttpStatusCode = HttpStatusCode.OK
            };
            // InsertContentDto starts as a new instance, so it is null only if a caller assigned
            // null; a null or empty FileName counts as no file.
            if (InsertContentDto == null || string.IsNullOrEmpty(InsertContentDto.FileName))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("اثر نمی‌تواند خالی باشد");
            }
            if (this.CollectionId == Guid.Empty)
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("مجموعه آثار نمی‌تواند خالی باشد");
            }
            return result;
        }
        public InsertContentDto InsertContentDto { get; set; } = new InsertContentDto();
    }
}
