/*
 * Lists the photos of one given album through the same paging base as the album list. The album is
 * stored before OnCreate runs because OnCreateRequest reads it to build the Graph path. Photos use
 * grid cell layouts and carry only their id and images, which is what the request asks for.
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
	/// The photos of one Facebook album, loaded page by page.
	/// </summary>
	public class FacebookPhotoAdapter : FacebookPagingAdapter<EditPicturesSelectPhotoFragment, FacebookPhoto, FacebookPhotoHolder>
	{
		/// <summary>
		/// Set once in the constructor and read by every request this adapter builds.
		/// </summary>
		readonly FacebookAlbum _album;

		public FacebookPhotoAdapter(FacebookAlbum album, Bundle savedInstanceState, EditPicturesSelectPhotoFragment fragment)
			: base(savedInstanceState, FacebookPhoto.Deserialize, fragment)
		{
			// Set before the first request is made, as the request names the album.
			_album = album;
			OnCreate();
		}

		protected override FacebookPhotoHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent)
		{
			// The cell is inflated with attachToRoot false so the grid attaches it itself.
			return new FacebookPhotoHolder(inflater.Inflate(Resource.Layout.grid_item_facebook_photo, parent, false), _fragment);
		}

		protected override void OnBindItemViewHolder(FacebookPhoto item, FacebookPhotoHolder holder)
		{
			holder.Bind(item);
		}

		protected override int GetLoadingLayoutResId()
		{
			return Resource.Layout.grid_item_facebook_photo_loading;
		}

		protected override void OnCreateRequest(GraphRequest request)
		{
			// For an album whose ID is "123", the path is "123/photos".
			request.GraphPath = _album.ID + "/photos";
			// Only id and images are requested, so FacebookPhoto is filled from those two fields
			// alone.
			request.Parameters.PutString("fields", "id,images");
		}

		protected override string SerializeItem(FacebookPhoto item)
		{
			return item.Serialize();
		}

		protected override FacebookPhoto DeserializeItem(string jsonString)
		{
			return FacebookPhoto.Deserialize(jsonString);
		}
	}
}
