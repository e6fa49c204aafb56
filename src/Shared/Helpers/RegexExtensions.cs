/*
 * True only when the regex's first match covers the whole input string.
 */
using System.Text.RegularExpressions;

namespace GuiClient.Shared.Helpers;

public static class RegexExtensions
{
    public static bool MatchWholeString(this Regex regex, string wholeString) =>
        regex.IsMatch(wholeString) && regex.Match(wholeString).Value == wholeString;
}
