using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GuiClient.Shared.Helpers;

namespace GuiCommands
{
    /// <summary>
    /// Runs queued command lines through the given executable, one after the other.
    /// </summary>
    public class CommandExecutor
    {
        private readonly string _executable;
        private readonly Queue<string> _queue = new();

        public CommandExecutor(string executable) => _executable = executable;

        public void AddValueToQueue(string line) => _queue.Enqueue(line);

        /// <summary>
        /// Runs each line as <c>executable line</c> off the calling thread and returns when the last
        /// has ended; a cancelled source stops before the next line.
        /// </summary>
        public async Task ExecuteAsync(CancellationTokenSource cancellationTokenSource)
        {
            while (!cancellationTokenSource.IsCancellationRequested && _queue.TryDequeue(out var line))
                await Task.Run(() => $"{_executable} {line}".StartupBash());
        }
    }
}
