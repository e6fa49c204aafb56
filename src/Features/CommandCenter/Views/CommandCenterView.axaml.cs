/*
 * Code-behind of the command center page; it only loads its XAML.
 */
using Avalonia.Controls;

namespace GuiClient.Features.CommandCenter.Views;

public partial class CommandCenterView : UserControl
{
    public CommandCenterView()
    {
        InitializeComponent();
    }
}
