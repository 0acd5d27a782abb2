/*
 * Search criteria for CollectionService.GetList, nested in the paging request. Each field is
 * nullable, so any criterion may be left unset.
 */
namespace Pelrovio.PS.Auto.Core.Dtos.Collections
{
    public class CollectionSearchDto
    {
        public string? Code { get; set; }
        public Guid? OwnerId { get; set; }
        public string? OwnerFullName { get; set; }
        public Guid? PhotographerId { get; set; }
        public string? PhotographerFullName { get; set; }
    }
}
