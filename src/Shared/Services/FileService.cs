/*
 * Reads the per-user folders named by XclingoPaths into OutputFile, TestFile and TraceFile
 * objects, and reads stored rule names from the trace file. Each method does its file reading
 * synchronously and returns the result as a task. A missing folder or file makes the System.IO
 * call throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GuiClient.Features.OutputViewer.Models;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;

namespace GuiClient.Shared.Services;

public class FileService : IFileService
{
    /// <summary>
    /// Picks the files whose names end in ".XText2ALM". WordCount counts spaces, so "a b c"
    /// gives 2. LineCount counts "\n", so "a\nb\n" gives 2.
    /// </summary>
    public Task<IList<OutputFile>> LoadXclingoOutputFilesAsync()
    {
        // Scans only files directly in the output root. Names must end in a dot plus the enum
        // name, as in "run.XText2ALM", and case matters.
        var dir = new DirectoryInfo(XclingoPaths.ClingoOutputFilePathRoot);
        IList<OutputFile> xclingoFiles = new List<OutputFile>();

        foreach (var item in dir.GetFiles())
            if (item.Name.EndsWith($".{XText2ALMCommands.XText2ALM}"))
                xclingoFiles.Add(new OutputFile
                {
                    Id = item.FullName,
                    Name = item.Name,
                    Content = File.ReadAllText(item.FullName),
                    WordCount = File.ReadAllText(item.FullName).Split(" ").Length - 1,
                    LineCount = File.ReadAllText(item.FullName).Split("\n").Length - 1
                });

        return Task.FromResult(xclingoFiles);
    }

    public async Task<IList<OutputFile>> LoadClingoOutputFilesAsync()
    {
        // Lists the x-text2alm folder and reads each file through LoadClingoOutputFileAsync.
        var dir = new DirectoryInfo(XclingoPaths.XClingoOutputFilePath);
        IList<OutputFile> outputFiles = new List<OutputFile>();
        // Files are loaded one at a time in GetFiles order, with each load awaited before the next.
        foreach (var info in dir.GetFiles()) outputFiles.Add(await LoadClingoOutputFileAsync(info.Name));
        return outputFiles;
    }

    /// <summary>
    /// Counts use distinct pieces less one. "a b a" has 2 distinct words, so WordCount is 1, and a
    /// file with 10 distinct lines gives LineCount 4. Below six distinct lines, the count turns
    /// negative.
    /// </summary>
    public Task<OutputFile> LoadClingoOutputFileAsync(string inputName)
    {
        using StreamReader reader = new(Path.Combine(XclingoPaths.XClingoOutputFilePath, inputName));
        var content = reader.ReadToEnd();
        return Task.FromResult(new OutputFile
        {
            Id = Path.Combine(XclingoPaths.XClingoOutputFilePath, inputName),
            Name = inputName,
            Content = content,
            WordCount = content.Split(" ").Distinct().Count() - 1,
            LineCount = content.Split("\n").Distinct().Count() - 6 // Removes header
        });
    }

    /// <summary>
    /// Keeps each line up to its first dot and drops repeats, so "a.b." and "a." both give "a". A
    /// line without a dot stays whole.
    /// </summary>
    public Task<IEnumerable<string>> LoadStoredTraceRulesAsync()
    {
        var content = File.ReadAllLines(XclingoPaths.TraceFilePath);
        for (var i = 0; i < content.Length; i++) content[i] = content[i].Split('.')[0];
        return Task.FromResult(content.Distinct().AsEnumerable());
    }

    /// <summary>
    /// The full path assigned as Id is dropped, since TestFile's setter stores a new GUID.
    /// </summary>
    public Task<IList<TestFile>> LoadTestFilesAsync()
    {
        var dir = new DirectoryInfo(XclingoPaths.TestFilePath);
        IList<TestFile> testFiles = new List<TestFile>();
        foreach (var info in dir.GetFiles())
            testFiles.Add(new TestFile
            {
                Id = info.FullName,
                Name = info.Name,
                Content = File.ReadAllText(info.FullName),
                WordCount = File.ReadAllText(info.FullName).Split(" ").Length - 1,
                LineCount = File.ReadAllText(info.FullName).Split("\n").Length - 1
            });

        return Task.FromResult(testFiles);
    }

    public Task<IList<TraceFile>> LoadTraceFilesAsync()
    {
        // TraceFilePath names trace.trace; its folder holds the trace files.
        var dir = new DirectoryInfo(Path.GetDirectoryName(XclingoPaths.TraceFilePath)!);
        IList<TraceFile> traceFiles = new List<TraceFile>();
        // Reads every file in that folder, not only trace.trace.
        foreach (var info in dir.GetFiles())
            traceFiles.Add(new TraceFile
            {
                Id = info.FullName,
                Name = info.Name,
                Content = File.ReadAllText(info.FullName)
            });

        return Task.FromResult(traceFiles);
    }
}
