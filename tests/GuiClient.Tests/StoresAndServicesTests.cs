/*
 * Exercises the stores and file helpers directly, without any UI. The metrics and trace-rule tests
 * each clear their store first and last, because stored data lasts beyond one test. The file test
 * rebuilds the user folder and writes its own files before reading them back. The validation
 * theories list which annotation lines must pass and which must fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services;
using GuiClient.Shared.Services.Interfaces;
using Xunit;
using static GuiClient.Tests.TestSupport;

namespace GuiClient.Tests;

public class StoresAndServicesTests
{
    [Fact]
    public async Task MetricsServiceStoresEachTimeOnceDeletesByIdAndRemovesAll()
    {
        using var service = new MetricsService();
        // Clears anything earlier tests left, so the counts asserted below start from zero.
        await service.RemoveAllExecutionTimes();
        var text2Alm = new ExecutionTime
            { CommandType = XText2ALMCommands.Text2alm, Content = "text2alm", Time = 5, DateTimeExecuted = DateTime.Now };
        var xText2Alm = new ExecutionTime
            { CommandType = XText2ALMCommands.XText2ALM, Content = "xtext2ALM", Time = 9, DateTimeExecuted = DateTime.Now };

        await service.WriteExecutionTimes(new[] { text2Alm, xText2Alm });
        // Writing the same record a second time must not add a copy, so the load expects only the
        // times 5 and 9.
        await service.WriteExecutionTimes(new[] { text2Alm });
        Assert.Equal(new[] { 5L, 9L }, (await service.LoadExecutionTimes()).Select(x => x.Time).Order());

        // Deletes by the Id of the first record, which must leave exactly the XText2ALM entry.
        await service.RemoveExecutionTime(new[] { text2Alm.Id });
        Assert.Equal(XText2ALMCommands.XText2ALM, Assert.Single(await service.LoadExecutionTimes()).CommandType);

        await service.RemoveAllExecutionTimes();
        Assert.Empty(await service.LoadExecutionTimes());
    }

    [Fact]
    public async Task TraceFileBuilderServiceStoresEachRuleOnceDeletesByRuleAndRemovesAll()
    {
        using var service = new TraceFileBuilderService();
        await service.RemoveAllTraceRules();

        // The input repeats "%!mute a(X).", and the load expects two distinct rules with their
        // spacing kept.
        await service.WriteTraceRules(new[] { "%!mute a(X).", "%!mute b(X).", "%!mute a(X)." }
            .Select(rule => new TraceRule { Rule = rule }));
        Assert.Equal(new[] { "%!mute a(X).", "%!mute b(X)." }, (await service.LoadTraceRules()).Select(x => x.Rule).Order());

        await service.RemoveTraceRule(new[] { "%!mute a(X)." });
        Assert.Equal("%!mute b(X).", Assert.Single(await service.LoadTraceRules()).Rule);

        await service.RemoveAllTraceRules();
        Assert.Empty(await service.LoadTraceRules());
    }

    /// <summary>
    /// Both the spaced and unspaced forms pass, and so does the empty string.
    /// </summary>
    [Theory]
    [InlineData("%!trace_rule {\"% is a student\",X} student(X) :- person(X).")]
    [InlineData("%!trace {\"% lives in %\",P,C} lives(P,C).")]
    [InlineData("%!trace{\"%livesin%\",P,C}lives(P,C)")]
    [InlineData("%!show_trace sentence(P).")]
    [InlineData("%!show_tracesentence(P)")]
    [InlineData("%!mute reached(X).")]
    [InlineData("")]
    public void EachAnnotationFormIsValidWithOrWithoutSpaces(string line)
    {
        using var service = new TraceFileBuilderService();
        Assert.True(service.ValidateTraceRules(line));
    }

    /// <summary>
    /// Plain prose, a bare rule, a trace with no quoted format, and an annotation with trailing
    /// words must all be rejected.
    /// </summary>
    [Theory]
    [InlineData("a student is a person")]
    [InlineData("student(X) :- person(X).")]
    [InlineData("%!trace student(X).")]
    [InlineData("%!mute reached(X). and more")]
    public void ProseABareRuleOrABrokenAnnotationFails(string line)
    {
        using var service = new TraceFileBuilderService();
        Assert.False(service.ValidateTraceRules(line));
    }

    [Fact]
    public async Task FileServiceListsTheTestAndTraceFoldersAndReadsTheStoredTraceRules()
    {
        // Wipes the user root and recreates the output and trace folders, so one.lp is the only
        // test file.
        FreshUserFolder();
        await File.WriteAllTextAsync(Path.Combine(XclingoPaths.TestFilePath, "one.lp"), "a b c\nd\n");
        await File.WriteAllLinesAsync(XclingoPaths.TraceFilePath, new[] { "p(X) :- q(X). r", "p(X) :- q(X).", "s." });
        IFileService service = new FileService();

        var test = Assert.Single(await service.LoadTestFilesAsync());
        // For "a b c\nd\n" the expected word and line counts are both 2.
        Assert.Equal(("one.lp", "a b c\nd\n", 2L, 2L), (test.Name, test.Content, test.WordCount, test.LineCount));
        Assert.Equal("trace.trace", Assert.Single(await service.LoadTraceFilesAsync()).Name);
        // The expected list fits cutting each line at its period and keeping one copy of a repeat:
        // "p(X) :- q(X). r" and "p(X) :- q(X)." both give "p(X) :- q(X)", and "s." gives "s".
        Assert.Equal(new[] { "p(X) :- q(X)", "s" }, await service.LoadStoredTraceRulesAsync());
    }

    [Fact]
    public void FileProcessorCountsDistinctWordsAndLines()
    {
        IFileProcessor processor = new FileProcessor();
        // "a b a" has two distinct words.
        Assert.Equal(2, processor.WordCount("a b a"));
        Assert.Equal(2, processor.LineCount("x\nx\ny"));
        // "x\n\r" counts as a single line.
        Assert.Equal(1, processor.LineCount("x\n\r"));
    }
}
