using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Avalonia;
using Avalonia.Headless;
using Avalonia.ReactiveUI;
using Avalonia.Threading;
using GuiClient.Shared.Models;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(GuiClient.Tests.TestSupport))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GuiClient.Tests;

/// <summary>
/// Every test runs with its data under a temporary XDG_DATA_HOME and with stubs/ first on PATH.
/// </summary>
public static class TestSupport
{
    [ModuleInitializer]
    internal static void Initialize()
    {
        var data = Directory.CreateTempSubdirectory("guiclient-tests-").FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        var folder = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "stubs", "task")))
            folder = folder.Parent!;
        Environment.SetEnvironmentVariable("PATH",
            $"{Path.Combine(folder.FullName, "stubs")}:{Environment.GetEnvironmentVariable("PATH")}");
    }

    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions()).UseReactiveUI();

    /// <summary>
    /// The user's folder, GuiClient/&lt;user&gt;, emptied of test, out and trace files.
    /// </summary>
    public static string FreshUserFolder()
    {
        var root = Path.GetDirectoryName(XclingoPaths.TestFilePath)!;
        if (Directory.Exists(root))
            Directory.Delete(root, true);
        Directory.CreateDirectory(XclingoPaths.XClingoOutputFilePath);
        Directory.CreateDirectory(Path.GetDirectoryName(XclingoPaths.TraceFilePath)!);
        return root;
    }

    /// <summary>
    /// Waits for a condition, running the UI thread's jobs meanwhile when there is one.
    /// </summary>
    public static void Until(Func<bool> condition, int seconds = 20)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException("condition not met");
            if (Dispatcher.UIThread.CheckAccess())
                Dispatcher.UIThread.RunJobs();
            Thread.Sleep(20);
        }
    }
}
