using System;
using System.Collections.Generic;
using GuiClient.Shared.Models;
using GuiClient.Shared.Stores.Base;
namespace GuiClient.Shared.Stores.Interfaces
{
    /// <summary>
    /// Synchronous storage for execution times that the metrics service sits on top of.
    /// </summary>
    public interface IMetricsStore : IDisposable
    {
        IEnumerable<ExecutionTime> Get();

        void Delete(IEnumerable<string> ids);

        void Store(IEnumerable<ExecutionTime> executionTimes);

        void RemoveAll();
    }
}
