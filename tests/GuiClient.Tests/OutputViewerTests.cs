/*
 * Checks the output viewer against a fresh output tree holding two explanation files, a solver
 * output and a folder in each place: the viewer lists only files, its switch toggles between the
 * two folders, and choosing a file shows its content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avalonia.Headless.XUnit;
using GuiClient.Features.MainWindow.ViewModels;
using GuiClient.Features.OutputViewer.ViewModels;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services;
using ReactiveUI;
using Xunit;
using static GuiClient.Tests.TestSupport;

namespace GuiClient.Tests;

public class OutputViewerTests
{
    private static OutputViewModel Open()
    {
        FreshUserFolder();
        var root = XclingoPaths.ClingoOutputFilePathRoot;
        File.WriteAllText(Path.Combine(root, "a.lp.XText2ALM"), "rule a.\nfact a.\n");
        File.WriteAllText(Path.Combine(root, "b.lp.XText2ALM"), "rule b.\n");
        Directory.CreateDirectory(Path.Combine(root, "folder.XText2ALM"));
        File.WriteAllText(Path.Combine(XclingoPaths.XClingoOutputFilePath, "c.lp"), "solved c.\n");
        Directory.CreateDirectory(Path.Combine(XclingoPaths.XClingoOutputFilePath, "folder"));
        // Only the file service is real; the other two services are null! and so must not be
        // touched on the way to this page.
        var mainWindow = new MainWindowViewModel(new FileService(), null!, null!);
        mainWindow.OutputViewer.Execute().Subscribe();
        return (OutputViewModel)mainWindow.Router.GetCurrentViewModel()!;
    }

    private static IEnumerable<string> Names(OutputViewModel viewer) => viewer.OutputFiles.Select(x => x.Name).Order();

    [AvaloniaFact]
    public void TheViewerListsTheExplanationsAndTheSwitchShowsOnlyTheSolverOutputsAndBack()
    {
        var viewer = Open();
        // The folder named folder.XText2ALM is left out, so only the two files are listed.
        Assert.Equal(new[] { "a.lp.XText2ALM", "b.lp.XText2ALM" }, Names(viewer));

        viewer.SwitchDir.Execute(null);
        // Switched, only c.lp is listed; the subfolder there is left out too.
        Assert.Equal("solved c.\n", Assert.Single(viewer.OutputFiles).Content);

        viewer.SwitchDir.Execute(null);
        Assert.Equal(new[] { "a.lp.XText2ALM", "b.lp.XText2ALM" }, Names(viewer));
    }

    [AvaloniaFact]
    public void ChoosingAFileShowsItsContent()
    {
        var viewer = Open();
        var shown = new List<string?>();
        viewer.WhenAnyValue(x => x.Output).Subscribe(shown.Add);

        viewer.SelectedOutputFile = viewer.OutputFiles.Single(x => x.Name == "a.lp.XText2ALM");

        // WhenAnyValue sends the current text, None, before the chosen file's content.
        Assert.Equal(new[] { "None", "rule a.\nfact a.\n" }, shown);
        Assert.True(viewer.ItemSelected);
    }
}
