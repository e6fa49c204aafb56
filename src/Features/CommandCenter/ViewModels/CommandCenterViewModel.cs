/*
 * Backs the command center screen: it fills the test and trace file lists from the file service,
 * tracks which items are selected, and exposes two commands that run a tool pipeline. Each command
 * builds a read-files parameter object and adds XTextCommand entries to commands_text2alm in a
 * fixed order: selected inputs, the untested path, the test path when the cache option is checked,
 * plan options, then test case creation. The resulting strings are copied into a CommandExecutor
 * queue for task_path and executed, and then a new OutputViewModel is pushed. XText2ALM also
 * toggles IsExecuting and times its run through a Recorder built on the metrics service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Input;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Models.TreeDataGrid;
using GuiCommands;
using GuiClient.Features.OutputViewer.Models;
using GuiClient.Features.OutputViewer.ViewModels;
using GuiClient.Shared.Configurations;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services;
using GuiClient.Shared.Services.Interfaces;
using GuiClient.Shared.ViewModels;
using IKriv.Threading.Tasks;
using ReactiveUI;
using GuiClient.Shared.Stores.Interfaces;

namespace GuiClient.Features.CommandCenter.ViewModels
{
    /// <summary>
    /// A view model representing the command center.
    /// </summary>
    public partial class CommandCenterViewModel : ViewModelBase, IRoutableViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandCenterViewModel"/> class.
        /// </summary>
        /// <param name="screen">The host screen.</param>
        /// <param name="fileService">File service.</param>
        public CommandCenterViewModel(IScreen screen, IFileService fileService, IMetricsService metricsService)
        {
            this.fileService = fileService;
            this.metricsService = metricsService;
            HostScreen = screen;

            XText2Alm = ReactiveCommand.Create(
                () => XText2ALM());
            Text2Alm = ReactiveCommand.Create(
                () => Text2ALM());

            // Both loaders are async void, so the constructor returns once each reaches its first
            // incomplete await; the collections can still be empty when the view first binds and
            // fill in later.
            LoadTraceFiles();

            LoadTestFiles();
        }

        public string UrlPathSegment
        {
            get => "";
        }

        public string WelcomeMessage
        {
            get => $"Welcome to Test Generation Tool!\n\nPlease select your " +
                "command of interest to continue.";
        }

        public IScreen HostScreen { get; }

        public ICommand XText2Alm { get; }

        public ICommand Text2Alm { get; }

        public ObservableCollection<TraceFileViewModel> TraceFiles { get; } 
            = new ObservableCollection<TraceFileViewModel>();

        public ObservableCollection<TestFileViewModel> TestFiles { get; }
            = new ObservableCollection<TestFileViewModel>();

        public ObservableCollection<string> TraceFileNames { get; } 
            = new ObservableCollection<string>();

        public ObservableCollection<string> TestFileNames { get; }
            = new ObservableCollection<string>();

        public List<string> SelectedTestFileNames { get; set; } = new List<string> ();

        public string Output
        {
            get => output;
            set => this.RaiseAndSetIfChanged(ref output, value);
        }

        public TestFileViewModel SelectedTestFile
        {
            get => selectedTestFile;
            set
            {
                this.RaiseAndSetIfChanged(ref selectedTestFile, value);

                // Selecting a test file copies its Name into Name, and clearing the selection sets
                // Name to null; SelectedTraceFile does the same, so whichever list was changed
                // last decides Name.
                if (value != null)
                    Name = value.Name;
                else
                    Name = null;
            }
        }

        public int SelectedTestFileIndex
        {
            get => selectedTestFileIndex;
            set => this.RaiseAndSetIfChanged(ref selectedTestFileIndex, value);
        }

        public bool IsExecuting
        {
            get => isExecuting;
            set => this.RaiseAndSetIfChanged(ref isExecuting, value);
        }

        public bool TestItemSelected
        {
            get => testItemSelected;
            set => this.RaiseAndSetIfChanged(ref testItemSelected, value);
        }

        public bool TestCollectionEmpty
        {
            get => testCollectionEmpty;
            set => this.RaiseAndSetIfChanged(ref testCollectionEmpty, value);
        }

        public int SelectedTraceFileIndex
        {
            get => selectedTraceFileIndex;
            set => this.RaiseAndSetIfChanged(ref selectedTraceFileIndex, value);
        }

        public bool TraceItemSelected
        {
            get => traceItemSelected;
            set => this.RaiseAndSetIfChanged(ref traceItemSelected, value);
        }

        public bool TraceCollectionEmpty
        {
            get => traceCollectionEmpty;
            set => this.RaiseAndSetIfChanged(ref traceCollectionEmpty, value);
        }

        public TraceFileViewModel SelectedTraceFile
        {
            get => selectedTraceFile;
            set
            {
                this.RaiseAndSetIfChanged(ref selectedTraceFile, value);

                if (value != null)
                    Name = value.Name;
                else
                    Name = null;
            }
        }

        /// <summary>
        /// Runs the Text2ALM pipeline. Unlike XText2ALM it sets no trace file or solver, sets
        /// HISTORY to false in the plan options, enables logging and passes the enum mode to the
        /// flow options. It neither sets IsExecuting nor records a timing.
        /// </summary>
        private async void Text2ALM()
        {
            var readFilesParam = new Text2ALMParameters();
            // Each selected test file name is wrapped in double quotes and the names are joined
            // with single spaces, e.g. a.txt and b.txt give "a.txt" "b.txt"; with none selected
            // the Path.Any value is used instead.
            if (SelectedTestFiles.Count != 0)
                readFilesParam.INPUT_FILE = string.Join(' ', SelectedTestFiles.Select(selected => $"\"{selected.Name}\""));
            else
                readFilesParam.INPUT_FILE = Path.Any;
            // Only the first read command clears the reachability database; later ones reuse this
            // parameter object with the flag unset.
            readFilesParam.CLEAR_REACHABILITY_DATABASE = true;
            commands_text2alm.Add(new XTextCommand(readFilesParam));
            readFilesParam.CLEAR_REACHABILITY_DATABASE = null;

            // The second read is built from the same object with INPUT_FILE switched to
            // Path.Untested; the Path.Test read below is added only when the cache option is
            // checked.
            readFilesParam.INPUT_FILE = Path.Untested;
            commands_text2alm.Add(new XTextCommand(readFilesParam));

            if (CacheOptions.IsChecked)
            {
                readFilesParam.INPUT_FILE = Path.Test;
                commands_text2alm.Add(new XTextCommand(readFilesParam));
            }

          
            commands_text2alm.Add(new XTextCommand(
                new GuiCommands.Options.OPTIONS_FOR_PLAN() { HISTORY = false, EXTENSIONS_OPEN = false }
            ));


            // Test case creation is added last, after the plan options; NUMBER_OF_TRACES is read
            // from NumberOfMotifsOptions.Value at the moment this command is built.
            commands_text2alm.Add(new XTextCommand(
               new CreateTestCaseParameters()
               {
                   ENABLE_LOG = true,
                   HISTORY_REDUCE = HistoryReduce.full,
                   LOG_FOLDER = Path.LogFolderWithRandomNumber,
                   OPTIONS_FOR_FLOW = "--opt-mode=enum",
                   NUMBER_OF_TRACES = NumberOfMotifsOptions.Value,
               }
            ));


            // The executor is given task_path and then fed every string from
            // commands_text2alm.GetCommands(), in the order the commands were added.
            var commandManager = new CommandExecutor(task_path);

            foreach (var cmdString in commands_text2alm.GetCommands())
            {
                commandManager.AddValueToQueue(cmdString);
            }

            // The CancellationTokenSource is created inline and not kept anywhere, so nothing in
            // this method can cancel the run.
            await commandManager.ExecuteAsync(new CancellationTokenSource());
           
            // Navigation waits for the awaited execution, so the output view is created only after
            // the queued commands have finished.
            await HostScreen.Router.Navigate.Execute(new OutputViewModel(HostScreen, fileService));

        }
      

        /// <summary>
        /// Runs the XText2ALM pipeline. IsExecuting is true for the whole run, and a Recorder
        /// measures from before the parameters are built until execution finishes, then stores the
        /// time under XText2ALMCommands.XText2ALM.
        /// </summary>
        private async void XText2ALM()
        {
            IsExecuting = true;

            var recorder = new Recorder(metricsService);
            recorder.Start();

            var readFilesParam = new GuiCommands.XText2ALMParameters();
            if (SelectedTestFiles.Count != 0)
                readFilesParam.INPUT_FILE = string.Join(' ', SelectedTestFiles.Select(selected => $"\"{selected.Name}\""));
            else
                readFilesParam.INPUT_FILE = Path.Any;

            // The trace file depends on the selection count: none gives Path.EmptyString, exactly
            // one gives that file's name in quotes, and two or more give the quoted
            // Path.CombinedTraceRules path instead of a list of files.
            if (SelectedTraceFiles.Count == 0)
                readFilesParam.TRACE_FILE = Path.EmptyString;
            else if (SelectedTraceFiles.Count == 1)
                readFilesParam.TRACE_FILE = string.Join(' ', SelectedTraceFiles.Select(selected => $"\"{selected.Name}\"" ));
            else
                readFilesParam.TRACE_FILE = "\"" + Path.CombinedTraceRules + "\"";

            // Clingo takes precedence if both options are checked; if neither is checked, SOLVER
            // keeps the value a new parameter object starts with.
            if (SolverOption.Clingo.IsChecked)
                readFilesParam.SOLVER = GuiCommands.XText2ALMParameters.Solver.clingo;
            else if (SolverOption.Sat.IsChecked)
                readFilesParam.SOLVER = GuiCommands.XText2ALMParameters.Solver.sat;

			readFilesParam.CLEAR_REACHABILITY_DATABASE = true;
			commands_text2alm.Add(new XTextCommand(readFilesParam));
			readFilesParam.CLEAR_REACHABILITY_DATABASE = null;

     
            // Later reads reuse readFilesParam, so the TRACE_FILE and SOLVER values set above
            // carry over to them; only INPUT_FILE changes.
            readFilesParam.INPUT_FILE = Path.Untested;
			commands_text2alm.Add(new XTextCommand(readFilesParam));

			if (CacheOptions.IsChecked)
			{
				readFilesParam.INPUT_FILE = Path.Test;
				commands_text2alm.Add(new XTextCommand(readFilesParam));
			}

			// These plan options set TRANSITION_COVERAGE and clear CURRENT_TEST_CASE_ONLY, whereas
			// Text2ALM sets HISTORY to false instead.
			commands_text2alm.Add(new XTextCommand(
				new GuiCommands.Options.OPTIONS_FOR_PLAN()
                {
                    TRANSITION_COVERAGE=true,
                    CURRENT_TEST_CASE_ONLY=false,
                    EXTENSIONS_OPEN = false
                }
			));


			commands_text2alm.Add(new XTextCommand(
			   new CreateTestCaseParameters()
               {
                   HISTORY_REDUCE = HistoryReduce.full,
                   LOG_FOLDER = Path.LogFolderWithRandomNumber,
                   OPTIONS_FOR_SPEC = "--opt-mode=opt",
                   NUMBER_OF_TRACES = NumberOfMotifsOptions.Value,
               }
			));

			var commandManager = new CommandExecutor(task_path);

			foreach (var cmdString in commands_text2alm.GetCommands())
			{
				commandManager.AddValueToQueue(cmdString);
			}

			await commandManager.ExecuteAsync(new CancellationTokenSource());
         
            // Timing stops after execution but before navigation, so the recorded time covers
            // building the parameters, queuing the commands and running them.
            recorder.StopAndRecord(Shared.Models.XText2ALMCommands.XText2ALM);

            IsExecuting = false;

            await HostScreen.Router.Navigate.Execute(new OutputViewModel(HostScreen, fileService));

        }

        /// <summary>
        /// Clears TestFiles and adds one TestFileViewModel per loaded file, then selects the first
        /// item and sets TestCollectionEmpty. Clearing first means a repeated call does not
        /// duplicate entries.
        /// </summary>
        private async void LoadTestFiles()
        {
            var files = await fileService.LoadTestFilesAsync();
            TestFiles.Clear();

            foreach (var file in files)
                TestFiles.Add(new TestFileViewModel(file));

            // With an empty list the index is left as it was, since 0 would point past the end.
            if (TestFiles.Count > 0)
            {
                SelectedTestFileIndex = 0;
            }

            TestCollectionEmpty = TestFiles.Count <= 0;
        }

        /// <summary>
        /// Follows the same flow as LoadTestFiles, except that an entry for trace/combined.txt is
        /// appended to the loaded list before wrapping, so it is always the last trace file shown.
        /// </summary>
        private async void LoadTraceFiles()
        {
            var files = await fileService.LoadTraceFilesAsync();
            TraceFiles.Clear();

            files.Add(new TraceFile("trace/combined.txt"));

            foreach (var file in files)
                TraceFiles.Add(new TraceFileViewModel(file));

            if (TraceFiles.Count > 0)
            {
                SelectedTraceFileIndex = 0;
            }

            // Because of the appended entry the count is at least one here, so index 0 is always
            // selected and TraceCollectionEmpty is set to false.
            TraceCollectionEmpty = TraceFiles.Count <= 0;
        }
    }
}
