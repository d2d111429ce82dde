/*
 * An image with up to three sizes, each held as a WebImageInfo. FromUUIDs builds one that refers
 * to images by id, and FromURLs builds one that points at URLs. The Url properties read back each
 * size's URL and give null when that size is absent.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebImage
	{
		/// <summary>
		/// Each null argument leaves that size null. Unlike FromURLs, this sets no ID on the image.
		/// </summary>
		public static WebImage FromUUIDs(string thumbnailUUID, string fullscreenUUID, string originalUUID)
		{
			var result = new WebImage();

			if (thumbnailUUID != null)
				result.Thumbnail = WebImageInfo.FromUUID(thumbnailUUID);

			if (fullscreenUUID != null)
				result.Fullscreen = WebImageInfo.FromUUID(fullscreenUUID);

			if (originalUUID != null)
				result.Original = WebImageInfo.FromUUID(originalUUID);

			return result;
		}

		public static WebImage FromURLs(string id, string thumbnailUrl, string fullscreenUrl, string originalUrl)
		{
			var result = new WebImage();

			result.ID = id;

			if (thumbnailUrl != null)
				result.Thumbnail = WebImageInfo.FromURL(thumbnailUrl);

			if (fullscreenUrl != null)
				result.Fullscreen = WebImageInfo.FromURL(fullscreenUrl);

			if (originalUrl != null)
				result.Original = WebImageInfo.FromURL(originalUrl);

			return result;
		}

		[JsonProperty("id")]
		public string ID { get; set; }

		[JsonProperty("thumbnail")]
		public WebImageInfo Thumbnail { get; set; }

		[JsonProperty("fullscreen")]
		public WebImageInfo Fullscreen { get; set; }

		[JsonProperty("original")]
		public WebImageInfo Original { get; set; }

		public string ThumbnailUrl { get { return Thumbnail == null ? null : Thumbnail.URL; } }

		public string FullscreenUrl { get { return Fullscreen == null ? null : Fullscreen.URL;} }

		public string OriginalUrl { get { return Original == null ? null : Original.URL;} }
	}
}
