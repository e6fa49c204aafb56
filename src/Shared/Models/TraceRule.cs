/*
 * A trace rule whose LiteDB id is its own text.
 */
using LiteDB;

namespace GuiClient.Shared.Models;

public class TraceRule
{
    [BsonId]
    public string? Id
    {
        get => Rule;
        set { }
    }

    public string? Rule { get; set; }
}
