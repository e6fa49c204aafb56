using System;
using Avalonia.Controls;
using GuiClient.Features.PerformanceMetrics.ViewModels;

namespace GuiClient.Features.PerformanceMetrics.Views;

public partial class PerformanceMetricsView : UserControl
{
    public PerformanceMetricsView()
    {
        InitializeComponent();
        // The calendar hands its chosen days to the view model, and starts on today.
        Dates.SelectedDatesChanged += (sender, e) =>
            (DataContext as PerformanceMetricsViewModel)?.SelectedDatesChangedEvent(sender, e);
        DataContextChanged += (_, _) => Dates.SelectedDate = DateTime.Today;
    }
}
