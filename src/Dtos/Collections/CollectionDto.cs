/*
 * Read model of a photo collection as returned by GetItem and GetList. It gives the owner,
 * photographer and keeping location both as ids and as display names, along with the detail rows
 * and the insert details.
 */
namespace Pelrovio.PS.Auto.Core.Dtos.Collections
{
    public class CollectionDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; } = string.Empty;
        public string? Description { get; set; }
        public bool PhotographerISOwner { get; set; }
        /// <summary>
        /// Nullable, unlike PhotographerId, so a collection may come back with no owner id.
        /// </summary>
        public Guid? OwnerId { get; set; }
        public Guid PhotographerId { get; set; }
        public Guid KeepingLocationId { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null when the JSON omits it.
        /// </summary>
        public List<CollectionDetailDto> CollectionDetails { get; set; } = new List<CollectionDetailDto>();
        public string OwnerFullName { get; set; } = string.Empty;
        public string PhotographerFullName { get; set; } = string.Empty;
        public string KeepingLocationTitle { get; set; }
        public Guid? InsertUserId { get; set; }
        public string? InsertUserFullName { get; set; }
        public DateTime InsertTime { get; set; }
    }
}
