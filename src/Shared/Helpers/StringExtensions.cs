using System;
using System.Buffers;

namespace GuiClient.Shared.Helpers;

/// <summary>
/// Strips spaces even inside a line, so "a :- b" becomes "a:-b". An empty string yields one empty
/// element.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Splits a raw string to a sanitized string array (removing all /r and all spaces).
    /// </summary>
    /// <param name="rawString">The string to be split.</param>
    /// <returns>A sanitized string array filled with all the elements of the raw string.</returns>
    public static string[] SplitToSanitizedArray(this string rawString) => rawString
        .Replace("\r", "")
        .Replace(" ", "")
        .Split("\n");
}
