/*
 * Wraps a TraceFile for display. A null Id, Name or Content throws, so Name and Content are never
 * null afterwards.
 */
using System;
using System.Reactive.Disposables;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.ViewModels
{
    public class TraceFileViewModel : ViewModelBase
    {
        public TraceFileViewModel(TraceFile file)
        {
            Id = file.Id ?? throw new NullReferenceException();
            Name = file.Name ?? throw new NullReferenceException();
            Content = file.Content ?? throw new NullReferenceException();
        }

        public string Name { get; }
        public string Content { get; }
    }
}
