/*
 * Each pattern uses a lookbehind, so the match is only the non-space token that follows a label
 * such as Time: and its whitespace.
 */
using System.Text.RegularExpressions;

namespace GuiClient.Shared.Models
{
    /// <summary>
    /// Regex for xclingo console output.
    /// </summary>
    public class XClingoRegex
    {
        public static Regex TIME_PATTERN = new(@"(?<=Time:\s+)\S+");

        public static Regex PREPARE_PATTERN = new(@"(?<=Prepare:\s+)\S+");

        public static Regex SOLVE_PATTERN = new(@"(?<=Solve:\s+)\S+");

        public static Regex TOTAL_PATTERN = new(@"(?<=Total:\s+)\S+");
    }
}
