/*
 * Holds the performance metrics page's state: the metrics service, the loaded execution times with
 * a grid view over them, switches for the type, time and day filters, the maximum time and slider
 * values, and a content filter object that notifies bindings when its text changes.
 */
using System.Collections.ObjectModel;
using Avalonia.Collections;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;
using ReactiveUI;

namespace GuiClient.Features.PerformanceMetrics.ViewModels;

public partial class PerformanceMetricsViewModel
{
    private readonly IMetricsService _service;
    private readonly ObservableCollection<ExecutionTime> _executionTimes = new();
    private readonly DataGridCollectionView _filteredExecutionTimes;
    private readonly ContentFilter _filter = new();
    /// <summary>
    /// Both command types are listed until a check box is cleared.
    /// </summary>
    private bool _isShowText2ALM = true;
    private bool _isShowXText2ALM = true;
    private bool _isApplyTimeFilter;
    private bool _isApplyDatesFilter;
    private bool _isItemsExist;
    private long _maxExecutionTime;
    private string _sliderValueMessage = "";
    private long _sliderValue;

    /// <summary>
    /// The filter text box writes here.
    /// </summary>
    public ContentFilter Filter => _filter;
}

/// <summary>
/// The text that Content must contain.
/// </summary>
public class ContentFilter : ReactiveObject
{
    private string? _valueContent;

    public string? ValueContent
    {
        get => _valueContent;
        // RaiseAndSetIfChanged notifies only when the text actually changes, so setting the same
        // text again sends no update.
        set => this.RaiseAndSetIfChanged(ref _valueContent, value);
    }
}
