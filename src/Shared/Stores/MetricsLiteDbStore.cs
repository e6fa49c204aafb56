/*
 * Keeps execution times in a LiteDB file named after the ExecutionTime type, in an Xclingo folder
 * under local application data. The database opens in the constructor and stays open until
 * Dispose. Shared connection mode lets other instances, such as the one Recorder opens for each
 * record, use the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GuiClient.Shared.Models;
using GuiClient.Shared.Stores.Interfaces;
using LiteDB;

namespace GuiClient.Shared.Stores;

public class MetricsLiteDbStore : IMetricsStore, IDisposable
{
    // The path to the LiteDB database file.
    private readonly string _dbPath;

    // The LiteDB database instance.
    private LiteDatabase _liteDatabase;

    /// <summary>
    /// Constructs a new <see cref="MetricsLiteDbStore" />.
    /// </summary>
    public MetricsLiteDbStore()
    {
        // Construct the path to the LiteDB database file.
        _dbPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Xclingo",
            $"{typeof(ExecutionTime).FullName}.db");

        // LiteDB does not create the folder that holds the file.
        Directory.CreateDirectory(Path.GetDirectoryName(_dbPath)!);
        _liteDatabase = new LiteDatabase(connectionString: GetLiteDbConnectionString());
    }

    public IEnumerable<ExecutionTime> Get() =>
        _liteDatabase.GetCollection<ExecutionTime>().FindAll().ToArray();

    public void Store(IEnumerable<ExecutionTime> executionTimes)
    {
        foreach (var executionTime in executionTimes)
        {
            // An ExecutionTime's id comes from its four fields, so runs equal in command, time
            // stamp, content and duration share one key.
            if (!_liteDatabase.GetCollection<ExecutionTime>().Exists(x => executionTime == x))
                _liteDatabase.GetCollection<ExecutionTime>().Insert(executionTime);
        }
    }

    public void Delete(IEnumerable<string> ids)
    {
        foreach (var executionTime in ids)
        {
            // Each string is used as a BsonId, matching the ids built by ExecutionTime.Id.
            _liteDatabase.GetCollection<ExecutionTime>().Delete(executionTime);
        }
    }


    public void RemoveAll()
    {
        _liteDatabase.GetCollection<ExecutionTime>().DeleteAll();
    }

    public void Dispose()
    {
        _liteDatabase.Dispose();
    }

    #region Utils

    /// <summary>
    /// Upgrade=true lets LiteDB open a data file written in an older format.
    /// </summary>
    string GetLiteDbConnectionString() => $"FileName={_dbPath};Connection=shared;Upgrade=true";

    #endregion
}
