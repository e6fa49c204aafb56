/*
 * Counts the distinct words and lines of a text.
 */
using System;
using System.IO;
using System.Linq;
using GuiClient.Shared.Services.Interfaces;

namespace GuiClient.Shared.Services;

public class FileProcessor : IFileProcessor
{
    /// <summary>
    /// Splits on spaces only, so "a a b\nc" gives a and b\nc, a count of 2.
    /// </summary>
    public long WordCount(string content) =>
        content
            .Split(" ", StringSplitOptions.RemoveEmptyEntries)
            .Where(x => x is not ("\n" or "\r\n" or "\r"))
            .Distinct()
            .Count();

    /// <summary>
    /// Counts distinct line texts, so "x\nx\ny" gives 2. Lines holding only a tab or a carriage
    /// return are dropped.
    /// </summary>
    public long LineCount(string content) =>
        new StringReader(content)
            .ReadToEnd()
            .Split("\n")
            .Where(x => x is not ("\n" or "\r\n" or "\r" or "\t"))
            .Distinct()
            .Count();
}
