namespace GuiCommands
{
    /// <summary>
    /// Parameters of the tool's text2alm command. A property left null stays out of the command.
    /// </summary>
    public class Text2ALMParameters
    {
        public string? INPUT_FILE { get; set; }
        public bool? CLEAR_REACHABILITY_DATABASE { get; set; }
    }

    /// <summary>
    /// Parameters of the tool's xtext2alm command.
    /// </summary>
    public class XText2ALMParameters
    {
        public enum Solver { clingo, sat }

        public string? INPUT_FILE { get; set; }
        public string? TRACE_FILE { get; set; }
        public Solver? SOLVER { get; set; }
        public bool? CLEAR_REACHABILITY_DATABASE { get; set; }
    }

    public enum HistoryReduce { full }

    /// <summary>
    /// Parameters of the tool's create_test_case command.
    /// </summary>
    public class CreateTestCaseParameters
    {
        public bool? ENABLE_LOG { get; set; }
        public HistoryReduce? HISTORY_REDUCE { get; set; }
        public string? LOG_FOLDER { get; set; }
        public string? OPTIONS_FOR_FLOW { get; set; }
        public string? OPTIONS_FOR_SPEC { get; set; }
        public int? NUMBER_OF_TRACES { get; set; }
    }
}

namespace GuiCommands.Options
{
    /// <summary>
    /// Parameters of the tool's options_for_plan command.
    /// </summary>
    public class OPTIONS_FOR_PLAN
    {
        public bool? HISTORY { get; set; }
        public bool? TRANSITION_COVERAGE { get; set; }
        public bool? CURRENT_TEST_CASE_ONLY { get; set; }
        public bool? EXTENSIONS_OPEN { get; set; }
    }
}
