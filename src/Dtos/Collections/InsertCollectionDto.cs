/*
 * Input for CollectionService.Insert: code, description, keeping location, detail rows, the owner
 * flag, and the owner and photographer ids.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Dtos.Collections
{
    public class InsertCollectionDto
    {
        public string Code { get; set; } = string.Empty;
        public string? Description { get; set; }
        public Guid KeepingLocationId { get; set; }
        public List<InsertCollectionDetailDto> InsertCollectionDetailDtos { get; set; } = new List<InsertCollectionDetailDto>();
        public bool PhotographerISOwner { get; set; }
        public Guid? OwnerId { get; set; }
        public Guid PhotographerId { get; set; }
        /// <summary>
        /// Only Code is checked: a blank or whitespace code gives BadRequest with one message. An
        /// empty PhotographerId or KeepingLocationId, a null OwnerId or an empty detail list still
        /// returns OK.
        /// </summary>
        public ResponseDto Validate()
        {
            var result = new ResponseDto { HttpStatusCode = System.Net.HttpStatusCode.OK };
            if (string.IsNullOrWhiteSpace(Code))
            {
                result.Messages.Add("کد مجموعه نمی‌تواند خالی باشد");
                result.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
            }
            return result;
        }
    }
}
