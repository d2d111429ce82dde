/*
 * Edits the user's profile pictures as a list that can be reordered by dragging, with a header and
 * a footer. Pictures picked in the album and photo screens come back through the host
 * EditPicturesActivity's PhotoSelectedAction and are added to the view model. Each view creation
 * builds a fresh decor adapter around the one picture adapter and checks photo access. The Done
 * menu item saves only when there are changes, then finishes the activity with Result.Ok.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.Model;
using Zalvidor.Droid.Utils;
using Zalvidor.Resources;
using Zalvidor.ViewModel;

using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Zalvidor.Droid.Fragments
{
	public class EditPicturesFragment : BaseToolbarFragment, OnStartDragListener
	{
		public static EditPicturesFragment NewInstance()
		{
			return new EditPicturesFragment();
		}

		[Cheeseknife.InjectView(Resource.Id.list_view)]
		RecyclerView _recyclerView;

		RecyclerView.LayoutManager _recyclerViewLayoutManager;
		DecorRecyclerViewAdapter _headerFooterAdapter;
		ProfilePictureAdapter _adapter;
		ItemTouchHelper _itemTouchHelper;

		public override int LayoutRes => Resource.Layout.simple_list;

		/// <summary>
		/// Becomes true once Done is chosen and is never reset in this class.
		/// </summary>
		public bool Exiting { get; private set; }

		public override string Title => Strings.ProfileEditPicturesTitle;

		/// <summary>
		/// Kept from OnCreateOptionsMenu so SetLoading can enable and disable the items; null until
		/// the menu is created.
		/// </summary>
		IMenu _menu;

		protected UserProfileEditPicturesViewModel ViewModel
		{
			get => _viewModel as UserProfileEditPicturesViewModel;
			set => _viewModel = value;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			HasOptionsMenu = true;

			// This fragment is passed as the OnStartDragListener, so drag requests from the
			// adapter reach OnStartDrag.
			_adapter = new ProfilePictureAdapter(ViewModel, this);

			// The cast needs the host to be an EditPicturesActivity; under any other host
			// 'activity' is null.
			var activity = _parentActivity as EditPicturesActivity;

			activity.PhotoSelectedAction += OnPhotoSelected;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			_recyclerViewLayoutManager = new LinearLayoutManager(inflater.Context, LinearLayoutManager.Vertical, false);
			_recyclerView.SetLayoutManager(_recyclerViewLayoutManager);

			// A new decor adapter per view, so the header and footer are added exactly once each
			// time.
			_headerFooterAdapter = new DecorRecyclerViewAdapter(_adapter);
			_headerFooterAdapter.AddHeader(new ProfilePicturesHeaderHolder(inflater.Inflate(Resource.Layout.list_item_edit_pictures_header, _recyclerView, false)));
			_headerFooterAdapter.AddFooter(new ProfilePicturesFooterHolder(inflater.Inflate(Resource.Layout.list_item_edit_pictures_footer, _recyclerView, false), ViewModel));

			_recyclerView.SetAdapter(_headerFooterAdapter);

			_itemTouchHelper = new ItemTouchHelper(new SimpleItemTouchHelperCallback(_adapter, false, false));
			_itemTouchHelper.AttachToRecyclerView(_recyclerView);

			var decoration = new RecyclerViewDivider(Resource.Dimension.RecyclerViewDividerHeight, Resource.Color.ListDivider);
			decoration.SkipFirst = decoration.SkipLast = 1;

			_recyclerView.AddItemDecoration(decoration);

			// Added per view and removed in OnDestroyView.
			ViewModel.AddPictureAction += OnAddPictureClicked;

			// Assigned rather than added, so a recreated view replaces the earlier callback. The
			// permission check that follows can trigger it.
			ViewModel.OnNoPhotosAccess = () => ShowNoPhotoAccessPopup();
			ViewModel.CheckPhotoAccessPermission();

			return view;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.edit_pictures, menu);
			_menu = menu;
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.action_done:
					// Set before the save starts, while the save itself continues asynchronously.
					Exiting = true;
					SaveProfileAsyncAndExit();
					return true;
			}

			return base.OnOptionsItemSelected(item);
		}

		public override void OnDestroyView()
		{
			// Handler removed before the base tears down the view.
			ViewModel.AddPictureAction -= OnAddPictureClicked;

			base.OnDestroyView();
		}

		public override void OnDestroy()
		{
			// Pending work is cancelled before the activity subscription from OnCreate is removed.
			ViewModel.CancelRequest();
			var activity = _parentActivity as EditPicturesActivity;

			activity.PhotoSelectedAction -= OnPhotoSelected;
			base.OnDestroy();
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			ViewModel = GetViewModelFromSavedState<UserProfileEditPicturesViewModel>(savedInstanceState);
		}

		public void OnStartDrag(RecyclerView.ViewHolder viewHolder)
		{
			// Null-conditional because the helper exists only after the first OnCreateView.
			_itemTouchHelper?.StartDrag(viewHolder);
		}

		void OnAddPictureClicked()
		{
			// here check if le ViewModel has not reached the max picture count
			if (ViewModel.CanAddMorePictures)
				_parentActivity.ShowFragment(EditPicturesSelectAlbumFragment.NewInstance(), addToBackStack: true);
			else
				ViewUtils.ShowAlert(_parentActivity, (string)null, String.Format(Strings.Culture, Strings.ProfileEditPicturesMaxPhotoCount, UserProfileEditPicturesViewModel.MaximumNumberOfPictures), Strings.GenericOK);
		}

		async void SaveProfileAsyncAndExit()
		{
			// With no changes the save and loading state are skipped, but the activity still
			// finishes with Result.Ok.
			if (ViewModel.HasChanges())
			{
				SetLoading(true);

				await ViewModel.SaveProfile();

				SetLoading(false);
			}

			_parentActivity.FinishResult = Result.Ok;
			_parentActivity.Finish();
		}

		void ShowNoPhotoAccessPopup()
		{
			new AlertDialog.Builder(Context)
				.SetTitle(Strings.NoFacebookPhotosDialogTitle)
				.SetMessage(Strings.NoFacebookPhotosDialogMessage)
				.SetPositiveButton(Strings.NoFacebookPhotosDialogLogout, async (sender, e) =>
				{
					await ViewModel.Logout();
				})
				.SetNegativeButton(Strings.NoFacebookPhotosDialogCancel, (sender, e) => { })
				.Create()
				.Show();
		}

		/// <summary>
		/// Reads _menu, so it needs OnCreateOptionsMenu to have run. Menu items are disabled while
		/// loading so Done cannot be chosen twice.
		/// </summary>
		public void SetLoading(bool loading)
		{
			_progressBar.Visibility = loading ? ViewStates.Visible : ViewStates.Gone;

			for (int i = 0; i < _menu.Size(); i++)
			{
				_menu.GetItem(i).SetEnabled(!loading);
			}
		}

		public void OnPhotoSelected(FacebookPhoto facebookPhoto)
		{
			// The photo is converted to a web image sized from the profile picture width and
			// height dimension resources, in pixels.
			ViewModel.AddPicture(facebookPhoto.ToWebImage(Context.Resources.GetDimensionPixelSize(Resource.Dimension.ProfilePictureImageWidth), Context.Resources.GetDimensionPixelSize(Resource.Dimension.ProfilePictureImageHeight)));
		}
	}
}
