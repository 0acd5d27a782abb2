/*
 * Input for changing an existing work. It holds InsertWorkDto's fields plus Id and Code, and
 * checks its required values before sending.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Dtos.Works
{
    public class UpdateWorkDto
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Starts empty, so Validate fails unless a caller sets a code.
        /// </summary>
        public string Code { get; set; } = string.Empty;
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
        public InsertContentDto InsertContentDto { get; set; } = new InsertContentDto();
        /// <summary>
        /// Unlike the insert check, this one does not look at the file, so InsertContentDto may
        /// stay at its empty default. Code and CollectionId are both required, and failures are
        /// gathered. For example, a code of a single space gives BadRequest, and with an empty
        /// CollectionId as well there are two messages.
        /// </summary>
        public ResponseDto Validate()
        {
            var result = new ResponseDto
            {
                HttpStatusCode = HttpStatusCode.OK
            };
            if (string.IsNullOrWhiteSpace(this.Code))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("کد اثر نمی‌تواند خالی باشد");
            }
            if (this.CollectionId == Guid.Empty)
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("مجموعه آثار نمی‌تواند خالی باشد");
            }
            return result;
        }
    }
}
