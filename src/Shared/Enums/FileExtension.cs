namespace GuiClient.Shared.Enums;

public static class FileExtension
{
    /// <summary>
    /// The two output folders the output viewer switches between, as the switch button names them.
    /// </summary>
    public static class Formats
    {
        public const string ClingoInputDir = "out";
        public const string ClingoOutputDir = "out/x-text2alm";
    }
}
