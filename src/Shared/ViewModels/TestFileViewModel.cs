/*
 * Wraps a TestFile for display. A null Id, Name or Content throws NullReferenceException, so the
 * exposed Name and Content are never null.
 */
using System;
using System.Reactive.Disposables;
using GuiClient.Shared.Models;

namespace GuiClient.Shared.ViewModels
{
    public class TestFileViewModel : ViewModelBase
    {
        public TestFileViewModel(TestFile file)
        {
            // TestFile's Id is never null, as it starts empty.
            Id = file.Id ?? throw new NullReferenceException();
            Name = file.Name ?? throw new NullReferenceException();
            Content = file.Content ?? throw new NullReferenceException();
            WordCount = file.WordCount;
            LineCount = file.LineCount;
        }
        public string Name { get; }
        public string Content { get; }
    }
}
