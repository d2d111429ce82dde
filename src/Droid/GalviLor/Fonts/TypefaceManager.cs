using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace GalviLor.Droid.Fonts
{
	/// <summary>
	/// The app's fonts by logical name, loaded from the assets once and then cached. The fonts
	/// come from a string-array resource whose items read "name=asset path", for example
	/// "corporative=fonts/corporative.ttf"; the first item is the default font.
	/// </summary>
	public class TypefaceManager
	{
		readonly Context _context;
		readonly Dictionary<string, string> _paths = new Dictionary<string, string>();
		readonly Dictionary<string, Typeface> _typefaces = new Dictionary<string, Typeface>();
		readonly string _defaultName;

		TypefaceManager(Context context, int fontsArrayResId)
		{
			_context = context;
			foreach (var item in context.Resources.GetStringArray(fontsArrayResId))
			{
				var parts = item.Split(new[] { '=' }, 2);
				_paths[parts[0]] = parts[1];
				_defaultName = _defaultName ?? parts[0];
			}
		}

		/// <summary>
		/// Creates the manager on first use, from the application context registered as Context.
		/// </summary>
		public static ServiceLocator.ServiceLocator.ServiceFactoryDelegate<TypefaceManager> GetFactory(int fontsArrayResId)
		{
			return () => new TypefaceManager(ServiceLocator.ServiceLocator.Locate<Context>(), fontsArrayResId);
		}

		public Typeface DefaultTypeface => GetTypeface(_defaultName);

		/// <summary>
		/// Null for a name the fonts array does not have.
		/// </summary>
		public Typeface GetTypeface(string name)
		{
			Typeface typeface = null;
			string path;
			if (name != null && !_typefaces.TryGetValue(name, out typeface) && _paths.TryGetValue(name, out path))
			{
				typeface = Typeface.CreateFromAsset(_context.Assets, path);
				_typefaces[name] = typeface;
			}
			return typeface;
		}
	}
}
