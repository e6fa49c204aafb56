/*
 * Builds per-user paths under the local application data folder, inside GuiClient and then the
 * user name; each property rebuilds its path on every read. Test files live in test, output files
 * in test/out with a nested x-text2alm folder, and rules in trace/trace.trace.
 */
using System;
using System.IO;

namespace GuiClient.Shared.Models
{
    public class XclingoPaths
    {
        public static string TestFilePath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuiClient",
                Environment.UserName, "test");

        /// <summary>
        /// FileService lists the folder of this path, not just this file.
        /// </summary>
        public static string TraceFilePath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuiClient",
                Environment.UserName, "trace", "trace.trace");

        public static string ClingoOutputFilePathRoot =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuiClient",
                Environment.UserName, "test", "out");

        /// <summary>
        /// Nested inside ClingoOutputFilePathRoot. The root scan takes only files, so it leaves this
        /// folder out.
        /// </summary>
        public static string XClingoOutputFilePath =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuiClient",
                Environment.UserName, "test", "out", "x-text2alm");
    }
}
