using GuiClient.Shared.Services.Interfaces;
using static GuiClient.Shared.Enums.FileExtension;

namespace GuiClient.Features.OutputViewer.ViewModels;

public partial class OutputViewModel
{
    private readonly IFileService _fileService;
    private OutputFileViewModel? _selectedOutputFile;
    private string _dirToSwitch = Formats.ClingoOutputDir;
    private bool _itemSelected;
    private bool _collectionEmpty;
    private string? _output = "None";

    /// <summary>
    /// The solver outputs are shown once the switch names the other folder.
    /// </summary>
    private bool _dirIsSwitched => DirToSwitch is Formats.ClingoInputDir;
}
