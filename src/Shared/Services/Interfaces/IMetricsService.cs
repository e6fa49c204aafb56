using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Services.Interfaces;

/// <summary>
/// Async access to stored execution times; being disposable means it owns resources that must
/// be released.
/// </summary>
public interface IMetricsService : IDisposable
{
    // Loads exec times.
    Task<IEnumerable<ExecutionTime>> LoadExecutionTimes();

    // Writes specified exec times.
    Task WriteExecutionTimes(IEnumerable<ExecutionTime> executionTimes);

    Task RemoveAllExecutionTimes();
    /// <summary>
    /// Removes the entries whose ids are listed.
    /// The ids have the form "CommandType-DateTimeExecuted-Content-Time", as built by
    /// ExecutionTime.Id.
    /// </summary>
    Task RemoveExecutionTime(IEnumerable<string> ids);
}

/// <summary>
/// The returned Task is discarded, so callers of this overload cannot await it.
/// </summary>
public static class MetricsServiceUtils
{
    /// <summary>
    /// Writes specified exec times.
    /// </summary>
    public static void WriteExecutionTimes(this IMetricsService service, params ExecutionTime[] executionTimes) =>
        service.WriteExecutionTimes(executionTimes.AsEnumerable());
}
