/*
 * Code-behind of the output viewer page; it only loads its XAML.
 */
using Avalonia.Controls;

namespace GuiClient.Features.OutputViewer.Views;

public partial class OutputView : UserControl
{
    public OutputView()
    {
        InitializeComponent();
    }
}
