// Stand-in for Android.Content.Res of Xamarin.Android (Mono.Android): Resources reads the app's resources the way
// aapt would have compiled them: names and ids from the app's Resource class (found by reflection), values
// from <ResourcesPath>/values/*.xml, layouts and menus from <ResourcesPath>/layout|menu/NAME.xml, drawables
// from the files in drawable*/ and mipmap*/. An id with no file or value throws Resources.NotFoundException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
	public class ColorStateList : Java.Lang.Object
	{
		public ColorStateList(Color defaultColor)
		{
			DefaultColor = defaultColor;
		}

		public Color DefaultColor { get; }
	}

	/// <summary>The app's assets (src/Droid/Assets).</summary>
	public sealed class AssetManager : Java.Lang.Object
	{
		internal static readonly AssetManager App = new AssetManager();

		AssetManager()
		{
		}
	}

	public class Resources : Java.Lang.Object
	{
		internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
		internal static readonly XNamespace AppNs = "http://schemas.android.com/apk/res-auto";

		static Resources _app;

		// (kind, id) -> name and (kind, name) -> id, from the app's Resource class; kind is the nested class name.
		readonly Dictionary<(string, int), string> _names = new Dictionary<(string, int), string>();
		readonly Dictionary<(string, string), int> _ids = new Dictionary<(string, string), int>();
		// (kind, name) -> raw value from values/*.xml; kind is the designer's nested class name.
		readonly Dictionary<(string, string), string> _values = new Dictionary<(string, string), string>();
		readonly Dictionary<string, string[]> _arrays = new Dictionary<string, string[]>();
		int _nextGeneratedId = -1000;

		Resources()
		{
			var resource = DeviceRuntime.ResourceClass;
			if (resource != null)
			{
				foreach (var kind in resource.GetNestedTypes())
				{
					foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						if (field.FieldType != typeof(int))
							continue;
						int id = (int)field.GetValue(null);
						_names[(kind.Name, id)] = field.Name;
						_ids[(kind.Name, field.Name)] = id;
					}
				}
			}
			// Only the unqualified values folder is read, so values-v21, values-fr and other
			// qualified folders never override it, unlike Android, which picks folders by the
			// device configuration.
			var values = global::System.IO.Path.Combine(DeviceRuntime.ResourcesPath, "values");
			if (Directory.Exists(values))
			{
				foreach (var file in Directory.GetFiles(values, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
					ReadValues(XDocument.Load(file));
			}
		}

		/// <summary>The app's resources.</summary>
		internal static Resources App { get { return _app ?? (_app = new Resources()); } }

		/// <summary>The framework's resources: the same screen metrics.</summary>
		public static Resources System { get { return App; } }

		/// <summary>
		/// These are always the fixed figures of DisplayMetrics here, whereas Android fills them
		/// from the device and updates them on configuration changes.
		/// </summary>
		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

		internal Theme AppTheme { get; } = new Theme();

		void ReadValues(XDocument document)
		{
			foreach (var element in document.Root.Elements())
			{
				var name = (string)element.Attribute("name");
				if (name == null)
					continue;
				switch (element.Name.LocalName)
				{
					case "string":
						_values[("String", name)] = Unescape(element.Value);
						break;
					case "color":
						_values[("Color", name)] = element.Value.Trim();
						break;
					case "dimen":
						_values[("Dimension", name)] = element.Value.Trim();
						break;
					case "integer":
						_values[("Integer", name)] = element.Value.Trim();
						break;
					case "bool":
						_values[("Boolean", name)] = element.Value.Trim();
						break;
					case "string-array":
					case "array":
					case "integer-array":
						_arrays[name] = element.Elements("item").Select(item => Unescape(item.Value)).ToArray();
						break;
					case "item":
						var type = (string)element.Attribute("type");
						if (type != null)
							_values[(KindOf(type), name)] = element.Value.Trim();
						break;
				}
			}
		}

		static string Unescape(string text)
		{
			text = text.Trim();
			if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
				text = text.Substring(1, text.Length - 2);
			return text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?");
		}

		/// <summary>The designer's nested class for an XML resource type ("dimen" -> "Dimension").</summary>
		internal static string KindOf(string type)
		{
			switch (type)
			{
				case "dimen": return "Dimension";
				case "bool": return "Boolean";
				case "attr": return "Attribute";
				case "anim": return "Animation";
				default: return char.ToUpperInvariant(type[0]) + type.Substring(1);
			}
		}

		NotFoundException NotFound(int id)
		{
			return new NotFoundException("Resource ID #0x" + id.ToString("x"));
		}

		string NameOf(string kind, int id)
		{
			if (!_names.TryGetValue((kind, id), out var name))
				throw NotFound(id);
			return name;
		}

		string ValueOf(string kind, int id)
		{
			if (!_values.TryGetValue((kind, NameOf(kind, id)), out var value))
				throw NotFound(id);
			return value;
		}

		/// <summary>A value by reference ("@color/x") or the literal itself.</summary>
		string Resolve(string value, string kind)
		{
			for (int depth = 0; depth < 10 && value != null && value.StartsWith("@", StringComparison.Ordinal) && !value.StartsWith("@android:", StringComparison.Ordinal); depth++)
			{
				var reference = ParseReference(value);
				if (!_values.TryGetValue((reference.Kind, reference.Name), out var next))
					throw new NotFoundException("Resource " + value + " has no value");
				value = next;
			}
			return value;
		}

		internal static (string Kind, string Name) ParseReference(string reference)
		{
			var text = reference.TrimStart('@', '+');
			int slash = text.IndexOf('/');
			return (KindOf(text.Substring(0, slash)), text.Substring(slash + 1));
		}

		public string GetString(int id)
		{
			return Resolve(ValueOf("String", id), "String");
		}

		public string[] GetStringArray(int id)
		{
			if (!_arrays.TryGetValue(NameOf("Array", id), out var items))
				throw NotFound(id);
			return items.Select(item => Resolve(item, "String")).ToArray();
		}

		public Color GetColor(int id)
		{
			return new Color(ColorValue(id));
		}

		internal int ColorValue(int id)
		{
			var name = NameOf("Color", id);
			if (_values.TryGetValue(("Color", name), out var value))
				return ParseColor(Resolve(value, "Color"));
			var file = global::System.IO.Path.Combine(DeviceRuntime.ResourcesPath, "color", name + ".xml");
			if (!File.Exists(file))
				throw NotFound(id);
			// A colour state list: its last item is the default state.
			var item = XDocument.Load(file).Root.Elements("item").LastOrDefault();
			return ParseColor(Resolve((string)item?.Attribute(AndroidNs + "color"), "Color"));
		}

		internal static int ParseColor(string text)
		{
			switch (text)
			{
				case "@android:color/transparent": return 0;
				case "@android:color/black": return unchecked((int)0xFF000000);
				case "@android:color/white": return unchecked((int)0xFFFFFFFF);
			}
			var hex = text.TrimStart('#');
			if (hex.Length == 3 || hex.Length == 4)
				hex = string.Concat(hex.Select(c => new string(c, 2)));
			uint argb = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			if (hex.Length == 6)
				argb |= 0xFF000000;
			return unchecked((int)argb);
		}

		public float GetDimension(int id)
		{
			if (id == global::Android.Resource.Dimension.NotificationLargeIconWidth || id == global::Android.Resource.Dimension.NotificationLargeIconHeight)
				return 64 * DisplayMetrics.Density;
			return ParseDimension(Resolve(ValueOf("Dimension", id), "Dimension"));
		}

		public int GetDimensionPixelSize(int id)
		{
			var value = GetDimension(id);
			// Negative values truncate toward zero here (-2.7 gives -2, and -0.3 gives 0), whereas
			// Android rounds away from zero and returns -1 for a small negative value.
			int size = (int)(value + 0.5f);
			return size == 0 && value > 0 ? 1 : size;
		}

		internal float ParseDimension(string text)
		{
			int unitStart = text.Length;
			while (unitStart > 0 && char.IsLetter(text[unitStart - 1]))
				unitStart--;
			float value = float.Parse(text.Substring(0, unitStart), CultureInfo.InvariantCulture);
			switch (text.Substring(unitStart))
			{
				case "dp":
				case "dip":
					return TypedValue.ApplyDimension(ComplexUnitType.Dip, value, DisplayMetrics);
				case "sp":
					return TypedValue.ApplyDimension(ComplexUnitType.Sp, value, DisplayMetrics);
				case "pt":
					return TypedValue.ApplyDimension(ComplexUnitType.Pt, value, DisplayMetrics);
				case "mm":
					return TypedValue.ApplyDimension(ComplexUnitType.Mm, value, DisplayMetrics);
				case "in":
					return TypedValue.ApplyDimension(ComplexUnitType.In, value, DisplayMetrics);
				default:
					return value;
			}
		}

		/// <summary>A drawable, mipmap or colour resource; a picture has no pixels and is named by its resource.</summary>
		public Drawable GetDrawable(int id)
		{
			foreach (var kind in new[] { "Drawable", "Mipmap" })
			{
				if (_names.TryGetValue((kind, id), out var name))
				{
					var folder = kind.ToLowerInvariant();
					var found = Directory.Exists(DeviceRuntime.ResourcesPath) && Directory.GetDirectories(DeviceRuntime.ResourcesPath, folder + "*")
						.Any(dir => Directory.GetFiles(dir, name + ".*").Length > 0);
					if (!found)
						throw NotFound(id);
					return new ResourceDrawable("@" + folder + "/" + name);
				}
			}
			if (_names.ContainsKey(("Color", id)))
				return new ColorDrawable(GetColor(id));
			throw NotFound(id);
		}

		/// <summary>The name of a resource id, e.g. "toolbar" for Resource.Id.toolbar.</summary>
		public string GetResourceEntryName(int resid)
		{
			if (resid == global::Android.Resource.Id.Content)
				return "content";
			if (_names.TryGetValue(("Id", resid), out var name))
				return name;
			foreach (var pair in _names)
			{
				if (pair.Key.Item2 == resid)
					return pair.Value;
			}
			throw NotFound(resid);
		}

		/// <summary>The id of a named resource, or 0.</summary>
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			// defPackage is ignored here, and name must be a bare entry name with defType set;
			// Android also accepts a "package:type/entry" name, while a null defType throws here
			// in KindOf.
			return _ids.TryGetValue((KindOf(defType), name), out var id) ? id : 0;
		}

		/// <summary>The id for "@+id/x" / "@id/x" (or another "@kind/x"); ids the Resource class lacks get a fresh one.</summary>
		internal int GetIdentifierForReference(string reference)
		{
			var parsed = ParseReference(reference);
			if (_ids.TryGetValue(parsed, out var id))
				return id;
			if (parsed.Kind != "Id")
				throw new NotFoundException("Resource " + reference + " is not in the app's Resource class");
			id = _nextGeneratedId--;
			_ids[parsed] = id;
			_names[(parsed.Kind, id)] = parsed.Name;
			return id;
		}

		/// <summary>Text from a layout or menu attribute: "@string/x" resolved, else the literal.</summary>
		internal string ResolveText(string value)
		{
			if (value.StartsWith("@string/", StringComparison.Ordinal))
				return GetString(GetIdentifierForReference(value));
			return Unescape(value);
		}

		internal string ResolveValue(string value)
		{
			return Resolve(value, null);
		}

		/// <summary>Loads the XML file of a layout or menu id: <ResourcesPath>/layout/NAME.xml.</summary>
		internal XDocument LoadXml(string kind, int id)
		{
			var file = global::System.IO.Path.Combine(DeviceRuntime.ResourcesPath, kind.ToLowerInvariant(), NameOf(kind, id) + ".xml");
			if (!File.Exists(file))
				throw NotFound(id);
			return XDocument.Load(file, LoadOptions.SetLineInfo);
		}

		internal static string AndroidAttribute(XElement element, string name)
		{
			return (string)element.Attribute(AndroidNs + name);
		}

		/// <summary>
		/// The theme is empty here, so no styles or attributes can be obtained from it, unlike
		/// Android's Resources.Theme.
		/// </summary>
		public sealed class Theme : Java.Lang.Object
		{
		}

		public class NotFoundException : Java.Lang.RuntimeException
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}

		sealed class ResourceDrawable : Drawable
		{
			public ResourceDrawable(string source)
			{
				Source = source;
			}
		}
	}
}
