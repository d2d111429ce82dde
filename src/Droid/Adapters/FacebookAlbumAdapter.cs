/*
 * Lists the signed-in user's Facebook albums through the shared paging base class. The base is
 * built with the saved state and the album deserializer. This class fills in what varies per list:
 * the Graph request's "me/albums" path and field list, the album row and loading row layouts, and
 * how an album turns into JSON and back when state is saved and restored.
 */
using Android.OS;
using Android.Views;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.Model;
using Xamarin.Facebook;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// The signed-in user's Facebook albums, loaded page by page.
	/// </summary>
	public class FacebookAlbumAdapter : FacebookPagingAdapter<EditPicturesSelectAlbumFragment, FacebookAlbum, FacebookAlbumHolder>
	{
		public FacebookAlbumAdapter(Bundle savedInstanceState, EditPicturesSelectAlbumFragment fragment)
			: base(savedInstanceState, FacebookAlbum.Deserialize, fragment)
		{
			// Called last, after the base constructor has finished, so any override it reaches
			// runs on a fully built adapter.
			OnCreate();
		}

		protected override FacebookAlbumHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent)
		{
			// Passing false for attachToRoot leaves attaching the row to the list; the parent is
			// given only so the layout's params are resolved against it.
			return new FacebookAlbumHolder(inflater.Inflate(Resource.Layout.list_item_facebook_album, parent, false), _fragment);
		}

		protected override void OnBindItemViewHolder(FacebookAlbum item, FacebookAlbumHolder holder)
		{
			holder.Bind(item);
		}

		protected override int GetLoadingLayoutResId()
		{
			return Resource.Layout.list_item_facebook_album_loading;
		}

		protected override void OnCreateRequest(GraphRequest request)
		{
			request.GraphPath = "me/albums";
			// The Graph API returns only the fields named here, so deserialized albums hold just
			// those.
			request.Parameters.PutString("fields", FacebookAlbum.GraphFields);
		}

		protected override string SerializeItem(FacebookAlbum item)
		{
			return item.Serialize();
		}

		protected override FacebookAlbum DeserializeItem(string jsonString)
		{
			return FacebookAlbum.Deserialize(jsonString);
		}
	}
}
