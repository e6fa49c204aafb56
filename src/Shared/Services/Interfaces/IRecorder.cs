using System.Collections.Generic;
using System.Threading.Tasks;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Services.Interfaces;

/// <summary>
/// Each StopAndRecord stores one record and resets the timer for the next Start.
/// </summary>
public interface IRecorder
{
    void Start();
    void StopAndRecord(XText2ALMCommands commandType);
    Task<IEnumerable<ExecutionTime>> GetTimes();
}
