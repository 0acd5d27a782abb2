/*
 * Stand-in for the maker's file manager (Pelrovio.PS.Auto.FileManager), which no registry serves:
 * an uploaded file as a work carries it.
 */
namespace Pelrovio.PS.Auto.FileManager.Dtos.Contents;

public class InsertContentDto
{
    public string FileName { get; set; } = string.Empty;
    public byte[] Content { get; set; } = [];
    public string ContentType { get; set; } = string.Empty;
}
