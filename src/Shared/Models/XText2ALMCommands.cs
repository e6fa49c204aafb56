namespace GuiClient.Shared.Models
{
    /// <summary>
    /// Types of commands related to xtext2alm.
    /// </summary>
    public enum XText2ALMCommands : int
    {
        /// <summary>
        /// Text2ALM command.
        /// </summary>
        Text2alm,

        /// <summary>
        /// XText2ALM command.
        /// </summary>
        XText2ALM
    }
}
