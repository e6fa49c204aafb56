using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GuiClient.Shared.Models;
using GuiClient.Shared.Stores.Interfaces;
namespace GuiClient.Shared.Services.Interfaces
{
    /// <summary>
    /// Async access to stored execution times; being disposable means it owns resources that must
    /// be released.
    /// </summary>
    public interface IMetricsService : IDisposable
    {
        Task<IEnumerable<ExecutionTime>> LoadExecutionTimes();

        Task WriteExecutionTimes(IEnumerable<ExecutionTime> executionTimes);

        Task RemoveAllExecutionTimes();

        /// <summary>
        /// Removes the entries whose ids are listed.
        /// </summary>
        Task RemoveExecutionTime(IEnumerable<string> id);
    }
}
