/*
 * One timed command run. Its LiteDB id is built from all four fields on each read, and assigned
 * ids are ignored.
 */
using System;
using LiteDB;

namespace GuiClient.Shared.Models;

public class ExecutionTime
{
    [BsonId]
    public string Id
    {
        get => $"{CommandType}-{DateTimeExecuted}-{Content}-{Time}";
        set { }
    }

    public DateTime DateTimeExecuted { get; set; }
    public string? Content { get; set; }
    public long Time { get; set; }
    public XText2ALMCommands CommandType { get; set; }
}
