/*
 * Exposes a MetricsLiteDbStore it creates itself through an async interface; each method calls the
 * store synchronously and returns a finished task. App registers it as a singleton, so the view
 * models share one open store until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;
using GuiClient.Shared.Stores;
using GuiClient.Shared.Stores.Interfaces;

namespace GuiClient.Shared.Services;

public class MetricsService : IMetricsService, IDisposable
{
    private readonly IMetricsStore _metricsDb;

    public MetricsService()
    {
        _metricsDb = new MetricsLiteDbStore();
    }

    /// <summary>
    /// The store returns an array, so callers get a snapshot rather than a live query.
    /// </summary>
    public Task<IEnumerable<ExecutionTime>> LoadExecutionTimes() => Task.FromResult(_metricsDb.Get());

    public Task WriteExecutionTimes(IEnumerable<ExecutionTime> executionTimes)
    {
        _metricsDb.Store(executionTimes);
        return Task.CompletedTask;
    }

    public void Dispose()
    {
        if (_metricsDb is MetricsLiteDbStore db)
            db.Dispose();
    }

    public Task RemoveAllExecutionTimes()
    {
        _metricsDb.RemoveAll();
        return Task.CompletedTask;
    }

    public Task RemoveExecutionTime(IEnumerable<string> ids)
    {
        _metricsDb.Delete(ids);
        return Task.CompletedTask;
    }
}
