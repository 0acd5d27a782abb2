/*
 * Holds the edits for a photo collection, namely its code, owner, photographer, storage place and
 * detail rows, and checks them before use. Validate starts from an OK response and only drops to
 * BadRequest with a message when Code is blank. No other field is checked.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Dtos.Collections;

public class UpdateCollectionDto
{
    public Guid Id { get; set; }

    public string Code { get; set; } = string.Empty;
    public string? Description { get; set; }
    public Guid KeepingLocationId { get; set; }
    public bool PhotographerISOwner { get; set; }
    public Guid? OwnerId { get; set; }
    public Guid PhotographerId { get; set; }
    public List<InsertCollectionDetailDto> InsertCollectionDetailDtos { get; set; } = [];
    public ResponseDto Validate()
    {
        var result = new ResponseDto()
        {
            HttpStatusCode = HttpStatusCode.OK
        };

        // A code of only spaces also fails here, because the check uses IsNullOrWhiteSpace.
        if (string.IsNullOrWhiteSpace(Code))
        {
            result.Messages.Add("کد مجموعه نمی‌تواند خالی باشد");
            result.HttpStatusCode = HttpStatusCode.BadRequest;
        }

        return result;
    }
}
