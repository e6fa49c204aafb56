/*
 * Declares how trace rules are loaded, written, removed and validated, with extensions that take
 * rules or strings as params arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Services.Interfaces;

public interface ITraceFileBuilderService : IDisposable
{
    // Loads trace rules.
    Task<IEnumerable<TraceRule>> LoadTraceRules();

    // Writes specified trace rule.
    Task WriteTraceRules(IEnumerable<TraceRule> traceRules);
    Task RemoveAllTraceRules();
    /// <summary>
    /// Ids are rule texts, since a TraceRule's id is its Rule.
    /// </summary>
    Task RemoveTraceRule(IEnumerable<string> ids);
    bool ValidateTraceRules(IEnumerable<string> traceRules);
}

public static class TraceFileServiceUtils
{
    /// <summary>
    /// Writes specified trace rule.
    /// </summary>
    public static void WriteTraceRules(this ITraceFileBuilderService service, params TraceRule[] traceRules) =>
        service.WriteTraceRules(traceRules.AsEnumerable());

    /// <summary>
    /// Lets a single string be checked directly, as the editor does line by line.
    /// </summary>
    public static bool ValidateTraceRules(this ITraceFileBuilderService service, params string[] traceRules) =>
        service.ValidateTraceRules(traceRules.AsEnumerable());
}
