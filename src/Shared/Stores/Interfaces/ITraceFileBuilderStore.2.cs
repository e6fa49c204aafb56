using GuiClient.Shared.Models;
using GuiClient.Shared.Stores.Base;
using System;
using System.Collections.Generic;
namespace GuiClient.Shared.Stores.Interfaces
{
    /// <summary>
    /// Synchronous storage for trace rules, mirroring the metrics store.
    /// </summary>
    public interface ITraceFileBuilderStore : IDisposable
    {
        IEnumerable<TraceRule> Get();

        void Delete(IEnumerable<string> ids);

        void Store(IEnumerable<TraceRule> traceRules);

        void RemoveAll();
    }
}
