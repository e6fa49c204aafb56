using System;
using ReactiveUI;

namespace GuiClient.Shared.ViewModels;

/// <summary>
/// Base of every view model; ViewLocator matches its subclasses. Holds the members the item view
/// models fill from their models.
/// </summary>
public class ViewModelBase : ReactiveObject
{
    public string? Id { get; set; }
    public long WordCount { get; set; }
    public long LineCount { get; set; }
    public DateTime DateTimeExecuted { get; set; }
    public long Time { get; set; }
    public string? CommandType { get; set; }
}
