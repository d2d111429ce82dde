// Stand-in for Google.Places (the Places SDK for Android). Its place data is places.json beside this file:
// autocomplete predicts the places whose name or address contains the query (case and accents aside), and a
// fetch gives the place with the asked fields. Answers come as Play services tasks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;
using Android.Gms.Maps.Model;

namespace Google.Places
{
	public static class PlacesApi
	{
		static string apiKey;

		/// <summary>
		/// The key is only stored and no request ever uses it, so a wrong key never makes a request
		/// fail as it would with the SDK.
		/// </summary>
		public static void Initialize(Context context, string apiKey)
		{
			PlacesApi.apiKey = apiKey;
		}

		/// <summary>
		/// Initialize must come first.
		/// </summary>
		public static IPlacesClient CreateClient(Context context)
		{
			if (apiKey == null)
				throw new InvalidOperationException("Places must be initialized first.");
			return new PlacesClient();
		}
	}

	public interface IPlacesClient : Android.Runtime.IJavaObject
	{
		Android.Gms.Tasks.Task FindAutocompletePredictions(FindAutocompletePredictionsRequest request);

		Android.Gms.Tasks.Task FetchPlace(FetchPlaceRequest request);
	}

	class PlacesClient : Java.Lang.Object, IPlacesClient
	{
		class PlaceData
		{
			public string PlaceId { get; set; }
			public string Name { get; set; }
			public string Address { get; set; }
			public double Lat { get; set; }
			public double Lng { get; set; }
		}

		public Android.Gms.Tasks.Task FindAutocompletePredictions(FindAutocompletePredictionsRequest request)
		{
			// The task is completed before it is returned, unlike the SDK, whose tasks complete
			// after a network request.
			var task = new Android.Gms.Tasks.Task();
			string query = Fold(request.Query ?? "");
			var predictions = Places()
				.Where(p => query.Length > 0 && (Fold(p.Name).Contains(query) || Fold(p.Address).Contains(query)))
				.Select(p => new AutocompletePrediction(p.PlaceId))
				.ToList();
			task.SetResult(new FindAutocompletePredictionsResponse(predictions));
			return task;
		}

		public Android.Gms.Tasks.Task FetchPlace(FetchPlaceRequest request)
		{
			var task = new Android.Gms.Tasks.Task();
			var place = Places().FirstOrDefault(p => p.PlaceId == request.PlaceId);
			if (place == null)
				task.SetException(new Java.Lang.Exception("NOT_FOUND: no place with id " + request.PlaceId));
			else
				task.SetResult(new FetchPlaceResponse(new Place(request.PlaceFields.Contains(Place.Field.LatLng) ? new LatLng(place.Lat, place.Lng) : null)));
			return task;
		}

		static List<PlaceData> Places()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (var folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
				{
					var file = Path.Combine(folder.FullName, "stubs", "Android", "PlayServices", "places.json");
					if (File.Exists(file))
						return JsonSerializer.Deserialize<List<PlaceData>>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
				}
			}
			return new List<PlaceData>();
		}

		/// <summary>
		/// Lower case without accents, so "cafe" finds "Café".
		/// </summary>
		static string Fold(string text)
		{
			var decomposed = text.ToLowerInvariant().Normalize(System.Text.NormalizationForm.FormD);
			return new string(decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
		}
	}

	public sealed class FindAutocompletePredictionsRequest : Java.Lang.Object
	{
		FindAutocompletePredictionsRequest(string query)
		{
			Query = query;
		}

		public string Query { get; private set; }

		public static Builder InvokeBuilder()
		{
			return new Builder();
		}

		public sealed class Builder : Java.Lang.Object
		{
			string _query;

			public Builder SetQuery(string query)
			{
				_query = query;
				return this;
			}

			public FindAutocompletePredictionsRequest Build()
			{
				return new FindAutocompletePredictionsRequest(_query);
			}
		}
	}

	public sealed class FindAutocompletePredictionsResponse : Java.Lang.Object
	{
		internal FindAutocompletePredictionsResponse(IList<AutocompletePrediction> predictions)
		{
			AutocompletePredictions = predictions;
		}

		public IList<AutocompletePrediction> AutocompletePredictions { get; private set; }
	}

	public sealed class AutocompletePrediction : Java.Lang.Object
	{
		internal AutocompletePrediction(string placeId)
		{
			PlaceId = placeId;
		}

		public string PlaceId { get; private set; }
	}

	public sealed class FetchPlaceRequest : Java.Lang.Object
	{
		FetchPlaceRequest(string placeId, IList<Place.Field> placeFields)
		{
			PlaceId = placeId;
			PlaceFields = placeFields;
		}

		public string PlaceId { get; private set; }

		public IList<Place.Field> PlaceFields { get; private set; }

		public static FetchPlaceRequest NewInstance(string placeId, IList<Place.Field> placeFields)
		{
			return new FetchPlaceRequest(placeId, placeFields);
		}
	}

	public sealed class FetchPlaceResponse : Java.Lang.Object
	{
		internal FetchPlaceResponse(Place place)
		{
			Place = place;
		}

		public Place Place { get; private set; }
	}

	/// <summary>
	/// A place with the fields that were asked for; the others are null.
	/// </summary>
	public class Place : Java.Lang.Object
	{
		internal Place(LatLng latLng)
		{
			LatLng = latLng;
		}

		public LatLng LatLng { get; private set; }

		public sealed class Field : Java.Lang.Object
		{
			public static readonly Field LatLng = new Field();

			Field()
			{
			}
		}
	}
}
