/*
 * Static lists shared across the whole process; each stays null until something assigns it.
 */
using System.Collections.Generic;

namespace GuiClient.Shared.Models
{
    public static class InMemoryDB
    {
        public static IList<ExecutionTime> ExecutionTimes;
        public static IList<string> TraceRuleFiles;
        public static IList<string> StoredTraceRules;
    }
}
