/*
 * Wraps an OutputFile for display and adds a singular or plural line-count phrase.
 */
using System;
using GuiClient.Features.OutputViewer.Models;
using GuiClient.Shared.ViewModels;

namespace GuiClient.Features.OutputViewer.ViewModels
{
    public class OutputFileViewModel : ViewModelBase
    {
        public OutputFileViewModel(OutputFile file)
        {
            // A null Id, Name or Content throws here, so those values are never null afterwards.
            Id = file.Id ?? throw new NullReferenceException();
            Name = file.Name ?? throw new NullReferenceException();
            Content = file.Content ?? throw new NullReferenceException();
            WordCount = file.WordCount;
            LineCount = file.LineCount;
        }

        public string Name { get; }
        public string Content { get; }
        /// <summary>
        /// Only counts above 1 are plural: 0 gives "0 line" and 2 gives "2 lines".
        /// </summary>
        public string LineCountPhrase =>
            LineCount>1?$"{LineCount} lines":$"{LineCount} line";
    }
}
