/*
 * One detail row sent when adding a collection. It has the same fields as CollectionDetailDto
 * except Id: a material type, a file range with negative and frame counts, and an archive set of
 * the same nullable values.
 */
using Pelrovio.PS.Auto.Core.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Dtos.Collections
{
    public class InsertCollectionDetailDto
    {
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
