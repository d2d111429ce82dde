namespace GalviLor
{
    /// <summary>
    /// The lower-cased name is what the server gets as the platform.
    /// </summary>
    public enum DevicePlatform
    {
        Android
    }
}
