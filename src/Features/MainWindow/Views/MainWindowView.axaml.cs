/*
 * Code-behind of the main window; it only loads its XAML.
 */
using Avalonia.Controls;

namespace GuiClient.Features.MainWindow.Views;

public partial class MainWindowView : Window
{
    public MainWindowView()
    {
        InitializeComponent();
    }
}
