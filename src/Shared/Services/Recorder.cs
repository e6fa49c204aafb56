using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;
using GuiClient.Shared.Stores;
using GuiClient.Shared.Stores.Interfaces;
using static GuiClient.Shared.Enums.FileExtension;

namespace GuiClient.Shared.Services;

/// <summary>
/// Times one command at a time with a single stopwatch. Start must come before StopAndRecord.
/// </summary>
public class Recorder : IRecorder
{
    private readonly ExecutionTime _executionTime;
    private readonly Stopwatch _stopwatch;

    public Recorder()
    {
        // One ExecutionTime object is reused for every recording. Its Id is derived from its
        // fields at the moment it is stored.
        _executionTime = new ExecutionTime();
        _stopwatch = new Stopwatch();
    }

    /// <summary>
    /// For callers that hold the metrics service; each record still goes to a store of its own.
    /// </summary>
    public Recorder(IMetricsService metricsService) : this()
    {
    }

    public void Start() => _stopwatch.Start();

    public void StopAndRecord(XText2ALMCommands commandType)
    {
        _stopwatch.Stop();
        _executionTime.DateTimeExecuted = DateTime.Now;
        _executionTime.CommandType = commandType;
        _executionTime.Time = _stopwatch.ElapsedMilliseconds;
        // Resets after reading so the next Start begins at zero. Without the reset, elapsed time
        // would accumulate across runs.
        _stopwatch.Reset();
        switch (commandType)
        {
            case XText2ALMCommands.Text2alm:
                _executionTime.Content = "text2alm";
                break;
            case XText2ALMCommands.XText2ALM:
                _executionTime.Content = "xtext2ALM";
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(commandType), commandType, null);
        }

        // Opens a separate store for each record and closes it after. Shared connection mode lets
        // this coexist with the service's store on the same file.
        using MetricsLiteDbStore store = new();
        store.Store(_executionTime);
    }

    public Task<IEnumerable<ExecutionTime>> GetTimes()
    {
        using MetricsLiteDbStore store = new();
        return Task.FromResult(store.Get());
    }
}
