/*
 * Lists photo albums as the first step of picking a picture and opens the photo grid for the
 * chosen album. The album adapter is built once per fragment from the saved state, writes its own
 * state on save, and is destroyed with the fragment. The layout manager and adapter are set only
 * when the RecyclerView has none. There is no view model to restore.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Adapters;
using Zalvidor.Resources;

namespace Zalvidor.Droid.Fragments
{
	public class EditPicturesSelectAlbumFragment : BaseToolbarFragment
	{
		public static EditPicturesSelectAlbumFragment NewInstance()
		{
			return new EditPicturesSelectAlbumFragment();
		}

		[Cheeseknife.InjectView(Resource.Id.list_view)]
		RecyclerView _recyclerView;
		FacebookAlbumAdapter _albumAdapter;

		public override int LayoutRes => Resource.Layout.fragment_simple_list;

		public override string Title => Strings.ProfileEditPicturesFacebookPickerTitle;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Created only when missing, so an existing adapter is kept.
			if (_albumAdapter == null)
			{
				_albumAdapter = new FacebookAlbumAdapter(savedInstanceState, this);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			// The guards keep an existing layout manager or adapter rather than replacing it.
			if (_recyclerView.GetLayoutManager() == null)
			{
				_recyclerView.SetLayoutManager(new LinearLayoutManager(_parentActivity));
			}

			if (_recyclerView.GetAdapter() == null)
			{
				_recyclerView.SetAdapter(_albumAdapter);
			}

			return view;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			if (_albumAdapter != null)
				_albumAdapter.OnSaveInstanceState(outState);
		}

		public override void OnDestroy()
		{
			// when the album is loading in background at this point we must stop/clean up
			if (_albumAdapter != null)
			{
				_albumAdapter.OnDestroy();
				// Cleared so a later OnSaveInstanceState skips the destroyed adapter.
				_albumAdapter = null;
			}

			base.OnDestroy();
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{

		}

		public void SelectAlbum( Model.FacebookAlbum album )
		{
			// Pushes the photo grid for the album onto the back stack, so Back returns to this
			// list.
			_parentActivity.ShowFragment(EditPicturesSelectPhotoFragment.NewInstance(album), addToBackStack: true);
		}
	}
}
