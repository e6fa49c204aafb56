/*
 * Starts the Avalonia application. Once the XAML markup loads, it registers services and view
 * models in a dependency-injection container, resolves the main window's view model and, on a
 * classic desktop lifetime, opens the main window bound to it. Services and the main window view
 * model are singletons. Page view models are transient, so each resolution builds a new one.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using GuiClient.Features.MainWindow.ViewModels;
using GuiClient.Shared.Services;
using GuiClient.Features.OutputViewer.ViewModels;
using GuiClient.Features.PerformanceMetrics.ViewModels;
using GuiClient.Features.TraceFileBuilder.ViewModels;
using GuiClient.Shared.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace GuiClient;

public class App : Application
{
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        var collection = new ServiceCollection();
        collection.AddSingleton<IFileProcessor, FileProcessor>();
        collection.AddSingleton<IFileService, FileService>();
        collection.AddSingleton<IRecorder, Recorder>();

        collection.AddSingleton<IMetricsService, MetricsService>();
        collection.AddTransient<PerformanceMetricsViewModel>();

        collection.AddTransient<OutputViewModel>();

        collection.AddSingleton<ITraceFileBuilderService, TraceFileBuilderService>();
        collection.AddTransient<TraceFileBuilderViewModel>();

        collection.AddSingleton<MainWindowViewModel>();

// Creates a ServiceProvider containing services from the provided IServiceCollection
        var services = collection.BuildServiceProvider();

        // Resolving here also builds every service its constructor asks for from the container.
        var vm = services.GetRequiredService<MainWindowViewModel>();

        // Under any other lifetime, no window is created here.
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            desktop.MainWindow = new GuiClient.Features.MainWindow.Views.MainWindowView
            {
                DataContext = vm
            };
        }

        base.OnFrameworkInitializationCompleted();
    }
}
