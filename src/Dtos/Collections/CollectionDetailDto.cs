/*
 * One detail row of a collection as read back: a material type, a file range with negative and
 * frame counts, and an archive set of the same values. All ranges and counts are nullable, so any
 * of them may be absent.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Dtos.Collections
{
    public class CollectionDetailDto
    {
        public Guid Id { get; set; }
        public string? FromFile { get; set; }
        public string? ToFile { get; set; }
        public int? NegativeCount { get; set; }
        public int? FrameCount { get; set; }
        public string? ArchiveFromFile { get; set; }
        public string? ArchiveToFile { get; set; }
        public int? ArchiveNegativeCount { get; set; }
        public int? ArchiveFrameCount { get; set; }
        public MaterialTypeEnum MaterialType { get; set; }


    }
}
