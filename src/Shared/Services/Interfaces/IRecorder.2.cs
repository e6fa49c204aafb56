using GuiClient.Shared.Models;
using GuiClient.Shared.Services;
using GuiClient.Shared.Stores;
namespace GuiClient.Shared.Services.Interfaces
{
    /// <summary>
    /// Records performance metrics.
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
    }
}
