// Stand-in for the small Xamarin.Android (Mono.Android) namespaces the app touches: Android.Util (display
// metrics, TypedValue, IAttributeSet), Android.Net.Uri, Android.Media.ExifInterface, Android.Locations.Location
// and the framework's own Android.Resource ids.
using System;
using Android.Runtime;

namespace Android
{
	/// <summary>The framework's resource ids (android.R).</summary>
	public sealed class Resource : Java.Lang.Object
	{
		public sealed class Id
		{
			public const int Content = 0x01020002;
		}

		public sealed class Dimension
		{
			public const int NotificationLargeIconWidth = 0x01050005;
			public const int NotificationLargeIconHeight = 0x01050006;
		}
	}
}

namespace Android.Util
{
	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
		Pt = 3,
		In = 4,
		Mm = 5,
	}

	/// <summary>The device screen: 1080 x 1920 at density 3 (xxhdpi).</summary>
	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 3f;
		public float ScaledDensity { get; set; } = 3f;
		public int DensityDpi { get; set; } = 480;
		public int WidthPixels { get; set; } = 1080;
		public int HeightPixels { get; set; } = 1920;
		public float Xdpi { get; set; } = 480f;
	}

	public static class TypedValue
	{
		/// <summary>
		/// A unit outside the enum returns the value unchanged here, whereas Android's
		/// applyDimension returns 0 for an unknown unit.
		/// </summary>
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit)
			{
				case ComplexUnitType.Dip:
					return value * metrics.Density;
				case ComplexUnitType.Sp:
					return value * metrics.ScaledDensity;
				case ComplexUnitType.Pt:
					return value * metrics.Xdpi / 72f;
				case ComplexUnitType.In:
					return value * metrics.Xdpi;
				case ComplexUnitType.Mm:
					return value * metrics.Xdpi / 25.4f;
				default:
					return value;
			}
		}
	}

	/// <summary>Logcat: lines go to DeviceRuntime.Logcat.</summary>
	public static class Log
	{
		static int Write(string level, string tag, string msg)
		{
			var writer = global::Android.DeviceRuntime.Logcat;
			lock (writer)
				writer.WriteLine(DateTime.Now.ToString("MM-dd HH:mm:ss.fff") + " " + level + "/" + tag + ": " + msg);
			// A null message returns 0 here, whereas Android's Log throws a NullPointerException
			// for it.
			return msg?.Length ?? 0;
		}

		public static int Verbose(string tag, string msg)
		{
			return Write("V", tag, msg);
		}

		public static int Debug(string tag, string msg)
		{
			return Write("D", tag, msg);
		}

		public static int Info(string tag, string msg)
		{
			return Write("I", tag, msg);
		}

		public static int Warn(string tag, string msg)
		{
			return Write("W", tag, msg);
		}

		public static int Error(string tag, string msg)
		{
			return Write("E", tag, msg);
		}

		public static int Wtf(string tag, string msg)
		{
			return Write("F", tag, msg);
		}
	}

	/// <summary>The attributes of a layout XML element.</summary>
	public interface IAttributeSet : IJavaObject
	{
		int AttributeCount { get; }

		string GetAttributeName(int index);

		string GetAttributeValue(int index);

		string GetAttributeValue(string namespaceUri, string name);
	}
}

namespace Android.Net
{
	public sealed class Uri : Java.Lang.Object
	{
		readonly string _text;

		Uri(string text)
		{
			_text = text;
		}

		public static Uri Parse(string uriString)
		{
			return new Uri(uriString);
		}

		public string Scheme
		{
			get
			{
				// Any first colon counts here, even one after a slash, question mark or hash,
				// whereas Android's Uri takes a scheme only from a colon ahead of those.
				int colon = _text.IndexOf(':');
				return colon > 0 ? _text.Substring(0, colon) : null;
			}
		}

		public override string ToString()
		{
			return _text;
		}
	}
}

namespace Android.Media
{
	public enum Orientation
	{
		Undefined = 0,
		Normal = 1,
		Rotate180 = 3,
		Rotate90 = 6,
		Rotate270 = 8,
	}

	/// <summary>Reads the EXIF orientation tag of a JPEG file.</summary>
	public class ExifInterface : Java.Lang.Object
	{
		public const string TagOrientation = "Orientation";

		readonly int _orientation = -1;

		/// <summary>
		/// Only a JPEG's Exif block is read and only its orientation tag is kept, so other tags and
		/// other image formats give the default value, unlike Android's ExifInterface.
		/// </summary>
		public ExifInterface(string filename)
		{
			var b = System.IO.File.ReadAllBytes(filename);
			int i = 2;
			while (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8 && i + 4 < b.Length && b[i] == 0xFF)
			{
				int length = (b[i + 2] << 8) | b[i + 3];
				if (b[i + 1] == 0xE1 && i + 10 < b.Length && b[i + 4] == 'E' && b[i + 5] == 'x' && b[i + 6] == 'i' && b[i + 7] == 'f')
				{
					_orientation = ReadOrientation(b, i + 10, Math.Min(b.Length, i + 2 + length));
					break;
				}
				i += 2 + length;
			}
		}

		static int ReadOrientation(byte[] b, int tiff, int end)
		{
			bool little = b[tiff] == 'I';
			Func<int, int> u16 = p => little ? b[p] | (b[p + 1] << 8) : (b[p] << 8) | b[p + 1];
			Func<int, int> u32 = p => little ? b[p] | (b[p + 1] << 8) | (b[p + 2] << 16) | (b[p + 3] << 24) : (b[p] << 24) | (b[p + 1] << 16) | (b[p + 2] << 8) | b[p + 3];
			int ifd = tiff + u32(tiff + 4);
			if (ifd + 2 > end)
				return -1;
			int count = u16(ifd);
			for (int n = 0; n < count && ifd + 2 + n * 12 + 12 <= end; n++)
			{
				int entry = ifd + 2 + n * 12;
				if (u16(entry) == 0x0112)
					return u16(entry + 8);
			}
			return -1;
		}

		public int GetAttributeInt(string tag, int defaultValue)
		{
			return tag == TagOrientation && _orientation >= 0 ? _orientation : defaultValue;
		}
	}
}

namespace Android.Locations
{
	public class Location : Java.Lang.Object
	{
		public Location(string provider)
		{
			Provider = provider;
		}

		public string Provider { get; }

		public double Latitude { get; set; }

		public double Longitude { get; set; }

		/// <summary>UTC time of the fix in milliseconds since the Unix epoch.</summary>
		public long Time { get; set; }

		public float Accuracy { get; set; }
	}
}
