/*
 * Backs the trace-rule editor page, which has a multi-line editor (TraceRules), a one-line box
 * (LineAppender) and a list of rules kept by the trace-file-builder service. Save writes each
 * editor line as a rule, and Add writes the one-line box as one rule. AddStored writes only the
 * editor lines not yet stored, then refreshes the list. Subscriptions on both text fields validate
 * the text and set the flags that enable the commands, and choosing a stored rule appends it to
 * the editor.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Avalonia.Controls;
using GuiClient.Shared.Helpers;
using GuiClient.Shared.Models;
using GuiClient.Shared.Services.Interfaces;
using GuiClient.Shared.ViewModels;
using LiteDB;
using ReactiveUI;
using Splat;
using static System.IO.File;

namespace GuiClient.Features.TraceFileBuilder.ViewModels;

public partial class TraceFileBuilderViewModel : ViewModelBase, IRoutableViewModel, INotifyPropertyChanged, IEnableLogger
{
    public TraceFileBuilderViewModel(IScreen screen, ITraceFileBuilderService service)
    {
        HostScreen = screen;
        _service = service;

        #region Commands

        // Dots are trimmed before newlines, so a trailing newline shields the last dot. "a.\nb."
        // gives "a." and "b", while "a.\nb.\n" gives "a." and "b.". Blank lines reach the service,
        // and the store drops them.
        Save = ReactiveCommand.CreateFromTask(async () =>
        {
            FileTitle = "";
            await _service.WriteTraceRules(TraceRules.TrimEnd('.')
                .TrimEnd('\n')
                .SplitToSanitizedArray()
                .Select(traceRule => new TraceRule {Rule = traceRule}));
            // Clearing the editor fires the TraceRules handler, which turns Save, Add and
            // AddStored off.
            TraceRules = "";
        });

        // Writes the box text as typed, without splitting or dot trimming. The stored list is
        // refreshed only by AddStored and at construction.
        Add = ReactiveCommand.CreateFromTask(async () =>
        {
            await _service.WriteTraceRules(new[] {new TraceRule {Rule = LineAppender}});
            LineAppender = "";
        });

        AddStored = ReactiveCommand.CreateFromTask(async () =>
        {
            var storedTraceRules = StoredTraceRules.Select(x => x.Rule).ToList();
            // Skips a line when a stored rule equals that line ending in one dot, so "a" and "a."
            // are both skipped when "a." is stored. Trailing dots are stripped before storing, so
            // "a.." is stored as "a".
            await _service.WriteTraceRules(TraceRules.TrimEnd('.')
                .TrimEnd('\n')
                .SplitToSanitizedArray()
                .Where(traceRule => !storedTraceRules.Contains($"{traceRule.TrimEnd('.')}."))
                .Select(traceRule => new TraceRule {Rule = traceRule.TrimEnd('.')}));
            TraceRules = "";
            // LoadAsync adds only rules not yet listed, so the list grows without duplicates.
            LoadAsync();
        });

        #endregion

        this.WhenAnyValue(x => x.LineAppender)
            .Subscribe(x =>
            {
                // TraceFileInvalid is true while the editor holds nothing to save, and Save stays off
                // while the editor holds an invalid rule.
                TraceFileInvalid = TraceRules is "" or "\n" or "\r" or "\r\n";
                // TraceRuleInvalid is set only by the TraceRules handler, so an edit of the
                // one-line box reuses the editor's last verdict.
                SaveEnabled = !TraceFileInvalid && !TraceRuleInvalid;
                AddEnabled = LineAppenderHoldsValidRule;
            });

        // Runs on every edit and once at construction. The validity check comes first, so the
        // empty branch is reached only when every line passes ValidateTraceRules.
        this.WhenAnyValue(x => x.TraceRules)
            .Subscribe(x =>
            {
                if (x.TrimEnd('.')
                    .TrimEnd('\n')
                    .SplitToSanitizedArray()
                    .Any(traceRule => !_service.ValidateTraceRules(traceRule)))
                {
                    // This branch leaves AddEnabled as it was; only AddStoredEnabled is recomputed
                    // after the branches.
                    FileTitle = " (trace rule is not in a valid format)";
                    TraceRuleInvalid = true;
                    SaveEnabled = !TraceRuleInvalid;
                }
                else if (x is "" or "\n" or "\r" or "\r\n")
                {
                    FileTitle = "";
                    SaveEnabled = false;
                    AddEnabled = false;
                    AddStoredEnabled = false;
                }
                else
                {
                    FileTitle = "";
                    TraceRuleInvalid = false;
                    SaveEnabled = !TraceRuleInvalid;
                    // Add is for the one-line box: on only while it holds a valid rule, as the
                    // LineAppender handler decides.
                    AddEnabled = LineAppenderHoldsValidRule;
                }

                // After this line, AddStored and Add are never both on. With the one-line box
                // empty, AddEnabled is false, so any editor text other than empty or a lone
                // newline enables AddStored.
                AddStoredEnabled = TraceRules is not "" and not ("\n" or "\r" or "\r\n") &&
                                   !AddEnabled;
            });

        // Appends the chosen rule and a platform newline to the editor, which re-runs the
        // TraceRules validation. Choosing the rule that is already selected raises no change and
        // appends nothing.
        this.WhenAnyValue(x => x.SelectedTraceRuleContent)
            .Subscribe(x =>
            {
                if (x is "" or "\n" or "\r" or "\r\n")
                {
                    TraceFileInvalid = true;
                    return;
                }

                if ((TraceRules ?? "").Length == 0)
                    TraceRules = $"{x}{Environment.NewLine}";
                else
                    TraceRules += $"{x}{Environment.NewLine}";
            });

        // Choosing a stored rule hands its text to the handler above.
        this.WhenAnyValue(x => x.SelectedTraceRule)
            .NotNull()
            .Subscribe(x => SelectedTraceRuleContent = x.Rule);

        // The stored rules are listed when the page opens.
        LoadAsync();
    }

    /// <summary>
    /// Route segment for this page within the host screen.
    /// </summary>
    public string UrlPathSegment => "explorer";
    public IScreen HostScreen { get; }
    public ICommand Save { get; }
    public ICommand Add { get; }
    public ICommand AddStored { get; }

    #region Collections

    /// <summary>
    /// Filled only by LoadAsync, which appends; nothing in this class removes entries.
    /// </summary>
    public ObservableCollection<TraceRuleViewModel> StoredTraceRules { get; } = new();

    #endregion

    #region Properties

    public string TraceRules
    {
        get => _traceRules;
        set => this.RaiseAndSetIfChanged(ref _traceRules, value);
    }

    public string FileTitle
    {
        get => _fileTitle;
        set => this.RaiseAndSetIfChanged(ref _fileTitle, value);
    }

    public string LineAppender
    {
        get => _lineAppender;
        set => this.RaiseAndSetIfChanged(ref _lineAppender, value);
    }

    public string SelectedTraceRuleContent
    {
        get => _selectedTraceRuleContent;
        set => this.RaiseAndSetIfChanged(ref _selectedTraceRuleContent, value);
    }

    public TraceRuleViewModel SelectedTraceRule
    {
        get => _selectedTraceRule;
        set => this.RaiseAndSetIfChanged(ref _selectedTraceRule, value);
    }

    public bool StoredTraceRulesEmpty
    {
        get => _storedTraceRulesEmpty;
        set => this.RaiseAndSetIfChanged(ref _storedTraceRulesEmpty, value);
    }

    public bool TraceRuleInvalid
    {
        get => _traceRuleInvalid;
        set => this.RaiseAndSetIfChanged(ref _traceRuleInvalid, value);
    }

    public bool TraceFileInvalid
    {
        get => _traceFileInvalid;
        set => this.RaiseAndSetIfChanged(ref _traceFileInvalid, value);
    }

    public bool SaveEnabled
    {
        get => _saveEnabled;
        set => this.RaiseAndSetIfChanged(ref _saveEnabled, value);
    }

    public bool AddEnabled
    {
        get => _addEnabled;
        set => this.RaiseAndSetIfChanged(ref _addEnabled, value);
    }

    public bool AddStoredEnabled
    {
        get => _addStoredEnabled;
        set => this.RaiseAndSetIfChanged(ref _addStoredEnabled, value);
    }

    #endregion

    #region Utils

    /// <summary>
    /// True while the one-line box holds text that is not empty, not only a newline, and matches
    /// the pattern.
    /// </summary>
    private bool LineAppenderHoldsValidRule =>
        LineAppender is not "" and not ("\n" or "\r" or "\r\n") && _service.ValidateTraceRules(LineAppender);

    /// <summary>
    /// Appends stored rules with non-null text that are not yet listed, in store order. It never
    /// clears the list, so repeated calls only add new rules.
    /// </summary>
    private async void LoadAsync()
    {
        (await _service.LoadTraceRules())
            .Where(traceRule => traceRule.Rule is not null &&
                                StoredTraceRules.All(x => x.Rule != traceRule.Rule))
            .Select(traceRule => new TraceRuleViewModel(traceRule))
            .ToList()
            .ForEach(traceRuleViewModel => StoredTraceRules.Add(traceRuleViewModel));
        StoredTraceRulesEmpty = StoredTraceRules.Count == 0;
    }

    #endregion
}
