/*
 * Drives the command center through the main window: each test starts from a fresh user folder
 * with two test files, one untested case and one trace file, opens the command center by
 * navigation, runs a command and then checks the files the tool wrote, the stored execution times
 * and the log folders. A run counts as finished once the output viewer has been pushed onto the
 * router.
 */
using System;
using System.IO;
using System.Linq;
using Avalonia.Headless.XUnit;
using GuiClient.Features.CommandCenter.ViewModels;
using GuiClient.Features.MainWindow.ViewModels;
using GuiClient.Features.OutputViewer.ViewModels;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services;
using ReactiveUI;
using Xunit;
using static GuiClient.Tests.TestSupport;

namespace GuiClient.Tests;

public class CommandCenterTests : IDisposable
{
    private readonly string _root = FreshUserFolder();
    private readonly MetricsService _metricsService = new();
    private readonly TraceFileBuilderService _traceFileBuilderService = new();
    private readonly MainWindowViewModel _mainWindow;

    public CommandCenterTests()
    {
        File.WriteAllText(Path.Combine(XclingoPaths.TestFilePath, "one.lp"), "a(1).\nb(2).\n");
        File.WriteAllText(Path.Combine(XclingoPaths.TestFilePath, "two.lp"), "c(3).\n");
        // The tool reads its folder of untested cases after the chosen inputs.
        Directory.CreateDirectory(Path.Combine(XclingoPaths.TestFilePath, "untested"));
        File.WriteAllText(Path.Combine(XclingoPaths.TestFilePath, "untested", "three.lp"), "d(4).\n");
        // The trace is a single mute line, which the first test expects at the head of two.lp's
        // explanation file.
        File.WriteAllText(Path.Combine(_root, "trace", "rules.trace"), "%!mute a(X).\n");
        // Stored times are cleared so each test sees only the times its own run records.
        _metricsService.RemoveAllExecutionTimes();
        _mainWindow = new MainWindowViewModel(new FileService(), _metricsService, _traceFileBuilderService);
    }

    public void Dispose()
    {
        _metricsService.Dispose();
        _traceFileBuilderService.Dispose();
    }

    private CommandCenterViewModel Open()
    {
        // The command is executed for its navigation; the new page is then read off the router.
        _mainWindow.CommandCenter.Execute().Subscribe();
        return (CommandCenterViewModel)_mainWindow.Router.GetCurrentViewModel()!;
    }

    private void Run(System.Windows.Input.ICommand command)
    {
        // Pages are counted first, since a run ends by pushing the output viewer; Until is given
        // the condition that the stack has grown past this count.
        var pages = _mainWindow.Router.NavigationStack.Count;
        command.Execute(null);
        Until(() => _mainWindow.Router.NavigationStack.Count > pages);
        Assert.IsType<OutputViewModel>(_mainWindow.Router.GetCurrentViewModel());
    }

    private string Output(string name) => Path.Combine(XclingoPaths.XClingoOutputFilePath, name);

    [AvaloniaFact]
    public void XText2AlmRunsTheChosenTestsWithTheTraceAndSolverAndRecordsItsTime()
    {
        var commandCenter = Open();
        foreach (var test in commandCenter.TestFiles)
            commandCenter.SelectedTestFiles.Add(test);
        commandCenter.SelectedTraceFiles.Add(commandCenter.TraceFiles.Single(x => x.Name == "rules.trace"));
        commandCenter.SolverOption.Sat.IsChecked = true;
        commandCenter.NumberOfMotifsOptions.Value = 2;

        Run(commandCenter.XText2Alm);

        var one = File.ReadAllLines(Output("one.lp"));
        // The first three lines name the command, the input and the checked solver, sat.
        Assert.Equal(new[] { "command: xtext2alm", "input: one.lp", "solver: sat" }, one[..3]);
        // From the seventh line on, one.lp's two facts appear twice, with the motifs number set to
        // 2.
        Assert.Equal(new[] { "a(1).", "b(2).", "a(1).", "b(2)." }, one[6..]);
        Assert.True(File.Exists(Output("two.lp")));
        Assert.True(File.Exists(Output("three.lp")));
        Assert.Equal("%!mute a(X).\nc(3).\n",
            File.ReadAllText(Path.Combine(XclingoPaths.ClingoOutputFilePathRoot, "two.lp.XText2ALM")));
        var time = Assert.Single(_metricsService.LoadExecutionTimes().Result);
        // Exactly one time is stored for this xtext2alm run, tagged with its command type and
        // content text.
        Assert.Equal((XText2ALMCommands.XText2ALM, "xtext2ALM"), (time.CommandType, time.Content));
        Assert.False(commandCenter.IsExecuting);
    }

    [AvaloniaFact]
    public void Text2AlmWithNoTestChosenReadsEveryTestAndRecordsNoTime()
    {
        Run(Open().Text2Alm);

        foreach (var name in new[] { "one.lp", "two.lp", "three.lp" })
            Assert.Equal("command: text2alm", File.ReadLines(Output(name)).First());
        // text2alm leaves no explanation file, and no time is stored for it.
        Assert.False(File.Exists(Path.Combine(XclingoPaths.ClingoOutputFilePathRoot, "one.lp.XText2ALM")));
        Assert.Empty(_metricsService.LoadExecutionTimes().Result);
    }

    [AvaloniaFact]
    public void ASecondRunSendsOnlyItsOwnCommands()
    {
        // Both runs use the same view model and so the same command list.
        var commandCenter = Open();
        Run(commandCenter.Text2Alm);
        Run(commandCenter.Text2Alm);

        // Each create_test_case logs to a new folder, so a repeated one would leave a third.
        Assert.Equal(2, Directory.GetDirectories(_root, "log*").Length);
    }
}
