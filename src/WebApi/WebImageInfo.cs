/*
 * One size of an image: id, owner, URL and upload URL. Each factory fills only the id or only the
 * URL.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebImageInfo
	{
		public static WebImageInfo FromUUID(string uuid)
		{
			return new WebImageInfo {UUID = uuid};
		}

		public static WebImageInfo FromURL(string url)
		{
			return new WebImageInfo {URL = url};
		}

		[JsonProperty("id")]
		public string UUID { get; set; }

		[JsonProperty("userId")]
		public string UserUUID { get; set; }

		[JsonProperty("url")]
		public string URL { get; set; }

		[JsonProperty("uploadUrl")]
		public string UploadURL { get; set; }


		/// <summary>
		/// Returns "" instead of null when either the info or its URL is missing, for callers that
		/// need a non-null string.
		/// </summary>
		public static string GetUrlOrEmptyString(WebImageInfo imageInfo)
		{
			if (imageInfo == null || imageInfo.URL == null)
			{
				return "";
			}

			return imageInfo.URL;
		}
	}
}
