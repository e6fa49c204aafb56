using System.Collections.Generic;
using System.Threading.Tasks;
using GuiClient.Features.OutputViewer.Models;
using GuiClient.Shared.Models;
namespace GuiClient.Shared.Services.Interfaces
{
    /// <summary>
    /// Interface for reading and writing files.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Load clingo output loaded from xclingo command.
        /// </summary>
        /// <returns>A task of a collection of clingo output.</returns>
        Task<IList<OutputFile>> LoadXclingoOutputFilesAsync();

        /// <summary>
        /// Load clingo outputs loaded from clingo command.
        /// </summary>
        /// <returns>A task of a collection of clingo output.</returns>
        Task<IList<OutputFile>> LoadClingoOutputFilesAsync();

        /// <summary>
        /// Load clingo output loaded from clingo command.
        /// </summary>
        /// <param name="inputName">input name of the clingo output to load.</param>
        /// <returns>A task of clingo output.</returns>
        Task<OutputFile> LoadClingoOutputFileAsync(string inputName);

        /// <summary>
        /// Load test files.
        /// </summary>
        /// <returns>A task of a collection of test files.</returns>
        Task<IList<TestFile>> LoadTestFilesAsync();

        /// <summary>
        /// Load trace files.
        /// </summary>
        /// <returns>A task of a collection of trace files.</returns>
        Task<IList<TraceFile>> LoadTraceFilesAsync();

        /// <summary>
        /// Load stored trace rules.
        /// </summary>
        /// <returns>A task of a collection of trace rules</returns>
        Task<IEnumerable<string>> LoadStoredTraceRulesAsync();
    }
}
