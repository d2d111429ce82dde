/*
 * Resolves the app's Personal special folder once at construction, then hands out that root or
 * named subdirectories beneath it and creates them as needed.
 */
using Java.IO;
using Zalvidor.Services;
using System;
using System.IO;

namespace Zalvidor.Droid.Services
{
    public class AndroidLocalStorageService: ILocalStorageService
    {

        string _privateStoragePath;

        public AndroidLocalStorageService()
        {
            _privateStoragePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }

        public string PrivateStoragePath
        {
            get
            {
                return _privateStoragePath;
            }
        }

        public string GetPrivateStoragePath(string relativePath)
        {
            if (String.IsNullOrEmpty(relativePath))
                return PrivateStoragePath;

            // Path.Combine returns relativePath unchanged when it is rooted, so an absolute path
            // bypasses the private root.
            string directoryName = System.IO.Path.Combine(PrivateStoragePath, relativePath);
            Java.IO.File dir = new Java.IO.File(directoryName);
            // Mkdirs also creates missing parents; its result is ignored, so an existing directory
            // is fine.
            dir.Mkdirs();
            return directoryName;
        }
    }
}
