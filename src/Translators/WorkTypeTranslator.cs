/*
 * Turns a film or material type into its Persian display label. The label pairs the film format
 * number with color, black-and-white or slide, or names flat, printed-photo and digital types.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Translators;

/// <summary>
/// The switch expression has one arm per named member. Any other value, such as an integer cast to
/// the enum, falls to the discard arm and returns string.Empty rather than throwing.
/// </summary>
public static class WorkTypeTranslator
{
    /// <summary>
    /// این متد ما را در تبدیل نوع اثر یاری می کند
    /// </summary>
    /// <param name="materialType"></param>
    /// <returns></returns>
    public static string Translate(this MaterialTypeEnum materialType) =>
        materialType switch
        {
            MaterialTypeEnum.None => "نامشخص",
            MaterialTypeEnum.Color110=> "110 رنگی",
            MaterialTypeEnum.BW110=> "110 سیاه و سفید",
            MaterialTypeEnum.Slide110=> "110 اسلاید",
            MaterialTypeEnum.Color120=> "120 رنگی",
            MaterialTypeEnum.BW120=> "120 سیاه و سفید",
            MaterialTypeEnum.Slide120=> "120 اسلاید",
            MaterialTypeEnum.Color126=> "126 رنگی",
            MaterialTypeEnum.BW126=> "126 سیاه و سفید",
            MaterialTypeEnum.Slide126=> "126 اسلاید",
            MaterialTypeEnum.Color135=> "135 رنگی",
            MaterialTypeEnum.BW135=> "135 سیاه و سفید",
            MaterialTypeEnum.Slide135=> "135 اسلاید",
            MaterialTypeEnum.ColorFlat=> "فلت رنگی",
            MaterialTypeEnum.BWFlat=> "فلت سیاه و سفید",
            MaterialTypeEnum.SlideFlat=> "اسلاید فلت",
            MaterialTypeEnum.Picture=> "عکس فیزیکی",
            MaterialTypeEnum.Digital=> "دیجیتال",
            _=>string.Empty
        };
}
