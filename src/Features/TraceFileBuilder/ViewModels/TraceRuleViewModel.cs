/*
 * Wraps a stored TraceRule for the list. A missing Id gets a new GUID string, and a null Rule
 * throws.
 */
using System;
using System.Reactive.Disposables;
using GuiClient.Shared.Models;
using GuiClient.Shared.ViewModels;

namespace GuiClient.Features.TraceFileBuilder.ViewModels
{
    public class TraceRuleViewModel : ViewModelBase
    {
        public TraceRuleViewModel(TraceRule rule)
        {
            Id = rule.Id ?? Guid.NewGuid().ToString();
            Rule = rule.Rule ?? throw new NullReferenceException();
        }

        public string Rule { get; }
    }
}
