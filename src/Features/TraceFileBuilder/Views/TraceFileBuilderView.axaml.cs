/*
 * Code-behind of the trace file builder page; it only loads its XAML.
 */
using Avalonia.Controls;

namespace GuiClient.Features.TraceFileBuilder.Views;

public partial class TraceFileBuilderView : UserControl
{
    public TraceFileBuilderView()
    {
        InitializeComponent();
    }
}
