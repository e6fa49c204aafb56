using System;
using System.IO;
using LiteDB;

namespace GuiClient.Shared.Models;

public class TraceFile
{
    public TraceFile()
    {
    }

    /// <summary>
    /// A trace file named by its path relative to the user's folder; the content is empty while
    /// the file does not exist.
    /// </summary>
    public TraceFile(string path)
    {
        Id = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuiClient",
            Environment.UserName, path);
        Name = path;
        Content = File.Exists(Id) ? File.ReadAllText(Id) : "";
    }

    /// <summary>
    /// FileService sets this to the file's full path.
    /// </summary>
    public string Id { get; set; }
    public string? Name { get; set; }
    public string? Content { get; set; }
}
