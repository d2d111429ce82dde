namespace GalviLor.Logging
{
    /// <summary>
    /// Ordered by severity; File marks entries meant for the log file.
    /// </summary>
    public enum XLogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Terrible,
        File
    }
}
