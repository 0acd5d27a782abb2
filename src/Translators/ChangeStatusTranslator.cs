using Pelrovio.PS.Auto.Core.Enumeration.Projects;

namespace Pelrovio.PS.Auto.Core.Translators;

/// <summary>
/// Maps each project status to its Persian display label; any value not listed here yields an empty
/// string rather than throwing.
/// </summary>
public static class ChangeStatusTranslator
{
    /// <summary>
    /// این متد ما را در تبدیل وضعیت پروژه یاری می کند
    /// </summary>
    /// <param name="projectStatusEnum"></param>
    /// <returns></returns>
    public static string Translate(this ProjectStatusEnum projectStatusEnum) =>
        projectStatusEnum switch
        {
             ProjectStatusEnum.None => "نامشخص",
             ProjectStatusEnum.Accepted => "تایید شده",
             ProjectStatusEnum.Rejected => "رد شده",
            _ => string.Empty,
        };
}
