using System.Collections.Generic;
using System.Threading.Tasks;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Services.Interfaces;

/// <summary>
/// Records performance metrics.
/// Each StopAndRecord stores one record and resets the timer for the next Start.
/// </summary>
public interface IRecorder
{
    /// <summary>
    /// Start record.
    /// </summary>
    void Start();

    /// <summary>
    /// Stop and save the metrics recorded.
    /// </summary>
    /// <param name="commandType">The command type.</param>
    void StopAndRecord(XText2ALMCommands commandType);
    Task<IEnumerable<ExecutionTime>> GetTimes();
}
