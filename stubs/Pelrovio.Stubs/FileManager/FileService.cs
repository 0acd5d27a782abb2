/*
 * Stand-in for the maker's file manager (Pelrovio.PS.Auto.FileManager), which no registry serves:
 * stores an uploaded file's bytes under one folder.
 */
using Pelrovio.PS.Auto.FileManager.Dtos.Contents;

namespace Pelrovio.PS.Auto.FileManager.Services;

public class FileService
{
    private readonly string _folder;

    public FileService(string folder)
    {
        _folder = folder;
    }

    /// <summary>
    /// Writes the bytes under a new name that keeps the file's extension, and returns the full
    /// path of the stored file.
    /// </summary>
    public string Save(InsertContentDto content)
    {
        Directory.CreateDirectory(_folder);
        var path = Path.GetFullPath(Path.Combine(_folder, $"{Guid.NewGuid()}{Path.GetExtension(content.FileName)}"));
        File.WriteAllBytes(path, content.Content);
        return path;
    }
}
