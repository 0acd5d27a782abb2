/*
 * The material of a work: color, black-and-white or slide for each film size or flat, plus digital
 * and picture. None is the zero value.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;
public enum MaterialTypeEnum
{
    None,
    Color110,
    BW110,
    Slide110,
    Color120,
    BW120,
    Slide120,
    Color126,
    BW126,
    Slide126,
    Color135,
    BW135,
    Slide135,
    ColorFlat,
    BWFlat,
    SlideFlat,
    Digital,
    Picture

}
