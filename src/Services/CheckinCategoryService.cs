using System.Collections.Generic;

namespace Zalvidor.Services
{
	/// <summary>
	/// Names the activity behind a kind of place, for texts such as "Anna houdt ook van koffie".
	/// </summary>
	public class CheckinCategoryService
	{
		/// <summary>
		/// Keyed by the place type the server sends, for example "cafe" or "gym".
		/// </summary>
		static readonly Dictionary<string, string> Activities = new Dictionary<string, string>
		{
			{ "cafe", "koffie" },
			{ "bar", "een drankje" },
			{ "night_club", "uitgaan" },
			{ "restaurant", "uit eten gaan" },
			{ "bakery", "lekker brood" },
			{ "gym", "sporten" },
			{ "stadium", "sport kijken" },
			{ "park", "wandelen" },
			{ "museum", "musea" },
			{ "art_gallery", "kunst" },
			{ "library", "lezen" },
			{ "book_store", "boeken" },
			{ "movie_theater", "films" },
			{ "shopping_mall", "winkelen" },
			{ "clothing_store", "winkelen" },
			{ "church", "kerken" },
			{ "university", "studeren" },
		};

		/// <summary>
		/// Null for a place type that has no name here.
		/// </summary>
		public string GetActivity(string parentPlaceType)
		{
			string activity;
			return parentPlaceType != null && Activities.TryGetValue(parentPlaceType, out activity) ? activity : null;
		}
	}
}
