/*
 * Backs the performance-metrics page, which shows recorded command execution times in a flat tree
 * data grid. FilterSource rereads every record from the metrics service into _executionTimes. It
 * keeps the command types whose boxes are on, newest first, and optionally one day and times up to
 * the slider value. ReApplyFilter then runs the content text filter through a
 * DataGridCollectionView and gives the result to the grid. Reactive subscriptions on the boxes,
 * filters, slider and filter text call these two methods.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Runtime.CompilerServices;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Models.TreeDataGrid;
using GuiClient.Shared.Helpers;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;
using GuiClient.Shared.ViewModels;
using LiteDB;
using ReactiveUI;
using Splat;

namespace GuiClient.Features.PerformanceMetrics.ViewModels;

public partial class PerformanceMetricsViewModel : ViewModelBase, IRoutableViewModel, INotifyPropertyChanged, IEnableLogger
{
    public PerformanceMetricsViewModel(IScreen screen, IMetricsService metricsService)
    {
        HostScreen = screen;
        _service = metricsService;
        // The view wraps _executionTimes itself, so it sees whatever FilterSource last loaded.
        _filteredExecutionTimes = new DataGridCollectionView(_executionTimes);
        Source = new FlatTreeDataGridSource<ExecutionTime>(_executionTimes)
        {
            Columns =
            {
                new TextColumn<ExecutionTime, XText2ALMCommands>("Command", x => x.CommandType),
                new TextColumn<ExecutionTime, DateTime>("Executed", x => x.DateTimeExecuted),
                new TextColumn<ExecutionTime, string?>("Content", x => x.Content),
                new TextColumn<ExecutionTime, long>("Time (ms)", x => x.Time),
            }
        };

        // Choosing days in the calendar keeps them and reloads, so the dates filter applies.
        SelectedDatesChangedEvent = (sender, _) =>
        {
            // The sender is cast to Calendar, so this handler only suits a Calendar.
            SelectedDates = ((Calendar)sender!).SelectedDates.ToList();
            FilterSource();
        };

        #region Commands

        // All four observables emit once at subscription and then on every change of their box.
        // The selector only maps the value to a bool, and nothing below filters on that bool.
        IObservable<bool> isShowText2ALMCheckBoxChecked =
            this.WhenAnyValue(x => x.IsShowText2ALM, y => y == true);
        IObservable<bool> isShowXText2ALMCheckBoxChecked =
            this.WhenAnyValue(x => x.IsShowXText2ALM, y => y == true);

        IObservable<bool> isShowText2ALMCheckBoxUnChecked =
            this.WhenAnyValue(x => x.IsShowText2ALM, y => y == false);
        IObservable<bool> isShowXText2ALMCheckBoxUnChecked =
            this.WhenAnyValue(x => x.IsShowXText2ALM, y => y == false);

        #endregion



        // Any command box change turns both filters off. The chained assignment sets
        // IsApplyDatesFilter first, then IsApplyTimeFilter, and each change fires its own
        // subscription below.
        Observable.Merge(isShowText2ALMCheckBoxUnChecked, isShowXText2ALMCheckBoxUnChecked)
            .Select(_ => IsApplyTimeFilter = IsApplyDatesFilter = false)
            .Subscribe(_ => ReApplyFilter());

        // Each change of the filter text reassigns the predicate, and ReApplyFilter refreshes the view.
        _filter.WhenAnyValue(x => x.ValueContent)
            .Select(_ => _filteredExecutionTimes.Filter = CollectionFilter)
            .Subscribe(_ => ReApplyFilter());

        // Any checkbox emission also reloads with the commands the checkboxes show, so one click
        // runs both this chain and the one above.
        Observable.Merge(isShowText2ALMCheckBoxChecked, isShowXText2ALMCheckBoxChecked)
            .Select(_ => _isApplyDefaultFilter = false)
            .Subscribe(_ => FilterSource());

        // Fires on each change of IsApplyTimeFilter, whether on or off. The Select always yields
        // true, so FilterSource runs every time with both command types forced on.
        this.WhenAnyValue(x => x.IsApplyTimeFilter, x => x == true)
            .Select(_ =>
            {
                _isApplyDefaultFilter = true;
                ReApplyFilter();
                return true;
            })
            .WhereTrue()
            .ForEachAsync(_ => FilterSource());

        // Each change of the Day check box reloads, so the dates filter applies or lifts.
        this.WhenAnyValue(x => x.IsApplyDatesFilter)
            .Subscribe(_ => FilterSource());

        // With the time filter on, a slider value of 250 keeps runs of 250 ms or less.
        this.WhenAnyValue(x => x.SliderValue)
            .Subscribe(value =>
            {
                _isApplyDefaultFilter = true;
                SliderValueMessage = value.ToString();
                FilterSource();
            });
    }

    public string UrlPathSegment => "executionTime";
    public IScreen HostScreen { get; }
    /// <summary>
    /// Replaced by the calendar handler; FilterSource compares only its last entry.
    /// </summary>
    public List<DateTime> SelectedDates = new();
    public FlatTreeDataGridSource<ExecutionTime> Source { get; }
    public EventHandler SelectedDatesChangedEvent { get; }

    #region Collections

    public ObservableCollection<ExecutionTime> ExecutionTimes { get; } = new();

    #endregion

    #region Properties

    public bool IsShowText2ALM
    {
        get => _isShowText2ALM;
        set => this.RaiseAndSetIfChanged(ref _isShowText2ALM, value);
    }

    public bool IsShowXText2ALM
    {
        get => _isShowXText2ALM;
        set => this.RaiseAndSetIfChanged(ref _isShowXText2ALM, value);
    }

    public bool IsApplyTimeFilter
    {
        get => _isApplyTimeFilter;
        set => this.RaiseAndSetIfChanged(ref _isApplyTimeFilter, value);
    }

    public bool IsApplyDatesFilter
    {
        get => _isApplyDatesFilter;
        set => this.RaiseAndSetIfChanged(ref _isApplyDatesFilter, value);
    }

    public bool IsItemsExist
    {
        get => _isItemsExist;
        set => this.RaiseAndSetIfChanged(ref _isItemsExist, value);
    }

    public long MaxExecutionTime
    {
        get => _maxExecutionTime;
        set => this.RaiseAndSetIfChanged(ref _maxExecutionTime, value);
    }

    public string SliderValueMessage
    {
        get => _sliderValueMessage;
        set => this.RaiseAndSetIfChanged(ref _sliderValueMessage, value);
    }

    public long SliderValue
    {
        get => _sliderValue;
        set => this.RaiseAndSetIfChanged(ref _sliderValue, value);
    }

    #endregion

    #region Utils

    /// <summary>
    /// Used to filter collection.
    /// </summary>
    /// <param name="executionTime">The exec time items.</param>
    /// <returns>A true or false value depending on the filters applied.</returns>
    bool CollectionFilter(object? executionTime) => executionTime is ExecutionTime x &&
                                                    (_filter.ValueContent is null ||
                                                     x.Content.Contains(_filter.ValueContent));

    async void FilterSource()
    {
        if (_isApplyDefaultFilter)
        {
            // Set through the fields, so no change is raised and the box subscriptions do not run
            // again.
            _isShowText2ALM = true;
            _isShowXText2ALM = true;
        }

        var executionTimes = await _service.LoadExecutionTimes();
        // Cleared after the await, so a load that overlaps another replaces the list rather than
        // adding to it.
        _executionTimes.Clear();
        // Taken over all records before filtering. DefaultIfEmpty makes an empty store give 0
        // rather than throw.
        MaxExecutionTime = executionTimes.Select(x => x.Time).DefaultIfEmpty().Max();
        // && binds tighter than ||, so each command type needs its own box on. Days compare as
        // dd/MM/yyyy text, so any time on the selected day matches. Last() needs a selected date
        // while the dates filter is on.
        executionTimes
            .Where(x => IsShowText2ALM && x.CommandType == XText2ALMCommands.Text2alm ||
                        IsShowXText2ALM && x.CommandType == XText2ALMCommands.XText2ALM)
            .OrderByDescending(x => x.DateTimeExecuted)
            .Where(x => !IsApplyDatesFilter ||
                        x.DateTimeExecuted.ToString("dd/MM/yyyy") == SelectedDates.Last().ToString("dd/MM/yyyy"))
            .Where(x => !IsApplyTimeFilter || x.Time <= SliderValue)
            .ToList()
            .ForEach(x => _executionTimes.Add(x));

        // The grid gets its items only from ReApplyFilter, so this call makes the grid follow
        // every reload.
        ReApplyFilter();
    }

    /// <summary>
    /// Used to update the collection filter
    /// </summary>
    private void ReApplyFilter()
    {
        // Refresh re-runs CollectionFilter over the current contents of _executionTimes.
        _filteredExecutionTimes.Filter = CollectionFilter;
        _filteredExecutionTimes.Refresh();
        // Cast is deferred, so the grid enumerates the view as it stands when it reads Items.
        Source.Items = _filteredExecutionTimes.Cast<ExecutionTime>();
    }

    #endregion

    #region Private

    /// <summary>
    /// When true, FilterSource turns both command types on before loading. The box chain clears it,
    /// and the time filter and slider set it.
    /// </summary>
    private bool _isApplyDefaultFilter;

    #endregion
}
