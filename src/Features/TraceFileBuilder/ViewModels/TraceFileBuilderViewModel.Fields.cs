/*
 * Backing state of the trace file builder page: its service, the rules, title and line being
 * typed, the chosen stored rule, and flags for invalid input and the enabled buttons.
 */
using GuiClient.Shared.Services.Interfaces;

namespace GuiClient.Features.TraceFileBuilder.ViewModels;

public partial class TraceFileBuilderViewModel
{
    private readonly ITraceFileBuilderService _service;
    private string _traceRules = "";
    private string _fileTitle = "";
    private string _lineAppender = "";
    private string _selectedTraceRuleContent = "";
    private TraceRuleViewModel? _selectedTraceRule;
    private bool _storedTraceRulesEmpty;
    private bool _traceRuleInvalid;
    private bool _traceFileInvalid;
    private bool _saveEnabled;
    private bool _addEnabled;
    private bool _addStoredEnabled;
}
