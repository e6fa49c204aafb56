/*
 * Drives the trace-rule editor's view model the way the UI would, on the headless Avalonia
 * platform. It opens the editor through the main window's router and checks the store through the
 * same service instance. Each test starts from an empty rule store. Save, Add and AddStored run
 * asynchronously, so the tests poll with Until, which also runs pending UI-thread jobs. Only then
 * do they read the store.
 */
using System;
using System.Linq;
using Avalonia.Headless.XUnit;
using GuiClient.Features.MainWindow.ViewModels;
using GuiClient.Features.TraceFileBuilder.ViewModels;
using GuiClient.Shared.Services;
using ReactiveUI;
using Xunit;
using static GuiClient.Tests.TestSupport;

namespace GuiClient.Tests;

public class TraceFileBuilderTests : IDisposable
{
    private readonly TraceFileBuilderService _service = new();
    private readonly MainWindowViewModel _mainWindow;

    public TraceFileBuilderTests()
    {
        // xUnit builds a new instance for each test, so every test begins with no stored rules.
        _service.RemoveAllTraceRules();
        // The view model gets this test's service, so what it writes is what Stored reads.
        _mainWindow = new MainWindowViewModel(new FileService(), null!, _service);
    }

    public void Dispose() => _service.Dispose();

    private TraceFileBuilderViewModel Open()
    {
        // Subscribing runs the navigation command; the router's current view model is then the
        // builder.
        _mainWindow.TraceFileBuilder.Execute().Subscribe();
        return (TraceFileBuilderViewModel)_mainWindow.Router.GetCurrentViewModel()!;
    }

    /// <summary>
    /// Sorted so comparisons do not depend on store order.
    /// </summary>
    private string?[] Stored() => _service.LoadTraceRules().Result.Select(x => x.Rule).Order().ToArray();

    [AvaloniaFact]
    public void SaveStoresTheEditorsRulesWithoutItsBlankLinesAndTheyAreListedOnReopening()
    {
        var builder = Open();
        builder.TraceRules = "%!trace {\"% is a student\",X} student(X).\n\n%!mute reached(X).\n";
        Assert.True(builder.SaveEnabled);
        builder.Save.Execute(null);

        // An emptied editor is the sign that the save has finished.
        Until(() => builder.TraceRules == "");
        // Save drops the blank line and removes the spaces inside each rule.
        var saved = new[] { "%!mutereached(X).", "%!trace{\"%isastudent\",X}student(X)." };
        Assert.Equal(saved, Stored());
        Assert.Equal(saved, Open().StoredTraceRules.Select(x => x.Rule).Order());
    }

    [AvaloniaFact]
    public void AProseLineKeepsSaveOffUntilItIsMended()
    {
        var builder = Open();
        builder.TraceRules = "%!mute reached(X).\n";
        Assert.True(builder.SaveEnabled);

        builder.TraceRules = "%!mute reached(X).\nplain prose";
        // One prose line adds this suffix to the title and turns Save off.
        Assert.Equal(" (trace rule is not in a valid format)", builder.FileTitle);
        Assert.False(builder.SaveEnabled);
        // A valid one-line rule cannot turn Save on while the editor is invalid.
        builder.LineAppender = "%!mute a(X).";
        Assert.False(builder.SaveEnabled);
        Assert.Empty(Stored());

        // Replacing the prose with a valid rule clears the title suffix and turns Save back on.
        builder.TraceRules = "%!mute reached(X).\n%!mute b(X).";
        Assert.Equal("", builder.FileTitle);
        Assert.True(builder.SaveEnabled);
    }

    [AvaloniaFact]
    public void AddStoresTheOneLineRuleAndLeavesTheEmptyEditorUnsaved()
    {
        var builder = Open();
        builder.LineAppender = "%!show_trace sentence(P).";
        Assert.True(builder.AddEnabled);
        Assert.False(builder.SaveEnabled);
        builder.Add.Execute(null);

        Until(() => builder.LineAppender == "");
        // Unlike Save, Add keeps the rule's spaces.
        Assert.Equal("%!show_trace sentence(P).", Stored().Single());
        Assert.False(builder.AddEnabled);
        Assert.False(builder.SaveEnabled);

        // Text in the editor turns Add off and AddStored on.
        builder.TraceRules = "%!mute reached(X).\n";
        Assert.False(builder.AddEnabled);
        Assert.True(builder.AddStoredEnabled);
    }

    [AvaloniaFact]
    public void TheStoredRulesAreListedOnOpeningAndAChosenOneGoesIntoTheEditor()
    {
        _service.WriteTraceRules(new[] { new Shared.Models.TraceRule { Rule = "%!mute a(X)." } });
        var builder = Open();
        Assert.False(builder.StoredTraceRulesEmpty);

        builder.SelectedTraceRule = builder.StoredTraceRules.Single();

        // Choosing a stored rule puts it in the editor followed by the platform newline.
        Assert.Equal($"%!mute a(X).{Environment.NewLine}", builder.TraceRules);
    }

    [AvaloniaFact]
    public void AddStoredAddsTheEditorsNewRulesAndLeavesTheStoredOnes()
    {
        var builder = Open();
        builder.TraceRules = "%!mute a(X).\n";
        builder.Save.Execute(null);
        Until(() => Stored().Length == 1);

        builder = Open();
        builder.TraceRules = "%!mute a(X)\n%!mute c(X)\n";
        Assert.True(builder.AddStoredEnabled);
        builder.AddStored.Execute(null);

        Until(() => Stored().Length == 2);
        // "%!mute a(X)", which lacks a period, is not added next to the stored "%!mutea(X).",
        // while "%!mute c(X)" is stored without its spaces.
        Assert.Equal(new[] { "%!mutea(X).", "%!mutec(X)" }, Stored());
        Assert.Equal(new[] { "%!mutea(X).", "%!mutec(X)" }, builder.StoredTraceRules.Select(x => x.Rule).Order());
    }
}
