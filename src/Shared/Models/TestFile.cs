/*
 * Data for one test file. Id starts empty, and any assignment stores a new GUID instead of the
 * given value.
 */
using System;

namespace GuiClient.Shared.Models;

public class TestFile
{
    private string _id = string.Empty;

    public string Id
    {
        get => _id;
        set => _id = Guid.NewGuid().ToString();
    }

    public string? Name { get; set; }
    public string? Content { get; set; }
    public long WordCount { get; set; }
    public long LineCount { get; set; }
}
