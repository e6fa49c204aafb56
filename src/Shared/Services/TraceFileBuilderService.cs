/*
 * Exposes a TraceFileBuilderLiteDbStore it creates itself through an async interface that returns
 * finished tasks, and checks rules against the Xclingo language pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GuiClient.Shared.Helpers;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;
using GuiClient.Shared.Stores;
using GuiClient.Shared.Stores.Interfaces;

namespace GuiClient.Shared.Services;

public class TraceFileBuilderService : ITraceFileBuilderService, IDisposable
{
    private readonly ITraceFileBuilderStore _traceFileBuilderDb;

    public TraceFileBuilderService()
    {
        _traceFileBuilderDb = new TraceFileBuilderLiteDbStore();
    }

    public Task<IEnumerable<TraceRule>> LoadTraceRules() =>
        Task.FromResult(_traceFileBuilderDb.Get());

    /// <summary>
    /// The store skips null or empty rules.
    /// </summary>
    public Task WriteTraceRules(IEnumerable<TraceRule> traceRules)
    {
        _traceFileBuilderDb.Store(traceRules);
        return Task.CompletedTask;
    }

    public void Dispose()
    {
        if (_traceFileBuilderDb is TraceFileBuilderLiteDbStore db)
            db.Dispose();
    }

    public Task RemoveAllTraceRules()
    {
        _traceFileBuilderDb.RemoveAll();
        return Task.CompletedTask;
    }

    public Task RemoveTraceRule(IEnumerable<string> ids)
    {
        _traceFileBuilderDb.Delete(ids);
        return Task.CompletedTask;
    }

    /// <summary>
    /// True when at least one string matches RegexPattern.XclingoLanguage over its whole length, so
    /// one good line among bad ones passes. An empty sequence gives false, and a new Regex is built
    /// per string.
    /// </summary>
    public bool ValidateTraceRules(IEnumerable<string> traceRules) => traceRules
        .Any(x => new Regex(RegexPattern.XclingoLanguage)
            .MatchWholeString(x));
}
