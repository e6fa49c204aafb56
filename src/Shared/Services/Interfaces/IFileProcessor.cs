namespace GuiClient.Shared.Services.Interfaces
{
    /// <summary>
    /// Interface for file processor.
    /// </summary>
    public interface IFileProcessor
    {
        /// <summary>
        /// Count the number of words in a file content.
        /// </summary>
        long WordCount(string content);

        /// <summary>
        /// Count the number of lines in a file content.
        /// </summary>
        long LineCount(string content);
    }
}
