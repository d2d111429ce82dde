// Stand-in for Plugin.Media (Xam.Plugin.Media) and Plugin.Media.Abstractions: the phone's camera.
// The picture taken is a copy of the file the device program gives in MediaImplementation.DevicePicture;
// with none given, the user leaves the camera without a photo (TakePhotoAsync gives null).
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
	public class StoreCameraMediaOptions
	{
		/// <summary>
		/// File name of the photo.
		/// </summary>
		public string Name { get; set; }

		public bool SaveToAlbum { get; set; }
	}

	/// <summary>
	/// A photo file the camera made.
	/// </summary>
	public class MediaFile : IDisposable
	{
		public MediaFile(string path)
		{
			Path = path;
		}

		public string Path { get; private set; }

		public void Dispose()
		{
		}
	}

	public interface IMedia
	{
		Task<bool> Initialize();

		bool IsCameraAvailable { get; }

		bool IsTakePhotoSupported { get; }

		Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
	}
}

namespace Plugin.Media
{
	public static class CrossMedia
	{
		static readonly IMedia current = new MediaImplementation();

		public static IMedia Current => current;
	}

	public class MediaImplementation : IMedia
	{
		/// <summary>
		/// Set by the device program: the picture file the camera takes, or null when the user takes none.
		/// </summary>
		public static string DevicePicture { get; set; }

		public Task<bool> Initialize() => Task.FromResult(true);

		public bool IsCameraAvailable => true;

		public bool IsTakePhotoSupported => true;

		/// <summary>
		/// Copies the device's picture into the phone's Pictures folder under the options' name.
		/// </summary>
		public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
		{
			string picture = DevicePicture;
			if (picture == null || !File.Exists(picture))
				return Task.FromResult<MediaFile>(null);

			string folder = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "Pictures");
			Directory.CreateDirectory(folder);
			string name = options?.Name ?? "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
			if (!Path.HasExtension(name))
				name += ".jpg";
			string path = Path.Combine(folder, name);
			File.Copy(picture, path, true);
			return Task.FromResult(new MediaFile(path));
		}
	}
}
