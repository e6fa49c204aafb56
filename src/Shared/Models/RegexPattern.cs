namespace GuiClient.Shared.Models;

public static class RegexPattern
{
    /// <summary>
    /// One line of the trace-annotation language: %!trace_rule or %!trace with a quoted text and its
    /// variables in braces, or %!show_trace or %!mute, then an atom or a rule, the dot optional.
    /// Spaces may be left out, as the editor strips them. An empty line passes.
    /// </summary>
    public const string XclingoLanguage =
        @"^(?:%!(?:(?:trace_rule|trace)\s*\{\s*""[^""]*""(?:\s*,\s*[^,{}\s]+)*\s*\}|show_trace|mute)" +
        @"\s*-?[a-z_]\w*(?:\(.*?\))?(?:\s*:-\s*[^.]+)?\.?)?$";
}
