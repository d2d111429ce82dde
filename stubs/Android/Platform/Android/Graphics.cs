// Stand-in for Android.Graphics and Android.Graphics.Drawables of Xamarin.Android (Mono.Android). There are no
// pixels: a Bitmap knows its size and the encoded file it came from, drawing calls do nothing, and a Drawable
// says what it shows in Source.
using System;
using System.IO;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
	/// <summary>A 32-bit ARGB colour.</summary>
	public struct Color : IEquatable<Color>
	{
		readonly int _argb;

		public Color(int argb)
		{
			_argb = argb;
		}

		public static Color Transparent { get { return new Color(0); } }

		public static Color Black { get { return new Color(unchecked((int)0xFF000000)); } }

		public static Color White { get { return new Color(unchecked((int)0xFFFFFFFF)); } }

		public int ToArgb()
		{
			return _argb;
		}

		public static implicit operator int(Color c)
		{
			return c._argb;
		}

		public static bool operator ==(Color a, Color b)
		{
			return a._argb == b._argb;
		}

		public static bool operator !=(Color a, Color b)
		{
			return a._argb != b._argb;
		}

		public bool Equals(Color other)
		{
			return _argb == other._argb;
		}

		public override bool Equals(object obj)
		{
			return obj is Color other && Equals(other);
		}

		public override int GetHashCode()
		{
			return _argb;
		}

		public override string ToString()
		{
			return "#" + _argb.ToString("X8");
		}
	}

	/// <summary>Picture size and the encoded bytes it was decoded from.</summary>
	public sealed class Bitmap : Java.Lang.Object
	{
		readonly byte[] _encoded;
		readonly Config _config;

		internal Bitmap(int width, int height, Config config, byte[] encoded, string source)
		{
			Width = width;
			Height = height;
			_config = config;
			_encoded = encoded;
			Source = source;
		}

		public int Width { get; }

		public int Height { get; }

		/// <summary>The file or URL the picture came from, if any.</summary>
		public string Source { get; }

		public bool IsRecycled { get; private set; }

		public Config GetConfig()
		{
			return _config;
		}

		public void Recycle()
		{
			IsRecycled = true;
		}

		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			return new Bitmap(width, height, config, null, null);
		}

		/// <summary>The part (x, y, width, height) of the source, transformed by the matrix; the whole source untransformed is the source itself.</summary>
		public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			// The source comes back as itself even when it is mutable, as one from
			// CreateBitmap(width, height, config) is on Android, where a mutable source gets a new
			// copy.
			if (x == 0 && y == 0 && width == source.Width && height == source.Height && (m == null || (m.ScaleX == 1f && m.ScaleY == 1f && m.Rotation == 0f)))
				return source;
			var w = width * (m?.ScaleX ?? 1f);
			var h = height * (m?.ScaleY ?? 1f);
			// Rotation counts only in whole quarter turns, unlike Android, which sizes the result
			// to the rotated bounds. At 90 degrees, 100x50 scaled by 2 and 1 gives 50x200 in both.
			// At 45 degrees it stays 200x50 here.
			var quarterTurns = m == null ? 0 : (int)System.Math.Round(m.Rotation / 90f);
			if (quarterTurns % 2 != 0)
			{
				var t = w;
				w = h;
				h = t;
			}
			return new Bitmap((int)System.Math.Round(System.Math.Abs(w)), (int)System.Math.Round(System.Math.Abs(h)), source._config, source._encoded, source.Source);
		}

		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			if (dstWidth == src.Width && dstHeight == src.Height)
				return src;
			// A scaled copy keeps the source's encoded bytes, so Compress on it writes the
			// original file at its original size, where Android encodes the scaled pixels.
			return new Bitmap(dstWidth, dstHeight, src._config, src._encoded, src.Source);
		}

		/// <summary>Writes the picture: the encoded bytes it was decoded from (nothing is re-encoded here).</summary>
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			if (IsRecycled)
				throw new Java.Lang.IllegalStateException("Can't compress a recycled bitmap");
			// Format and quality are ignored. A bitmap with no encoded bytes writes nothing and
			// gives false, where Android encodes its pixels.
			if (_encoded == null)
				return false;
			stream.Write(_encoded, 0, _encoded.Length);
			return true;
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			public static readonly CompressFormat Jpeg = new CompressFormat();
			public static readonly CompressFormat Png = new CompressFormat();
		}

		public sealed class Config : Java.Lang.Object
		{
			public static readonly Config Argb8888 = new Config();
		}
	}

	/// <summary>Decodes picture files: sizes are read from the JPEG or PNG header.</summary>
	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; }
			public int InDensity { get; set; }
			public int InTargetDensity { get; set; }
			public bool InScaled { get; set; } = true;
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
		}

		public static Bitmap DecodeFile(string pathName, Options opts)
		{
			byte[] bytes;
			int width, height;
			try
			{
				bytes = File.ReadAllBytes(pathName);
			}
			catch (Exception)
			{
				bytes = null;
			}
			if (bytes == null || !ReadSize(bytes, out width, out height))
			{
				if (opts != null)
				{
					opts.OutWidth = -1;
					opts.OutHeight = -1;
				}
				return null;
			}
			// The sample size divides exactly here, while Android rounds it down to a power of
			// two: with 3, a 300-pixel width becomes 100 here but 150 on Android.
			int sample = opts != null && opts.InSampleSize > 1 ? opts.InSampleSize : 1;
			width /= sample;
			height /= sample;
			if (opts != null)
			{
				opts.OutWidth = width;
				opts.OutHeight = height;
				if (opts.InJustDecodeBounds)
					return null;
			}
			return new Bitmap(width, height, Bitmap.Config.Argb8888, bytes, pathName);
		}

		/// <summary>
		/// Only PNG and JPEG headers are read, so other formats that Android decodes, such as GIF,
		/// WebP or BMP, give null here.
		/// </summary>
		static bool ReadSize(byte[] b, out int width, out int height)
		{
			width = height = 0;
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
				return true;
			}
			if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8)
				return false;
			int i = 2;
			while (i + 9 < b.Length)
			{
				if (b[i] != 0xFF)
					return false;
				int marker = b[i + 1];
				int length = (b[i + 2] << 8) | b[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = (b[i + 5] << 8) | b[i + 6];
					width = (b[i + 7] << 8) | b[i + 8];
					return true;
				}
				i += 2 + length;
			}
			return false;
		}
	}

	/// <summary>Keeps the scale and rotation it was given.</summary>
	public class Matrix : Java.Lang.Object
	{
		internal float ScaleX = 1f;
		internal float ScaleY = 1f;
		internal float Rotation;

		public bool PostScale(float sx, float sy)
		{
			ScaleX *= sx;
			ScaleY *= sy;
			return true;
		}

		public bool PostRotate(float degrees, float px, float py)
		{
			Rotation += degrees;
			return true;
		}
	}

	/// <summary>Drawing does nothing on the device.</summary>
	public class Canvas : Java.Lang.Object
	{
		public Canvas()
		{
		}

		public Canvas(Bitmap bitmap)
		{
			Width = bitmap.Width;
			Height = bitmap.Height;
		}

		public int Width { get; }

		public int Height { get; }

		public int SaveLayer(RectF bounds, Paint paint, SaveFlags saveFlags)
		{
			return 1;
		}

		public void RestoreToCount(int saveCount)
		{
		}

		public void DrawPath(Path path, Paint paint)
		{
		}

		public void DrawRect(Rect r, Paint paint)
		{
		}

		public void DrawColor(Color color)
		{
		}

		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
		{
		}
	}

	[Flags]
	public enum SaveFlags
	{
		All = 31,
	}

	[Flags]
	public enum PaintFlags
	{
		AntiAlias = 1,
		UnderlineText = 8,
	}

	public class Paint : Java.Lang.Object
	{
		public Paint()
		{
		}

		public Paint(PaintFlags flags)
		{
			Flags = flags;
		}

		public PaintFlags Flags { get; set; }

		public float TextSize { get; set; }

		public Color Color { get; set; }

		public Typeface Typeface { get; private set; }

		public Xfermode Xfermode { get; private set; }

		public Xfermode SetXfermode(Xfermode xfermode)
		{
			Xfermode = xfermode;
			return xfermode;
		}

		public Typeface SetTypeface(Typeface typeface)
		{
			Typeface = typeface;
			return typeface;
		}
	}

	public class Xfermode : Java.Lang.Object
	{
	}

	public class PorterDuff : Java.Lang.Object
	{
		public sealed class Mode : Java.Lang.Object
		{
			public static readonly Mode DstIn = new Mode();
			public static readonly Mode SrcAtop = new Mode();
			public static readonly Mode SrcIn = new Mode();
		}
	}

	public class PorterDuffXfermode : Xfermode
	{
		public PorterDuffXfermode(PorterDuff.Mode mode)
		{
		}
	}

	public class ColorFilter : Java.Lang.Object
	{
	}

	public class Path : Java.Lang.Object
	{
		public void Reset()
		{
		}

		public void AddRoundRect(RectF rect, float rx, float ry, Direction dir)
		{
		}

		public void AddOval(RectF oval, Direction dir)
		{
		}

		public sealed class Direction : Java.Lang.Object
		{
			public static readonly Direction Ccw = new Direction();
			public static readonly Direction Cw = new Direction();
		}
	}

	public class Rect : Java.Lang.Object
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public void Set(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
	}

	public class RectF : Java.Lang.Object
	{
		public RectF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
	}

	public class Outline : Java.Lang.Object
	{
		public void SetRoundRect(int left, int top, int right, int bottom, float radius)
		{
		}

		public void SetOval(int left, int top, int right, int bottom)
		{
		}
	}

	public enum TypefaceStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldItalic = 3,
	}

	public class Typeface : Java.Lang.Object
	{
		internal Typeface(string name, TypefaceStyle style)
		{
			Name = name;
			Style = style;
		}

		/// <summary>The font asset or family name.</summary>
		public string Name { get; }

		public TypefaceStyle Style { get; }

		public static Typeface DefaultFromStyle(TypefaceStyle style)
		{
			return new Typeface("sans-serif", style);
		}

		/// <summary>A font file of the app's assets; there is no drawing, so only its path is kept.</summary>
		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			return new Typeface(path, TypefaceStyle.Normal);
		}
	}
}

namespace Android.Graphics.Drawables
{
	/// <summary>Something drawable; Source says what (a resource name, colour or picture source).</summary>
	public class Drawable : Java.Lang.Object
	{
		public Drawable()
		{
		}

		internal Drawable(string source)
		{
			Source = source;
		}

		public string Source { get; protected set; }

		public Rect Bounds { get; set; } = new Rect();

		public virtual int IntrinsicWidth { get { return -1; } }

		public virtual int IntrinsicHeight { get { return -1; } }

		public void SetBounds(int left, int top, int right, int bottom)
		{
			Bounds = new Rect();
			Bounds.Set(left, top, right, bottom);
		}

		public void SetColorFilter(ColorFilter colorFilter)
		{
		}

		public void SetColorFilter(Color color, PorterDuff.Mode mode)
		{
		}

		public virtual void Draw(Canvas canvas)
		{
		}

		public override string ToString()
		{
			return Source;
		}
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color) : base(color.ToString())
		{
			Color = color;
		}

		public Color Color { get; }
	}

	public class BitmapDrawable : Drawable
	{
		public BitmapDrawable(Bitmap bitmap) : base(bitmap.Source)
		{
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; }

		public override int IntrinsicWidth { get { return Bitmap.Width; } }

		public override int IntrinsicHeight { get { return Bitmap.Height; } }
	}
}
