namespace Pelrovio.PS.Auto.Core.Enumeration.Works;

public enum WorkShareLevel
{
    None,
    Public,
    Private
}
