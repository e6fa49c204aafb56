/*
 * Holds the state behind the command center page: the file and metrics services, the name of the
 * external tool, the list that gathers one run's tool lines, backing fields for the chosen test
 * and trace files and the running flag, and option objects the page binds two-way.
 */
using System.Collections.ObjectModel;
using GuiCommands;
using GuiClient.Shared.Configurations;
using GuiClient.Shared.Services.Interfaces;
using GuiClient.Shared.ViewModels;

namespace GuiClient.Features.CommandCenter.ViewModels
{
    public partial class CommandCenterViewModel
    {
        private readonly IFileService fileService;
        private readonly IMetricsService metricsService;

        /// <summary>
        /// The external tool, looked up on PATH.
        /// </summary>
        private readonly string task_path = "task";

        /// <summary>
        /// GetCommands empties this list, so each run hands over only the lines it added itself.
        /// </summary>
        private readonly XTextCommandList commands_text2alm = new();

        private string output = "";
        private TestFileViewModel? selectedTestFile;
        private int selectedTestFileIndex;
        private bool isExecuting;
        private bool testItemSelected;
        private bool testCollectionEmpty;
        private int selectedTraceFileIndex;
        private bool traceItemSelected;
        private bool traceCollectionEmpty;
        private TraceFileViewModel? selectedTraceFile;

        /// <summary>
        /// Name of the test or trace file selected last.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// When left empty, a text2alm run reads every test file, as the command center tests
        /// expect.
        /// </summary>
        public ObservableCollection<TestFileViewModel> SelectedTestFiles { get; } = new();

        public ObservableCollection<TraceFileViewModel> SelectedTraceFiles { get; } = new();

        public CheckOption CacheOptions { get; } = new();

        public SolverOptions SolverOption { get; } = new();

        public NumberOption NumberOfMotifsOptions { get; } = new();
    }
}
