/*
 * Hosts navigation for the main window: it owns the RoutingState and exposes commands that push a
 * newly built view model for each feature, passing on the services given to the constructor.
 * GoBack is enabled only while the navigation stack is non-empty. StartSystem starts the services,
 * polls the shared SystemStart.IsStarted flag once per second, then updates the start-up flags and
 * pushes the command center.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Input;
using GuiCommands;
using IKriv.Threading.Tasks;
using ReactiveUI;
using GuiClient.Shared.Models;
using GuiClient.Features.PerformanceMetrics.ViewModels;
using GuiClient.Features.TraceFileBuilder.ViewModels;
using GuiClient.Features.OutputViewer.ViewModels;
using GuiClient.Features.CommandCenter.ViewModels;
using GuiClient.Shared.ViewModels;
using GuiClient.Shared.Services.Interfaces;

namespace GuiClient.Features.MainWindow.ViewModels
{
    /// <summary>
    /// A view model representing the main window.
    /// </summary>
    public partial class MainWindowViewModel : ViewModelBase, IScreen
    {
        /// <summary>
        /// Router.
        /// </summary>
        public RoutingState Router { get; }

        /// <summary>
        /// Go to command center.
        /// </summary>
        public ReactiveCommand<Unit, IRoutableViewModel> CommandCenter { get; }

        /// <summary>
        /// Go to output viewer.
        /// </summary>
        public ReactiveCommand<Unit, IRoutableViewModel> OutputViewer { get; }

        /// <summary>
        /// Go to performance metrics view.
        /// </summary>
        public ReactiveCommand<Unit, IRoutableViewModel> PerformanceMetrics { get; }

        /// <summary>
        /// Go to trace file builder view.
        /// </summary>
        public ReactiveCommand<Unit, IRoutableViewModel> TraceFileBuilder { get; }

        /// <summary>
        /// Go back to the previous view.
        /// </summary>
        public ReactiveCommand<Unit, IRoutableViewModel> GoBack { get; }

        /// <summary>
        /// Command to start the system
        /// </summary>
        public ICommand StartSystem { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainWindowViewModel(IFileService fileService, IMetricsService metricsService,
            ITraceFileBuilderService traceFileBuilderService)
        {
            this.fileService = fileService;
            this.metricsService = metricsService;
            this.traceFileBuilderService = traceFileBuilderService;
            Router = new RoutingState();

            // Each execution creates a new CommandCenterViewModel, which reloads its file lists.
            // The observable from Navigate.Execute is returned to the command, which subscribes to
            // it.
            CommandCenter = ReactiveCommand.CreateFromObservable(
                () => Router.Navigate.Execute(new CommandCenterViewModel(this, fileService, metricsService)));

            OutputViewer = ReactiveCommand.CreateFromObservable(
                () => Router.Navigate.Execute(new OutputViewModel(this, fileService)));

            PerformanceMetrics = ReactiveCommand.CreateFromObservable(
                () => Router.Navigate.Execute(new PerformanceMetricsViewModel(this, metricsService)));

            TraceFileBuilder = ReactiveCommand.CreateFromObservable(
                    () => Router.Navigate.Execute(new TraceFileBuilderViewModel(this, traceFileBuilderService)));

            // The condition is recomputed only when NavigationChanged emits, mapping each change
            // to whether the stack holds any view model.
            var canGoBack = Router.NavigationChanged.Select(_ => Router.NavigationStack.Count > 0);
            GoBack = ReactiveCommand.CreateFromObservable(() => Router.NavigateBack.Execute(), canGoBack);

            StartSystem = ReactiveCommand.Create(() => StartSystemAsync());
        }

        public bool IsStarted
        {
            get => isStarted;
            set => this.RaiseAndSetIfChanged(ref isStarted, value);
        }

        public bool SystemStarting
        {
            get => systemStarting;
            set => this.RaiseAndSetIfChanged(ref systemStarting, value);
        }

        public bool StartSystemNotPressed
        {
            get => startSystemNotPressed;
            set => this.RaiseAndSetIfChanged(ref startSystemNotPressed, value);
        }

        public bool IsNavigated
    	{
            get => isNavigated;
            set => this.RaiseAndSetIfChanged(ref isNavigated, value);
        }

        /// <summary>
        /// An async void method run from a ReactiveCommand.Create action, so the command completes
        /// at once. Progress is reported only through SystemStarting, StartSystemNotPressed and
        /// IsStarted.
        /// </summary>
        private async void StartSystemAsync()
        {
            SystemStarting = true;
            await StartAllServices();
            StartSystemNotPressed = false;

            // Each task from the timer completes after one 1000 ms period, so awaiting them in
            // turn checks SystemStart.IsStarted about once per second.
            var timer = new TaskTimer(1000).Start();

            foreach (var task in timer)
            {
                await task;
                if (SystemStart.IsStarted)
                    break;
            }
            // Reached when the loop breaks on the flag or the timer sequence ends; the view then
            // leaves its starting state.
            SystemStarting = false;

            StartSystemNotPressed = false;
            IsStarted = true;
            // Navigate.Execute returns a lazy observable, so the Subscribe call is what performs
            // the navigation. The commands above need no such call because ReactiveCommand
            // subscribes for them.
            Router.Navigate.Execute(new CommandCenterViewModel(this, fileService, metricsService)).Subscribe();
        }
    }
}
