/*
 * Data for one output file: its path id, name, text, and word and line counts.
 */
namespace GuiClient.Features.OutputViewer.Models;

public class OutputFile
{
    public string Id { get; set; }
    public string? Name { get; set; }
    public string? Content { get; set; }
    public long WordCount { get; set; }
    public long LineCount { get; set; }
}
