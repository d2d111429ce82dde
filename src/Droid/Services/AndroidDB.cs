/*
 * Sets the database path to the file named by Filename inside the private storage directory from
 * ILocalStorageService.
 */
using GalviLor.ServiceLocator;
using System.IO;
using Zalvidor.Model;

namespace Zalvidor.Droid.Services
{
    public class AndroidDB : BaseDB
    {
        public AndroidDB()
        {
            string path = System.IO.Path.Combine(ServiceLocator.Locate<Zalvidor.Services.ILocalStorageService>().PrivateStoragePath, Filename);
            SetPath(path);
        }
    }
}
