/*
 * Wraps an ExecutionTime for display, copying its fields and turning the command type into its
 * enum member name.
 */
using System;
using System.Reactive.Disposables;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.ViewModels
{
    public class ExecutionTimeViewModel : ViewModelBase
    {
        public ExecutionTimeViewModel(ExecutionTime executionTime)
        {
            // This is the composite id built by ExecutionTime.
            Id = executionTime.Id;
            DateTimeExecuted = executionTime.DateTimeExecuted;
            Content = executionTime.Content;
            Time = executionTime.Time;
            // A command value other than the two known members throws ArgumentOutOfRangeException.
            CommandType = executionTime.CommandType switch
            {
                XText2ALMCommands.Text2alm => XText2ALMCommands.Text2alm.ToString(),
                XText2ALMCommands.XText2ALM => XText2ALMCommands.XText2ALM.ToString(),
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public string Content { get; }
    }
}
