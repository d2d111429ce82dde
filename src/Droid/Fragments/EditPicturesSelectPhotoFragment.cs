/*
 * Shows the photos of one album in a four-column grid and forwards the tapped photo to the host
 * EditPicturesActivity. The album travels in the fragment arguments as a serialized string and is
 * restored in OnCreate, which then builds the photo adapter. The adapter keeps its own saved state
 * and is destroyed with the fragment. The layout manager, decoration and adapter are set only when
 * the RecyclerView has none.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Resources;

namespace Zalvidor.Droid.Fragments
{
	public class EditPicturesSelectPhotoFragment : BaseToolbarFragment
	{
		const string ArgAlbum = "Album";

		public static EditPicturesSelectPhotoFragment NewInstance( Model.FacebookAlbum album )
		{
			var fragment = new EditPicturesSelectPhotoFragment();

			var arguments = new Bundle ();
			// Bundles carry strings, so the album is serialized here and deserialized in OnCreate;
			// a null album cannot be passed.
			arguments.PutString ( ArgAlbum, album.Serialize() );

			fragment.Arguments = arguments;

			return fragment;
		}

		[Cheeseknife.InjectView(Resource.Id.list_view)]
		RecyclerView _recyclerView;

		Model.FacebookAlbum _album;
		FacebookPhotoAdapter _photoAdapter;

		public override int LayoutRes => Resource.Layout.fragment_simple_list;

		/// <summary>
		/// Reads _album.Name, so it depends on OnCreate having found the album in the arguments.
		/// </summary>
		public override string Title => _album.Name;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Arguments are read only while no album is loaded yet.
			if(_album == null && Arguments != null)
			{
				var albumJson = Arguments.GetString(ArgAlbum);

				if (albumJson != null)
				{
					_album = Model.FacebookAlbum.Deserialize(albumJson);
				}
			}

			// Without an album no adapter is made, and OnCreateView then sets a null adapter.
			if (_photoAdapter == null && _album != null)
			{
				_photoAdapter = new FacebookPhotoAdapter(_album, savedInstanceState, this);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			if (_recyclerView.GetLayoutManager() == null)
			{
				_recyclerView.SetLayoutManager(new GridLayoutManager( _parentActivity, 4 ));
				// The spacing decoration's column count, 4, matches the grid's span count.
				_recyclerView.AddItemDecoration(new GridSpacingItemDecoration(4, Resources.GetDimensionPixelSize(Resource.Dimension.ProfileEditPicturesPhotoPadding), true));
			}

			if(_recyclerView.GetAdapter() == null)
			{
				_recyclerView.SetAdapter(_photoAdapter);
			}

			return view;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);

			if( _photoAdapter != null )
				_photoAdapter.OnSaveInstanceState(outState);
		}

		public override void OnDestroy()
		{
			// when the album is loading in background at this point we must stop/clean up
			if (_photoAdapter != null)
			{
				_photoAdapter.OnDestroy();
				_photoAdapter = null;
			}

			base.OnDestroy();
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{

		}

		public void SelectPhoto( Model.FacebookPhoto photo )
		{
			// A direct cast, so hosting this fragment in another activity throws
			// InvalidCastException here.
			var activity = (EditPicturesActivity)_parentActivity;
			activity.OnPhotoSelected( photo );
		}
	}
}
