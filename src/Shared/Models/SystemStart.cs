/*
 * A process-wide flag that MainWindowViewModel.StartSystemAsync polls to end its startup wait.
 */
namespace GuiClient.Shared.Models
{
    public static class SystemStart
    {
        public static bool IsStarted = false;
    }
}
