using System;
using System.Collections.Generic;
using System.Linq;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Stores.Interfaces;

/// <summary>
/// Synchronous storage for execution times that the metrics service sits on top of.
/// </summary>
public interface IMetricsStore : IDisposable
{
    // Returns the exec times from the store.
    IEnumerable<ExecutionTime> Get();

// Stores exec times in the store.
    void Store(IEnumerable<ExecutionTime> executionTimes);

    /// <summary>
    /// Removes the records whose ids are given.
    /// </summary>
    void Delete(IEnumerable<string> ids);

    void RemoveAll();
}

/// <summary>
/// Instance methods win overload resolution, so these overloads run only when the argument is not
/// an IEnumerable, such as a single record.
/// </summary>
public static class MetricsStoreUtils
{
    /// <summary>
    /// Stores exec times in the store.
    /// </summary>
    public static void Store(this IMetricsStore store, params ExecutionTime[] executionTimes) =>
        store.Store(executionTimes.AsEnumerable());

    /// <summary>
    /// Deletes exec times in the store.
    /// </summary>
    public static void Delete(this IMetricsStore store, params string[] ids) =>
        store.Delete(ids.AsEnumerable());
}
