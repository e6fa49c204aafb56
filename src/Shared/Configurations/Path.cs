using System;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.Configurations;

/// <summary>
/// The INPUT_FILE and TRACE_FILE values the command center hands to the tool. Input names are
/// relative to the test folder.
/// </summary>
public static class Path
{
    /// <summary>
    /// Every file of the test folder.
    /// </summary>
    public const string Any = "*";

    /// <summary>
    /// The tool's own folder of untested cases.
    /// </summary>
    public const string Untested = "untested/*";

    /// <summary>
    /// The tool's own folder of cached test cases.
    /// </summary>
    public const string Test = "cache/*";

    /// <summary>
    /// No trace file.
    /// </summary>
    public const string EmptyString = "";

    public static string CombinedTraceRules =>
        System.IO.Path.Combine(System.IO.Path.GetDirectoryName(XclingoPaths.TraceFilePath)!, "combined.txt");

    /// <summary>
    /// A new random log folder at each read.
    /// </summary>
    public static string LogFolderWithRandomNumber => $"log{Random.Shared.Next()}";
}
