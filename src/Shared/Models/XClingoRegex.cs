using System.Text.RegularExpressions;

namespace GuiClient.Shared.Models
{
    /// <summary>
    /// Regex for xclingo console output.
    /// </summary>
    public class XClingoRegex
    {
        /// <summary>
        /// Each pattern uses a lookbehind, so the match holds only the value after its label, such
        /// as the "1.5s" in "Time: 1.5s".
        /// </summary>
        public static Regex PATTERN_1 = new(@"(?<=Time:\s+)\S+");

        public static Regex PATTERN_2 = new(@"(?<=Prepare:\s+)\S+");

        public static Regex PATTERN_3 = new(@"(?<=Solve:\s+)\S+");

        public static Regex PATTERN_4 = new(@"(?<=Total:\s+)\S+");
    }
}
