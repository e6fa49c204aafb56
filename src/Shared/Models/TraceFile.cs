using LiteDB;

namespace GuiClient.Shared.Models;

public class TraceFile
{
    /// <summary>
    /// FileService sets this to the file's full path.
    /// </summary>
    public string Id { get; set; }
    public string? Name { get; set; }
    public string? Content { get; set; }
}
