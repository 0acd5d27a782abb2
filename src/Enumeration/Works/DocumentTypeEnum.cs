/*
 * The kinds of document version kept for a work. None is the zero value.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;
public enum DocumentTypeEnum
{
    None,
    Original,
    Minify,
    Watermarked
}
