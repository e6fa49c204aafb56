using GuiClient.Shared.Stores.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GuiClient.Shared.Models;
namespace GuiClient.Shared.Services.Interfaces
{
    /// <summary>
    /// Async access to stored trace rules, plus a check of rule text before it is saved.
    /// </summary>
    public interface ITraceFileBuilderService : IDisposable
    {
        Task<IEnumerable<TraceRule>> LoadTraceRules();

        Task WriteTraceRules(IEnumerable<TraceRule> traceRules);

        Task RemoveAllTraceRules();

        Task RemoveTraceRule(IEnumerable<string> id);

        /// <summary>
        /// Returns whether all the given rule strings are valid.
        /// </summary>
        bool ValidateTraceRules(IEnumerable<string> traceRules);
    }
}
