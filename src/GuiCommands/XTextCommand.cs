using System;
using System.Collections.Generic;
using System.Linq;
using GuiCommands.Options;

namespace GuiCommands
{
    /// <summary>
    /// One line for the tool, <c>command NAME='value' …</c>, fixed when it is created, so the caller
    /// may change and reuse its parameter object.
    /// </summary>
    public class XTextCommand
    {
        public XTextCommand(object parameters)
        {
            var command = parameters switch
            {
                Text2ALMParameters => "text2alm",
                XText2ALMParameters => "xtext2alm",
                OPTIONS_FOR_PLAN => "options_for_plan",
                CreateTestCaseParameters => "create_test_case",
                _ => throw new ArgumentOutOfRangeException(nameof(parameters), parameters, null)
            };
            // Properties come in declaration order; those left null stay out.
            var values = parameters.GetType().GetProperties()
                .Select(property => (property.Name, Value: property.GetValue(parameters)))
                .Where(property => property.Value is not null)
                .Select(property => $"{property.Name}='{(property.Value is bool b ? b ? "true" : "false" : property.Value)}'");
            Line = string.Join(' ', values.Prepend(command));
        }

        public string Line { get; }
    }

    /// <summary>
    /// The commands of one run, in the order they were added.
    /// </summary>
    public class XTextCommandList
    {
        private readonly List<XTextCommand> _commands = new();

        public void Add(XTextCommand command) => _commands.Add(command);

        /// <summary>
        /// Hands back the lines and empties the list, so the next run sends only its own.
        /// </summary>
        public IList<string> GetCommands()
        {
            var lines = _commands.Select(command => command.Line).ToList();
            _commands.Clear();
            return lines;
        }
    }
}
