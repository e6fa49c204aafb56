/*
 * Runs the main window from a missing user folder: pressing the only visible button starts the
 * system, which must make the data folders and land on the command center; then each navigation
 * command must push its page, and going back must pop one.
 */
using System;
using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using GuiClient.Features.CommandCenter.ViewModels;
using GuiClient.Features.MainWindow.ViewModels;
using GuiClient.Features.MainWindow.Views;
using GuiClient.Features.OutputViewer.ViewModels;
using GuiClient.Features.PerformanceMetrics.ViewModels;
using GuiClient.Features.TraceFileBuilder.ViewModels;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services;
using ReactiveUI;
using Xunit;
using static GuiClient.Tests.TestSupport;

namespace GuiClient.Tests;

public class MainWindowTests
{
    [AvaloniaFact]
    public void StartMakesTheFoldersLandsOnTheCommandCenterAndEachButtonOpensItsPage()
    {
        // The fresh folder is deleted so that starting has to create the data folders itself.
        Directory.Delete(FreshUserFolder(), true);
        // The started flag is static and may be left set by another test, so it is reset first.
        SystemStart.IsStarted = false;
        using var metricsService = new MetricsService();
        using var traceFileBuilderService = new TraceFileBuilderService();
        var viewModel = new MainWindowViewModel(new FileService(), metricsService, traceFileBuilderService);
        var window = new MainWindowView { DataContext = viewModel };
        window.Show();

        // Before start, the start button is expected to be the only visible button in the window.
        var start = window.GetVisualDescendants().OfType<Button>().Single(x => x.IsEffectivelyVisible);
        start.Command!.Execute(null);
        Until(() => viewModel.Router.GetCurrentViewModel() is CommandCenterViewModel);

        Assert.True(Directory.Exists(XclingoPaths.XClingoOutputFilePath));
        Assert.True(Directory.Exists(Path.GetDirectoryName(XclingoPaths.TraceFilePath)));
        Assert.True(viewModel.IsStarted);
        Assert.False(viewModel.StartSystemNotPressed || viewModel.SystemStarting);

        viewModel.OutputViewer.Execute().Subscribe();
        Assert.IsType<OutputViewModel>(viewModel.Router.GetCurrentViewModel());
        viewModel.PerformanceMetrics.Execute().Subscribe();
        Assert.IsType<PerformanceMetricsViewModel>(viewModel.Router.GetCurrentViewModel());
        viewModel.TraceFileBuilder.Execute().Subscribe();
        Assert.IsType<TraceFileBuilderViewModel>(viewModel.Router.GetCurrentViewModel());
        viewModel.GoBack.Execute().Subscribe();
        // Going back pops the trace file builder and returns to the page opened before it.
        Assert.IsType<PerformanceMetricsViewModel>(viewModel.Router.GetCurrentViewModel());
        window.Close();
    }
}
