/*
 * Checks the command classes alone: how a parameter object becomes one tool line, how the command
 * list hands its lines back, and how the executor runs queued lines through an executable, with
 * and without cancellation.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GuiCommands;
using GuiCommands.Options;
using Xunit;

namespace GuiClient.Tests;

public class GuiCommandsTests
{
    [Fact]
    public void EachParameterKindGivesItsLineWithTheSetPropertiesFixedAtCreation()
    {
        var read = new XText2ALMParameters
        {
            INPUT_FILE = "\"a b.lp\" \"c.lp\"",
            TRACE_FILE = "",
            SOLVER = XText2ALMParameters.Solver.sat,
            CLEAR_REACHABILITY_DATABASE = true
        };
        var first = new XTextCommand(read);
        // Changing the object after the first command exists must leave that command's line as it
        // was.
        read.INPUT_FILE = "untested/*";
        read.CLEAR_REACHABILITY_DATABASE = null;

        // The empty TRACE_FILE is not null, so it still appears, as ''; booleans print in lower
        // case.
        Assert.Equal("xtext2alm INPUT_FILE='\"a b.lp\" \"c.lp\"' TRACE_FILE='' SOLVER='sat' CLEAR_REACHABILITY_DATABASE='true'",
            first.Line);
        Assert.Equal("xtext2alm INPUT_FILE='untested/*' TRACE_FILE='' SOLVER='sat'", new XTextCommand(read).Line);
        Assert.Equal("text2alm INPUT_FILE='*' CLEAR_REACHABILITY_DATABASE='false'",
            new XTextCommand(new Text2ALMParameters { INPUT_FILE = "*", CLEAR_REACHABILITY_DATABASE = false }).Line);
        Assert.Equal("options_for_plan HISTORY='false' EXTENSIONS_OPEN='false'",
            new XTextCommand(new OPTIONS_FOR_PLAN { HISTORY = false, EXTENSIONS_OPEN = false }).Line);
        // The line follows the declaration order of the properties, not the order of the
        // initializer.
        Assert.Equal("create_test_case ENABLE_LOG='true' HISTORY_REDUCE='full' LOG_FOLDER='log7' NUMBER_OF_TRACES='2'",
            new XTextCommand(new CreateTestCaseParameters
            {
                NUMBER_OF_TRACES = 2, LOG_FOLDER = "log7", HISTORY_REDUCE = HistoryReduce.full, ENABLE_LOG = true
            }).Line);
        // A plain string is no known parameter type, so the constructor throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => new XTextCommand("text2alm"));
    }

    [Fact]
    public void TheListHandsBackItsLinesInOrderOnce()
    {
        var list = new XTextCommandList();
        list.Add(new XTextCommand(new Text2ALMParameters { INPUT_FILE = "a" }));
        list.Add(new XTextCommand(new OPTIONS_FOR_PLAN { HISTORY = true }));

        Assert.Equal(new[] { "text2alm INPUT_FILE='a'", "options_for_plan HISTORY='true'" }, list.GetCommands());
        // A second call finds the list already emptied by the first.
        Assert.Empty(list.GetCommands());
    }

    [Fact]
    public async Task TheExecutorRunsEachLineInOrderThroughItsExecutableUnlessCancelled()
    {
        var file = Path.GetTempFileName();
        // With echo as the executable, each queued line becomes echo word >> file, appending one
        // word per line.
        var executor = new CommandExecutor("echo");
        executor.AddValueToQueue($"one >> {file}");
        executor.AddValueToQueue($"two >> {file}");
        await executor.ExecuteAsync(new CancellationTokenSource());
        Assert.Equal("one\ntwo\n", await File.ReadAllTextAsync(file));

        var cancelled = new CancellationTokenSource();
        cancelled.Cancel();
        executor.AddValueToQueue($"three >> {file}");
        // The source is cancelled before the loop's first check, so three is never taken from the
        // queue and the file keeps two lines.
        await executor.ExecuteAsync(cancelled);
        Assert.Equal("one\ntwo\n", await File.ReadAllTextAsync(file));
    }
}
