// Stand-in for Square.Picasso (Square's image loading library for Android). Pictures have no pixels here: Into an
// ImageView gives it the request's source (URL, file or resource) at once, with nothing downloaded; a file that
// does not exist shows the error image. Into a Target hands over the decoded bitmap: a file is decoded where it
// is, a URL is fetched into Picasso's cache folder first; a picture that cannot be had fails the target.
using System;
using System.IO;
using System.Net.Http;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;

namespace Square.Picasso
{
	public interface ITarget : Android.Runtime.IJavaObject
	{
		void OnBitmapLoaded(Bitmap bitmap, Picasso.LoadedFrom from);

		void OnBitmapFailed(Drawable errorDrawable);

		void OnPrepareLoad(Drawable placeHolderDrawable);
	}

	public class Picasso : Java.Lang.Object
	{
		static Picasso singleton;
		static readonly HttpClient http = new HttpClient();

		readonly Context _context;

		Picasso(Context context)
		{
			_context = context;
		}

		/// <summary>
		/// The one Picasso of the app.
		/// </summary>
		public static Picasso With(Context context)
		{
			return singleton ?? (singleton = new Picasso(context?.ApplicationContext ?? context));
		}

		public RequestCreator Load(string path)
		{
			if (path != null && path.Trim().Length == 0)
				throw new ArgumentException("Path must not be empty.");
			return new RequestCreator(this, path, 0);
		}

		public RequestCreator Load(Java.IO.File file)
		{
			return new RequestCreator(this, file == null ? null : "file://" + file.AbsolutePath, 0);
		}

		public RequestCreator Load(int resourceId)
		{
			if (resourceId == 0)
				throw new ArgumentException("Resource ID must not be zero.");
			return new RequestCreator(this, null, resourceId);
		}

		public RequestCreator Load(Android.Net.Uri uri)
		{
			return new RequestCreator(this, uri?.ToString(), 0);
		}

		/// <summary>
		/// Requests into image views complete at once here, so none is ever pending.
		/// </summary>
		public void CancelRequest(ImageView view)
		{
		}

		/// <summary>
		/// Fetches a URL into the cache folder, or gives the local file of a file URI; null when the
		/// picture cannot be had.
		/// </summary>
		internal string LocalFile(string source)
		{
			if (source.StartsWith("file://", StringComparison.Ordinal))
				return source.Substring("file://".Length);
			if (!source.StartsWith("http://", StringComparison.Ordinal) && !source.StartsWith("https://", StringComparison.Ordinal))
				return source;
			try
			{
				string cache = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "cache", "picasso-cache");
				Directory.CreateDirectory(cache);
				string file = System.IO.Path.Combine(cache, ((uint)source.GetHashCode()).ToString("x8"));
				File.WriteAllBytes(file, http.GetByteArrayAsync(source).Result);
				return file;
			}
			catch (Exception)
			{
				return null;
			}
		}

		internal Context Context
		{
			get { return _context; }
		}

		/// <summary>
		/// Where a picture came from.
		/// </summary>
		public sealed class LoadedFrom : Java.Lang.Object
		{
			public static readonly LoadedFrom Memory = new LoadedFrom();
			public static readonly LoadedFrom Disk = new LoadedFrom();
			public static readonly LoadedFrom Network = new LoadedFrom();
		}
	}

	public class RequestCreator : Java.Lang.Object
	{
		readonly Picasso _picasso;
		readonly string _source;
		readonly int _resourceId;
		int _placeholderResId;
		int _errorResId;

		internal RequestCreator(Picasso picasso, string source, int resourceId)
		{
			_picasso = picasso;
			_source = source;
			_resourceId = resourceId;
		}

		public RequestCreator Placeholder(int placeholderResId)
		{
			_placeholderResId = placeholderResId;
			return this;
		}

		public RequestCreator Error(int errorResId)
		{
			_errorResId = errorResId;
			return this;
		}

		/// <summary>
		/// Shows the picture in the view: its resource, or a drawable whose source is the URL or file.
		/// With nothing to load the view shows the placeholder.
		/// </summary>
		public void Into(ImageView target)
		{
			if (_resourceId != 0)
			{
				target.SetImageResource(_resourceId);
			}
			else if (_source == null)
			{
				SetResource(target, _placeholderResId);
			}
			else if (_source.StartsWith("file://", StringComparison.Ordinal) && !File.Exists(_source.Substring("file://".Length)))
			{
				SetResource(target, _errorResId);
			}
			else
			{
				target.SetImageDrawable(new PicassoDrawable(_source));
			}
		}

		/// <summary>
		/// Loads the bitmap off the main thread and tells the target on it.
		/// </summary>
		public void Into(ITarget target)
		{
			var context = _picasso.Context;
			target.OnPrepareLoad(_placeholderResId != 0 ? context.Resources.GetDrawable(_placeholderResId) : null);
			Android.DeviceRuntime.RunInBackground(() =>
			{
				Bitmap bitmap = null;
				if (_source != null)
				{
					string file = _picasso.LocalFile(_source);
					if (file != null)
						bitmap = BitmapFactory.DecodeFile(file, null);
				}
				new Handler(Looper.MainLooper).Post(() =>
				{
					if (bitmap != null)
						target.OnBitmapLoaded(bitmap, _source.StartsWith("http", StringComparison.Ordinal) ? Picasso.LoadedFrom.Network : Picasso.LoadedFrom.Disk);
					else
						target.OnBitmapFailed(_errorResId != 0 ? context.Resources.GetDrawable(_errorResId) : null);
				});
			});
		}

		static void SetResource(ImageView target, int resId)
		{
			if (resId != 0)
				target.SetImageResource(resId);
			else
				target.SetImageDrawable(null);
		}
	}

	/// <summary>
	/// The drawable Picasso puts in an image view: it says which picture it shows.
	/// </summary>
	class PicassoDrawable : Drawable
	{
		public PicassoDrawable(string source)
		{
			Source = source;
		}
	}
}
