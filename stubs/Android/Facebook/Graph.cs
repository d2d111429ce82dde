// Stand-in for the Graph API requests of Xamarin.Facebook (the Facebook SDK for Android). A request is answered
// from the token's account in the accounts file: GET me/permissions (the account's permissions as Facebook holds
// them now, so one revoked after login shows as declined), me/albums (fields id, name, count, cover_photo) and
// {album-id}/photos (fields id, picture, images), with the "fields", "limit" (25 by default) and "after"
// parameters and cursor paging, as the Graph API answers them. Albums and photos need the user_photos permission,
// granted now. A token that is not an account's fails with error 190 (login recoverable), any other path with
// error 100.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Android.OS;

namespace Xamarin.Facebook
{
	public sealed class HttpMethod : Java.Lang.Object
	{
		public static readonly HttpMethod Get = new HttpMethod();
		public static readonly HttpMethod Post = new HttpMethod();
		public static readonly HttpMethod Delete = new HttpMethod();

		HttpMethod()
		{
		}
	}

	public class FacebookRequestError : Java.Lang.Object
	{
		readonly Category _category;

		internal FacebookRequestError(int errorCode, string errorMessage, Category category)
		{
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
			_category = category;
			Exception = new FacebookException(errorMessage);
		}

		public int ErrorCode { get; private set; }

		public string ErrorMessage { get; private set; }

		public FacebookException Exception { get; private set; }

		public Category GetCategory()
		{
			return _category;
		}

		/// <summary>
		/// How the app can recover from an error.
		/// </summary>
		public sealed class Category : Java.Lang.Object
		{
			public static readonly Category LoginRecoverable = new Category();
			public static readonly Category Other = new Category();
			public static readonly Category Transient = new Category();

			Category()
			{
			}
		}
	}

	public class GraphResponse : Java.Lang.Object
	{
		internal GraphResponse(Org.Json.JSONObject jsonObject, FacebookRequestError error)
		{
			JSONObject = jsonObject;
			Error = error;
		}

		/// <summary>
		/// The answer; null when the request failed.
		/// </summary>
		public Org.Json.JSONObject JSONObject { get; private set; }

		public FacebookRequestError Error { get; private set; }
	}

	public class GraphRequestAsyncTask : Java.Lang.Object
	{
		internal bool Done;
		internal bool Cancelled;

		/// <summary>
		/// A cancelled request does not call back; false when it has already called back.
		/// </summary>
		public bool Cancel(bool mayInterruptIfRunning)
		{
			lock (this)
			{
				if (Done)
					return false;
				Cancelled = true;
				return true;
			}
		}
	}

	public class GraphRequest : Java.Lang.Object
	{
		const int DefaultLimit = 25;

		public GraphRequest(AccessToken accessToken, string graphPath, Bundle parameters, HttpMethod httpMethod, ICallback callback)
		{
			AccessToken = accessToken;
			GraphPath = graphPath;
			Parameters = parameters ?? new Bundle();
			HttpMethod = httpMethod ?? HttpMethod.Get;
			Callback = callback;
		}

		public AccessToken AccessToken { get; set; }

		public string GraphPath { get; set; }

		public Bundle Parameters { get; set; }

		public HttpMethod HttpMethod { get; set; }

		public ICallback Callback { get; set; }

		public interface ICallback : Android.Runtime.IJavaObject
		{
			void OnCompleted(GraphResponse response);
		}

		/// <summary>
		/// Runs the request off the main thread; the callback hears the response on the main thread.
		/// </summary>
		public GraphRequestAsyncTask ExecuteAsync()
		{
			var task = new GraphRequestAsyncTask();
			Android.DeviceRuntime.RunInBackground(() =>
			{
				var response = Answer();
				new Handler(Looper.MainLooper).Post(() =>
				{
					lock (task)
					{
						if (task.Cancelled)
							return;
						task.Done = true;
					}
					Callback?.OnCompleted(response);
				});
			});
			return task;
		}

		GraphResponse Answer()
		{
			var account = AccessToken == null ? null : FacebookSdk.FindAccount(a => a.Token == AccessToken.Token);
			if (account == null)
				return Fail(190, "Invalid OAuth access token.", FacebookRequestError.Category.LoginRecoverable);

			var path = (GraphPath ?? "").Trim('/').Split('/');
			if (HttpMethod != HttpMethod.Get || path.Length != 2)
				return Fail(100, "Unsupported request.", FacebookRequestError.Category.Other);
			bool me = path[0] == "me" || path[0] == account.Id;
			bool photosGranted = account.Permissions.TryGetValue("user_photos", out var status) && status == "granted";

			if (me && path[1] == "permissions")
			{
				var data = new JsonArray();
				foreach (var permission in account.Permissions)
					data.Add(new JsonObject { ["permission"] = permission.Key, ["status"] = permission.Value });
				return Succeed(new JsonObject { ["data"] = data });
			}

			if (me && path[1] == "albums")
			{
				var albums = photosGranted ? account.Albums : new List<FacebookAlbum>();
				return Page(albums.Select(a => (a.Id, AlbumFields(a))).ToList(), "id,name");
			}

			var album = account.Albums.FirstOrDefault(a => a.Id == path[0]);
			if (album != null && path[1] == "photos")
			{
				var photos = photosGranted ? album.Photos : new List<FacebookPhoto>();
				return Page(photos.Select(p => (p.Id, PhotoFields(p))).ToList(), "id");
			}

			return Fail(100, "Unsupported get request. Object with ID '" + path[0] + "' does not exist, cannot be loaded due to missing permissions, or does not support this operation.", FacebookRequestError.Category.Other);
		}

		static Dictionary<string, Func<string, JsonNode>> AlbumFields(FacebookAlbum album)
		{
			return new Dictionary<string, Func<string, JsonNode>>
			{
				["id"] = sub => album.Id,
				["name"] = sub => album.Name,
				["count"] = sub => album.Photos.Count,
				["cover_photo"] = sub => album.Photos.Count == 0 ? null : Select(PhotoFields(album.Photos[0]), sub ?? "id"),
			};
		}

		static Dictionary<string, Func<string, JsonNode>> PhotoFields(FacebookPhoto photo)
		{
			return new Dictionary<string, Func<string, JsonNode>>
			{
				["id"] = sub => photo.Id,
				["picture"] = sub => photo.Thumbnail,
				["images"] = sub => new JsonArray(new JsonObject { ["source"] = photo.Source }),
			};
		}

		/// <summary>
		/// The node with the fields the spec asks for, e.g. "id,name,cover_photo{id,picture}".
		/// </summary>
		static JsonObject Select(Dictionary<string, Func<string, JsonNode>> fields, string spec)
		{
			var node = new JsonObject();
			int depth = 0, start = 0;
			for (int i = 0; i <= spec.Length; i++)
			{
				if (i < spec.Length && spec[i] == '{')
					depth++;
				else if (i < spec.Length && spec[i] == '}')
					depth--;
				else if (i == spec.Length || (spec[i] == ',' && depth == 0))
				{
					var field = spec.Substring(start, i - start).Trim();
					start = i + 1;
					if (field.Length == 0)
						continue;
					int brace = field.IndexOf('{');
					string name = brace < 0 ? field : field.Substring(0, brace);
					string sub = brace < 0 ? null : field.Substring(brace + 1, field.Length - brace - 2);
					if (!fields.TryGetValue(name, out var value))
						throw new ArgumentException("(#100) Tried accessing nonexisting field (" + name + ")");
					var fieldValue = value(sub);
					if (fieldValue != null)
						node[name] = fieldValue;
				}
			}
			return node;
		}

		/// <summary>
		/// One page of the items, with the asked fields (or the default ones) and the cursors; "next"
		/// only when more items follow.
		/// </summary>
		GraphResponse Page(List<(string Id, Dictionary<string, Func<string, JsonNode>> Fields)> items, string defaultFields)
		{
			int limit = int.TryParse(Parameters.GetString("limit"), out var asked) && asked > 0 ? asked : DefaultLimit;
			int start = 0;
			var after = Parameters.GetString("after");
			if (after != null)
			{
				var afterId = Encoding.UTF8.GetString(Convert.FromBase64String(after));
				start = items.FindIndex(i => i.Id == afterId) + 1;
			}

			var page = items.Skip(start).Take(limit).ToList();
			var data = new JsonArray();
			try
			{
				foreach (var item in page)
					data.Add(Select(item.Fields, Parameters.GetString("fields") ?? defaultFields));
			}
			catch (ArgumentException e)
			{
				return Fail(100, e.Message, FacebookRequestError.Category.Other);
			}

			var result = new JsonObject { ["data"] = data };
			if (page.Count > 0)
			{
				var paging = new JsonObject
				{
					["cursors"] = new JsonObject
					{
						["before"] = Cursor(page[0].Id),
						["after"] = Cursor(page[page.Count - 1].Id),
					},
				};
				if (start + page.Count < items.Count)
					paging["next"] = "https://graph.facebook.com/" + GraphPath.Trim('/') + "?limit=" + limit + "&after=" + Cursor(page[page.Count - 1].Id);
				result["paging"] = paging;
			}
			return Succeed(result);
		}

		static string Cursor(string id)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(id));
		}

		static GraphResponse Succeed(JsonObject json)
		{
			return new GraphResponse(new Org.Json.JSONObject(json.ToJsonString()), null);
		}

		static GraphResponse Fail(int code, string message, FacebookRequestError.Category category)
		{
			return new GraphResponse(null, new FacebookRequestError(code, message, category));
		}
	}
}
