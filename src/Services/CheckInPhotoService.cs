using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Newtonsoft.Json;
using Zalvidor.Model;
using Zalvidor.Util;
using Zalvidor.WebApi;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace Zalvidor.Services
{
    /// <summary>
    /// Takes, stores and uploads check in photos.
    /// </summary>
    public class CheckInPhotoService
    {
        // We need smaller fullscreen pictures because of the memory usage
        private const int FullscreenMaxSize = 1536;

        // Factor 2 for retina displays (370 x 2), rounded to the lower divisible by 4
        private const int ThumbnailSize = 740;

        private const float ResizeQuality = 0.8f;

        private string _workPath;

        // Task used for TakePhoto()
        private Task<CheckInPhoto> _takePhotoTask;

        public CheckInPhotoService()
        {
            // Each service instance works in its own private folder, and everything in it is
            // deleted right away, so files left from an earlier run are gone.
            _workPath = ServiceLocator.Locate<ILocalStorageService>().GetPrivateStoragePath("CheckInPhotoService");

            ClearWorkPath();
        }

        /// <summary>
        /// Task used for the most recent TakePhoto() call.
        /// </summary>
        /// <value>The task.</value>
        public Task<CheckInPhoto> TakePhotoTask { get { return _takePhotoTask; } }

        /// <summary>
        /// Start a task to take a photo.
        /// </summary>
        public async Task<CheckInPhoto> TakePhoto()
        {
            // The call in progress is kept in TakePhotoTask so other code can await it, for
            // example after the camera screen returns.
            _takePhotoTask = _TakePhoto();
            await _takePhotoTask;
            var result = _takePhotoTask.Result;
            // Once the photo is taken or the call is aborted, TakePhotoTask is null again. If the
            // call throws, this line is never reached.
            _takePhotoTask = null;
            return result;
        }

        private async Task<CheckInPhoto> _TakePhoto()
        {
            // Init Plugin.Media
            await CrossMedia.Current.Initialize();

            // These checks run in order, so a device without a camera reports that before any
            // storage permission is asked for.
            if (!CrossMedia.Current.IsCameraAvailable) {
                throw new NoCameraAvailableException();
            }
            if (!CrossMedia.Current.IsTakePhotoSupported) {
                throw new TakePhotoNotSupportedException();
            }
            if (!await RequestPermission(Permission.Storage)) {
                throw new NoStoragePermissionException();
            }

            // One GUID names every file of the photo: the three images and the upload metadata.
            string photoID = System.Guid.NewGuid().ToString();

            // SaveToAlbum also leaves a copy in the device gallery. The copy handed back in file
            // is moved into the work path below.
            StoreCameraMediaOptions options = new StoreCameraMediaOptions() { Name = photoID, SaveToAlbum = true };
            using (MediaFile file = await CrossMedia.Current.TakePhotoAsync(options))
            {
                // A null file means the user left the camera without taking a photo. In that case
                // the caller gets null, not an exception.
                if (file == null) {
                    // User aborted
                    return null;
                }

                // Move original picture into the work path and resize for fullscreen and thumbnail size
                await Task.Run(() => {
                    IImageService imageService = ServiceLocator.Locate<IImageService>();

                    string originalPath = GetPhotoPath(photoID, CheckInPhotoSize.Original);
                    // The original is moved first because both resizes below read it from its new
                    // place in the work path.
                    File.Move(file.Path, originalPath);

                    string fullscreenPath = GetPhotoPath(photoID, CheckInPhotoSize.Fullscreen);
                    // Max mode keeps the whole picture within 1536 on both sides.
                    imageService.ResizeImage(originalPath, fullscreenPath, FullscreenMaxSize, FullscreenMaxSize, ImageResizeMode.Max, ResizeQuality);

                    string thumbnailPath = GetPhotoPath(photoID, CheckInPhotoSize.Thumbnail);
                    // Crop mode makes a 740 x 740 square thumbnail.
                    imageService.ResizeImage(originalPath, thumbnailPath, ThumbnailSize, ThumbnailSize, ImageResizeMode.Crop, ResizeQuality);

                });
            }

            return new CheckInPhoto(photoID);
        }

        /// <summary>
        /// Delete all files for a photo.
        /// </summary>
        /// <param name="photo">Image representation.</param>
        public void DeletePhoto(CheckInPhoto photo)
        {
            // While an upload is running, the files are left in place so the upload can still read
            // them.
            if (photo != null && !photo.IsUploading) {
                File.Delete(GetPhotoPath(photo.ID, CheckInPhotoSize.Original));
                File.Delete(GetPhotoPath(photo.ID, CheckInPhotoSize.Fullscreen));
                File.Delete(GetPhotoPath(photo.ID, CheckInPhotoSize.Thumbnail));
                File.Delete(GetMetadataPath(photo.ID));
            }
        }

        /// <summary>
        /// Uploads a check in photo.
        /// </summary>
        /// <returns>The new web image as returned by the endpoint.</returns>
        /// <param name="photo">The photo to upload.</param>
        /// <exception cref="ArgumentNullException">
        /// photo is null.
        /// </exception>
        /// <exception cref="PhotoTooLargeException">
        /// The photo is too large on the server side.
        /// </exception>
        public async Task<WebImage> UploadPhoto(CheckInPhoto photo)
        {
            if (photo == null) {
                throw new ArgumentNullException("photo");
            }

            // Setting this flag makes DeletePhoto do nothing until the upload has finished.
            photo.IsUploading = true;

            IWebApi webApi = ServiceLocator.Locate<IWebApi>();

            string metadataPath = GetMetadataPath(photo.ID);
            WebImage webImage = null;

            // A metadata file is present only if an earlier upload of this photo failed. It holds
            // the upload URLs for the parts not yet sent.
            if (File.Exists(metadataPath)) {
                // Load persistetd metadata
                string json = File.ReadAllText(metadataPath, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false, throwOnInvalidBytes: true));
                webImage = JsonConvert.DeserializeObject<WebImage>(json, new ISO8601JsonConverter());
            }

            // With no saved metadata, the server is asked for a new image record, which supplies
            // one upload URL per size.
            if (webImage == null) {
                // create new image metadata
                webImage = await webApi.CreateImage();
            }

            // The sizes are sent in a fixed order: original, fullscreen, thumbnail. A part whose
            // UploadURL is null counts as already sent.
            try
            {
                // upload missing images
                if (webImage.Original != null && webImage.Original.UploadURL != null)
                {
                    await webApi.UploadImage(GetPhotoPath(photo.ID, CheckInPhotoSize.Original), webImage.Original.UploadURL);
                    // Clearing the URL marks this part as done. If a later part fails, the saved
                    // JSON records this one as sent, so a retry skips it.
                    webImage.Original.UploadURL = null;
                }
                if (webImage.Fullscreen != null && webImage.Fullscreen.UploadURL != null)
                {
                    await webApi.UploadImage(GetPhotoPath(photo.ID, CheckInPhotoSize.Fullscreen), webImage.Fullscreen.UploadURL);
                    webImage.Fullscreen.UploadURL = null;
                }
                if (webImage.Thumbnail != null && webImage.Thumbnail.UploadURL != null)
                {
                    await webApi.UploadImage(GetPhotoPath(photo.ID, CheckInPhotoSize.Thumbnail), webImage.Thumbnail.UploadURL);
                    webImage.Thumbnail.UploadURL = null;
                }
            }
            catch (Exception e)
            {
                // Save partly uploaded image as JSON
                string json = JsonConvert.SerializeObject(webImage, new ISO8601JsonConverter());
                // The progress so far is saved and the exception is passed on. Calling UploadPhoto
                // again for the same photo picks up from this file; DeletePhoto removes it.
                File.WriteAllText(metadataPath, json, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false, throwOnInvalidBytes: true));
                photo.IsUploading = false;
                throw e;
            }

            // The flag must be cleared first, because DeletePhoto skips photos that are still
            // uploading. This removes the three images and the metadata file.
            photo.IsUploading = false;
            DeletePhoto(photo);

            return webImage;
        }

        /// <summary>
        /// Gets the photo path for the specified size.
        /// </summary>
        /// <returns>The photo path.</returns>
        /// <param name="photo">Photo.</param>
        /// <param name="size">Size.</param>
        public string GetPhotoPath(CheckInPhoto photo, CheckInPhotoSize size)
        {
            // This throws if photo is null.
            return GetPhotoPath(photo.ID, size);
        }

        /// <summary>
        /// Delete all photos.
        /// </summary>
        private void ClearWorkPath()
        {
            // Subfolders are deleted along with all their contents.
            DirectoryInfo di = new DirectoryInfo(_workPath);
            foreach (FileInfo file in di.GetFiles())
                file.Delete();
            foreach (DirectoryInfo subDirectory in di.GetDirectories())
                subDirectory.Delete(true);
        }

        private string GetPhotoPath(string photoID, CheckInPhotoSize size)
        {
            // Example: "<id>_thumbnail.jpg" in the work path.
            string name = photoID + "_";

            switch (size)
            {
                case CheckInPhotoSize.Thumbnail:
                    name += "thumbnail";
                    break;
                case CheckInPhotoSize.Fullscreen:
                    name += "fullscreen";
                    break;
                case CheckInPhotoSize.Original:
                    name += "original";
                    break;
                default:
                    // Any value outside the three known sizes is rejected here, not turned into a
                    // file name.
                    throw new ArgumentException("Unknown size", "size");
            }

            name += ".jpg";

            return Path.Combine(_workPath, name);
        }

        private string GetMetadataPath(string photoID)
        {
            // The metadata is stored next to the images as "<id>.json", so ClearWorkPath and
            // DeletePhoto remove it along with them.
            return Path.Combine(_workPath, photoID + ".json");
        }

        private async Task<bool> RequestPermission(Permission permission)
        {
            if (await CrossPermissions.Current.CheckPermissionStatusAsync(permission) != PermissionStatus.Granted) {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(permission);
                // If the result has no entry for the requested permission, it is treated as
                // granted. Only an explicit non-granted answer returns false.
                if (results.ContainsKey(permission) && results[permission] != PermissionStatus.Granted) {
                    return false;
                }
            }

            return true;
        }
    }
}
