/*
 * Holds the main window's services and start-up flags, and starts the system by making its data
 * folders and setting the static started flag, all on the calling thread.
 */
using System.IO;
using System.Threading.Tasks;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;

namespace GuiClient.Features.MainWindow.ViewModels
{
    public partial class MainWindowViewModel
    {
        private readonly IFileService fileService;
        private readonly IMetricsService metricsService;
        private readonly ITraceFileBuilderService traceFileBuilderService;

        private bool isStarted;
        private bool systemStarting;
        private bool startSystemNotPressed = true;
        private bool isNavigated;

        /// <summary>
        /// Makes the data folders that are missing, then marks the system started.
        /// </summary>
        private Task StartAllServices()
        {
            Directory.CreateDirectory(XclingoPaths.XClingoOutputFilePath);
            // Only the folder of the trace file is made, not the file; the ! assumes the path has
            // a folder part.
            Directory.CreateDirectory(Path.GetDirectoryName(XclingoPaths.TraceFilePath)!);
            SystemStart.IsStarted = true;
            return Task.CompletedTask;
        }
    }
}
