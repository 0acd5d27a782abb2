using Pelrovio.PS.Auto.Core.Enumeration.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.Core.Translators;

namespace Pelrovio.PS.Auto.Core.Tests;

// The translators: a listed value gives its Persian label, an unlisted one an empty string.
public class TranslatorTests
{
    [Fact]
    public void ProjectStatus_labels()
    {
        Assert.Equal("تایید شده", ProjectStatusEnum.Accepted.Translate());
        Assert.Equal(string.Empty, ((ProjectStatusEnum)99).Translate());
    }

    [Fact]
    public void MaterialType_labels()
    {
        Assert.Equal("135 سیاه و سفید", MaterialTypeEnum.BW135.Translate());
        Assert.Equal(string.Empty, ((MaterialTypeEnum)99).Translate());
    }
}
