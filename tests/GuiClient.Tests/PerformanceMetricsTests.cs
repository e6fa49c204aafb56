/*
 * Checks the performance metrics page on three stored times, 500 from yesterday at 23:59, 700 from
 * today at 10:00 and 300 from today at 11:00: their newest-first order, the type check boxes, the
 * case-sensitive content filter, the inclusive time limit, the calendar-driven day filter and
 * overlapping loads. Each test clears the store, writes the three times and opens the page by
 * navigation; Listed reads the times the grid view shows, in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using GuiClient.Features.MainWindow.ViewModels;
using GuiClient.Features.PerformanceMetrics.ViewModels;
using GuiClient.Features.PerformanceMetrics.Views;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services;
using GuiClient.Shared.Services.Interfaces;
using ReactiveUI;
using Xunit;
using static GuiClient.Tests.TestSupport;

namespace GuiClient.Tests;

public class PerformanceMetricsTests : IDisposable
{
    /// <summary>
    /// Only a minute before today, so the today filter has to leave it out by its date.
    /// </summary>
    private static readonly DateTime Yesterday = DateTime.Today.AddDays(-1).AddHours(23).AddMinutes(59);
    private static readonly DateTime Today = DateTime.Today.AddHours(10);
    private readonly MetricsService _service = new();
    private readonly PerformanceMetricsViewModel _metrics;

    public PerformanceMetricsTests()
    {
        _service.RemoveAllExecutionTimes();
        _service.WriteExecutionTimes(
            new ExecutionTime { CommandType = XText2ALMCommands.Text2alm, Content = "text2alm", Time = 500, DateTimeExecuted = Yesterday },
            new ExecutionTime { CommandType = XText2ALMCommands.XText2ALM, Content = "xtext2ALM", Time = 700, DateTimeExecuted = Today },
            new ExecutionTime { CommandType = XText2ALMCommands.Text2alm, Content = "text2alm", Time = 300, DateTimeExecuted = Today.AddHours(1) });
        _metrics = Open(_service);
    }

    private static PerformanceMetricsViewModel Open(IMetricsService service)
    {
        var mainWindow = new MainWindowViewModel(new FileService(), service, null!);
        mainWindow.PerformanceMetrics.Execute().Subscribe();
        return (PerformanceMetricsViewModel)mainWindow.Router.GetCurrentViewModel()!;
    }

    public void Dispose() => _service.Dispose();

    private long[] Listed() => _metrics.Source.Items.Select(x => x.Time).ToArray();

    [AvaloniaFact]
    public void TheStoredTimesAreListedNewestFirstWithBothTypesShown()
    {
        // 11:00, then 10:00, then yesterday; the largest time, 700, becomes the maximum.
        Assert.Equal(new[] { 300L, 700L, 500L }, Listed());
        Assert.True(_metrics.IsShowText2ALM && _metrics.IsShowXText2ALM);
        Assert.Equal(700, _metrics.MaxExecutionTime);
    }

    [AvaloniaFact]
    public void EachTypeCheckBoxShowsOnlyItsCommands()
    {
        _metrics.IsShowXText2ALM = false;
        // With xtext2alm hidden, the two text2alm times remain, still newest first.
        Assert.Equal(new[] { 300L, 500L }, Listed());

        _metrics.IsShowXText2ALM = true;
        _metrics.IsShowText2ALM = false;
        Assert.Equal(new[] { 700L }, Listed());
    }

    [AvaloniaFact]
    public void TheFilterTextMatchesContentCaseSensitively()
    {
        _metrics.Filter.ValueContent = "text";
        // "text" is in both text2alm and xtext2ALM, "ALM" only in xtext2ALM, and "Text" in
        // neither.
        Assert.Equal(new[] { 300L, 700L, 500L }, Listed());
        _metrics.Filter.ValueContent = "ALM";
        Assert.Equal(new[] { 700L }, Listed());
        _metrics.Filter.ValueContent = "Text";
        Assert.Empty(Listed());
    }

    [AvaloniaFact]
    public void TheTimeLimitIsInclusive()
    {
        _metrics.IsApplyTimeFilter = true;
        _metrics.SliderValue = 500;
        // 300 and 500 pass a limit of 500, since a time equal to the limit stays; 700 goes.
        Assert.Equal(new[] { 300L, 500L }, Listed());
        Assert.Equal("500", _metrics.SliderValueMessage);
    }

    [AvaloniaFact]
    public void TheDayCheckBoxAppliesAndLiftsTheCalendarsDay()
    {
        // Setting the DataContext makes the view select today in its calendar, so the day filter
        // starts on today.
        var view = new PerformanceMetricsView { DataContext = _metrics };
        _metrics.IsApplyDatesFilter = true;
        Assert.Equal(new[] { 300L, 700L }, Listed());

        view.FindControl<Calendar>("Dates")!.SelectedDate = Yesterday.Date;
        // Choosing yesterday in the calendar reaches the view model through the view's handler and
        // leaves only 500.
        Assert.Equal(new[] { 500L }, Listed());

        _metrics.IsApplyDatesFilter = false;
        Assert.Equal(new[] { 300L, 700L, 500L }, Listed());
    }

    [AvaloniaFact]
    public void LoadsThatOverlapListEachTimeOnce()
    {
        var slow = new SlowMetricsService(_service);
        var metrics = Open(slow);
        // The slider is set right after opening, while the opening load may still be in its 50 ms
        // delay.
        metrics.SliderValue = 400;

        Until(() => slow.Loading == 0);
        // RunJobs processes pending UI thread work before the list is read.
        Dispatcher.UIThread.RunJobs();
        // Each stored time appears exactly once, in newest-first order.
        Assert.Equal(new[] { 300L, 700L, 500L }, metrics.Source.Items.Select(x => x.Time));
    }

    /// <summary>
    /// The metrics service with loads that end a little later, so that they overlap.
    /// </summary>
    private sealed class SlowMetricsService(IMetricsService service) : IMetricsService
    {
        public int Loading;

        public async Task<IEnumerable<ExecutionTime>> LoadExecutionTimes()
        {
            Loading++;
            await Task.Delay(50);
            // Loading drops before the inner load starts, so zero means no load is still in its
            // delay, not that every load has returned.
            Loading--;
            return await service.LoadExecutionTimes();
        }

        public Task WriteExecutionTimes(IEnumerable<ExecutionTime> executionTimes) => service.WriteExecutionTimes(executionTimes);
        public Task RemoveAllExecutionTimes() => service.RemoveAllExecutionTimes();
        public Task RemoveExecutionTime(IEnumerable<string> ids) => service.RemoveExecutionTime(ids);
        /// <summary>
        /// Dispose does nothing, since the wrapped service is disposed by the test class.
        /// </summary>
        public void Dispose() { }
    }
}
