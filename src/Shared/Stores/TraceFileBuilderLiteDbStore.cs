using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GuiClient.Shared.Models;
using GuiClient.Shared.Stores.Interfaces;
using LiteDB;

namespace GuiClient.Shared.Stores;

/// <summary>
/// The file name comes from TraceFile, giving GuiClient.GuiClient.Shared.Models.TraceFile.db. The
/// collection itself holds TraceRule records.
/// </summary>
public class TraceFileBuilderLiteDbStore : ITraceFileBuilderStore, IDisposable
{
    // The path to the LiteDB database file.
    private readonly string _dbPath;

    // The LiteDB database instance.
    private LiteDatabase _liteDatabase;

    /// <summary>
    /// Constructs a new <see cref="TraceFileBuilderLiteDbStore" />.
    /// </summary>
    public TraceFileBuilderLiteDbStore()
    {
        // Construct the path to the LiteDB database file.
        _dbPath =
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GuiClient",
                $"GuiClient.{typeof(TraceFile).FullName}.db");

        // LiteDB does not create the folder that holds the file.
        Directory.CreateDirectory(Path.GetDirectoryName(_dbPath)!);
        _liteDatabase = new LiteDatabase(connectionString: GetLiteDbConnectionString());
    }

    public IEnumerable<TraceRule> Get() =>
        _liteDatabase.GetCollection<TraceRule>().FindAll().ToArray();

    public void Store(IEnumerable<TraceRule> traceRules)
    {
        // An empty rule, such as a blank line of the editor, is not stored.
        foreach (var trace in traceRules.Where(x => x.Rule is not (null or "")))
        {
            // A TraceRule's id is its rule text, so two rules with the same text share one id.
            if (!_liteDatabase.GetCollection<TraceRule>().Exists(x => trace == x))
                _liteDatabase.GetCollection<TraceRule>().Insert(trace);
        }
    }

    public void Delete(IEnumerable<string> ids)
    {
        foreach (var trace in ids)
        {
            // Here the ids are rule texts, because TraceRule uses the rule as its id.
            _liteDatabase.GetCollection<TraceRule>().Delete(trace);
        }
    }

    public void RemoveAll()
    {
        _liteDatabase.GetCollection<TraceRule>().DeleteAll();
    }

    public void Dispose()
    {
        _liteDatabase.Dispose();
    }

    #region Utils

    /// <summary>
    /// Shared mode lets several store instances open the same file.
    /// </summary>
    string GetLiteDbConnectionString() => $"FileName={_dbPath};Connection=shared;Upgrade=true";

    #endregion
}
