namespace Wellenor.Plugins
{
    /// <summary>
    /// The Context keys that hold a file, offered where an action's setting names a Context key.
    /// </summary>
    public enum ContextValue
    {
        InputFile,
        OutputFile,
        CutDvrmsFile,
        TempMpeg,
        SRTPath,
        PrxPath,
        TvDBXMLFile
    }
}
