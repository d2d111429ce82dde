using System.Linq;
using Newtonsoft.Json;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Model
{
	/// <summary>
	/// A photo as the Facebook Graph API gives it: its id and the same picture in several sizes.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class FacebookPhoto
	{
		/// <summary>
		/// One size of the photo.
		/// </summary>
		[JsonObject(MemberSerialization.OptIn)]
		public class Image
		{
			[JsonProperty("source")]
			public string Url { get; set; }

			[JsonProperty("width")]
			public int Width { get; set; }

			[JsonProperty("height")]
			public int Height { get; set; }
		}

		[JsonProperty("id")]
		public string ID { get; set; }

		[JsonProperty("images")]
		public Image[] Images { get; set; }

		/// <summary>
		/// The smallest size that covers width by height, else the largest there is. A photo
		/// without sizes gives an empty image, whose url is null.
		/// </summary>
		public Image GetImageForSize(int width, int height)
		{
			var images = (Images ?? new Image[0]).OrderBy(image => image.Width * image.Height).ToList();
			return images.FirstOrDefault(image => image.Width >= width && image.Height >= height) ?? images.LastOrDefault() ?? new Image();
		}

		/// <summary>
		/// The photo as a profile picture. Its id is the Facebook photo id, which is what the
		/// server is sent; the thumbnail is the size asked for.
		/// </summary>
		public WebImage ToWebImage(int width, int height)
		{
			var original = GetImageForSize(int.MaxValue, int.MaxValue).Url;
			return WebImage.FromURLs(ID, GetImageForSize(width, height).Url, original, original);
		}

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static FacebookPhoto Deserialize(string json)
		{
			return JsonConvert.DeserializeObject<FacebookPhoto>(json);
		}
	}
}
