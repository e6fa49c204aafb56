using System;
using System.Collections.Generic;
using System.Linq;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Stores.Interfaces;

/// <summary>
/// Synchronous storage for trace rules, mirroring the metrics store.
/// </summary>
public interface ITraceFileBuilderStore : IDisposable
{
    // Returns the records from the store.
    IEnumerable<TraceRule> Get();

    // Stores records in the store.
    void Store(IEnumerable<TraceRule> traceRules);

    /// <summary>
    /// Removes the rules whose ids, which are the rule texts, are given.
    /// </summary>
    void Delete(IEnumerable<string> ids);

    void RemoveAll();
}

/// <summary>
/// These params overloads accept one or several rules without building a list. The instance method
/// still wins for an IEnumerable argument.
/// </summary>
public static class TraceFileBuilderStoreUtils
{
    /// <summary>
    /// Stores trace rule in the store.
    /// </summary>
    public static void Store(this ITraceFileBuilderStore store, params TraceRule[] traceRules) =>
        store.Store(traceRules.AsEnumerable());

    /// <summary>
    /// Deletes trace rule in the store.
    /// </summary>
    public static void Delete(this ITraceFileBuilderStore store, params string[] ids) =>
        store.Delete(ids.AsEnumerable());
}
