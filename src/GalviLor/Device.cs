/*
 * Reads Android build properties once, in the static constructor, and exposes the platform, OS
 * release string and a model name that gets the manufacturer prefixed unless Build.Model already
 * begins with it.
 */
using Android.OS;
using Java.Lang;

namespace GalviLor
{
    public static class Device
    {
        static readonly DevicePlatform _platform;
        static readonly string _version;
        static readonly string _model;

        static Device()
        {
            _platform = DevicePlatform.Android;
            _version = Build.VERSION.Release;

            if (Build.Model.StartsWith(Build.Manufacturer))
                _model = Build.Model;
            else
                _model = Build.Manufacturer + " " + Build.Model;
        }

        public static DevicePlatform Platform { get { return _platform; } }

        public static string Version { get { return _version; } }

        public static string Model { get { return _model; } }
    }
}
