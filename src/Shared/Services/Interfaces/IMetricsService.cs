using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Services.Interfaces;

public interface IMetricsService
{
    // Loads exec times.
    Task<IEnumerable<ExecutionTime>> LoadExecutionTimes();

    // Writes specified exec times.
    Task WriteExecutionTimes(IEnumerable<ExecutionTime> executionTimes);

    Task RemoveAllExecutionTimes();
    /// <summary>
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
