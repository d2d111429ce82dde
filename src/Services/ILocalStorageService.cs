namespace Zalvidor.Services
{
    /// <summary>
    /// The app's private file storage on the device.
    /// </summary>
    public interface ILocalStorageService
    {
        string PrivateStoragePath { get; }

        /// <summary>
        /// The folder at the relative path inside private storage, created if missing.
        /// </summary>
        string GetPrivateStoragePath(string relativePath);
    }
}
