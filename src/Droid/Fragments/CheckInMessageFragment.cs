using System;

using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using GalviLor.ServiceLocator;

using Java.IO;

using Zalvidor.Services;
using Zalvidor.Model;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.Utils;
using Zalvidor.Droid.Views;
using Zalvidor.ViewModel;
using Zalvidor.Resources;
using Zalvidor.WebApi;

using Square.Picasso;

namespace Zalvidor.Droid.Fragments
{
	/// <summary>
	/// Android fragment for the check-in message step of the check-in process.
	/// </summary>
	public class CheckInMessageFragment : BaseToolbarFragment, View.IOnLayoutChangeListener, PopListener
	{
		#region Constants

		/// <summary>
		/// Argument keys for the bundle built in NewInstance and read back in RestoreViewModel;
		/// both sides must use the same key.
		/// </summary>
		private const string WEBPLACE_ARG = "web_place_arg";
		private const string IS_CUSTOM_PLACE_ARG = "is_custom_place";
		private const string IS_SEARCHED_PLACE_ARG = "is_searched_place";
		private const string IS_EVENT_PLACE_ARG = "is_event_place";

		private const int SELECT_MOOD_REQUEST = 0;

		#endregion

		#region Fields

		private int _lastKnownMoodContainerWidth;

		[InjectView(Resource.Id.moodContainer)]
		protected LinearLayout _moodContainer;

		[InjectView(Resource.Id.selectedMoodContainer)]
		protected View _selectedMoodContainer;

		[InjectView(Resource.Id.selectedMoodEmoticon)]
		protected ImageView _selectedMoodEmoticon;

		[InjectView(Resource.Id.selectedMoodText)]
		protected TextView _selectedMoodText;

		[InjectView(Resource.Id.selectedMoodRemove)]
		protected ImageView _selectedMoodRemove;

		[InjectView(Resource.Id.messageInput)]
		protected EditText _messageInput;

		[InjectView(Resource.Id.takePictureButton)]
		protected ImageView _takePhotoButton;

		[InjectView(Resource.Id.photoThumb)]
		protected ImageView _photo;

		[InjectView(Resource.Id.checkinButton)]
		protected PressedOffsetRelativeLayout _checkinButton;

		[InjectView(Resource.Id.checkinButtonText)]
		protected TextView _checkinButtonText;

		[InjectView(Resource.Id.photoProgressBar)]
		protected ProgressBar _photoProgressBar;

		[InjectView(Resource.Id.photoButtonContainer)]
		protected RelativeLayout _photoButtonContainer;

		[InjectView(Resource.Id.moreMoodsButton)]
		protected ImageView _moreMoodsButton;

		#endregion

		#region Properties

		public override int LayoutRes => Resource.Layout.fragment_checkin_message;
		public override string Title => this.ViewModel.SelectedPlace.Name;

		protected CheckInMessageViewModel ViewModel
		{
			get => _viewModel as CheckInMessageViewModel;
			set => _viewModel = value;
		}

		#endregion

		#region Instantiate

		public static CheckInMessageFragment NewInstance(WebPlace webPlace, bool isCustomPlace, bool isSearchedPlace)
		{
			var fragment = new CheckInMessageFragment();
			var args = new Bundle();
			args.PutString(WEBPLACE_ARG, webPlace.Serialize());
			args.PutBoolean(IS_CUSTOM_PLACE_ARG, isCustomPlace);
			args.PutBoolean(IS_SEARCHED_PLACE_ARG, isSearchedPlace);
			// Stored so RestoreViewModel knows which concrete type to deserialize the serialized
			// place into.
			args.PutBoolean(IS_EVENT_PLACE_ARG, webPlace is WebEventPlace);
			fragment.Arguments = args;
			return fragment;
		}

		#endregion

		#region BaseToolbarFragment

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var rootView = base.OnCreateView(inflater, container, savedInstanceState);
			this.ConfigureElements();
			return rootView;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			// Probably we have to be cleaner about resources, the view is deleting then photos.
			// ViewModel can live after the process is not finished, and we can`t delete the photos in every activity state.
			// Therefore we have this logic depending of IsFinishing(). We might want to revisit this later.
			if (_parentActivity.IsFinishing)
			{
				this.SetPhotoThumb(null);
				this.ViewModel.DeletePhoto();
			}
		}

		/// <summary>
		/// Called when the fragment is being instantiated or restored from a previous state.
		/// This is the place to initialize the view model, either using the saved state, or by initializing default values.
		/// </summary>
		/// <param name="savedInstanceState"></param>
		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			var isEventPlace = Arguments.GetBoolean(IS_EVENT_PLACE_ARG, false);
			// SelectedPlace is only filled from the arguments when the saved state did not already
			// restore it.
			this.ViewModel = GetViewModelFromSavedState<CheckInMessageViewModel>(savedInstanceState);

			// The WebNormalPlace from the saved state can be serialized when saving to the ViewModel
			if (this.ViewModel.SelectedPlace == null)
			{
				if (isEventPlace)
				{
					this.ViewModel.SelectedPlace = WebEventPlace.Deserialize(Arguments.GetString(WEBPLACE_ARG));
				}
				else
				{
					this.ViewModel.SelectedPlace = WebNormalPlace.Deserialize(Arguments.GetString(WEBPLACE_ARG));
				}
			}
			// The flags always come from the arguments, so they override whatever the saved state
			// held.
			this.ViewModel.IsCustomPlace = Arguments.GetBoolean(IS_CUSTOM_PLACE_ARG, false);
			this.ViewModel.IsSearchedPlace = Arguments.GetBoolean(IS_SEARCHED_PLACE_ARG, false);
		}

		#endregion

		#region PopListener

		/// <summary>
		/// Leaving this step discards the photo and clears the thumbnail, so a later visit starts
		/// without it.
		/// </summary>
		public void OnPop()
		{
			SetPhotoThumb(null);
			ViewModel.DeletePhoto();
		}

		#endregion

		#region Configuration

		/// <summary>
		/// Configures the elements of the view.
		/// </summary>
		private void ConfigureElements()
		{
			_messageInput.Hint = this.ViewModel.SelectedPlace.CheckInMessagePlaceholder;

			_checkinButton.SetOffsetsDp(0, 2);
			_checkinButtonText.Text = Strings.CheckinButtonText;
			if (this.ViewModel.CheckInMessage != null)
			{
				_messageInput.Text = this.ViewModel.CheckInMessage;
			}

			// Zero means the width is unknown, so the first layout change always triggers
			// UpdateMoodContainer.
			_lastKnownMoodContainerWidth = 0;
			_moodContainer.AddOnLayoutChangeListener(this);

			_messageInput.AddTextChangedListener(new AdjustViewHeighToText(_messageInput));
			_messageInput.AddTextChangedListener(new ViewUtils.SimpleTextWatcher(onTextChangedAction: (s) =>
			{
				ViewModel.CheckInMessage = s.ToString();
			}));
			// Caps the message at 1000 characters.
			_messageInput.SetFilters(new IInputFilter[]
			{
				new InputFilterLengthFilter(1000)
			});

			UpdateSelectedMoodView();
			// Restores a photo that was taken earlier, for example after the view was recreated.
			CheckForCheckInPhoto();
		}

		private async void CheckForCheckInPhoto()
		{
			try
			{
				var photo = await this.ViewModel.GetTakenCheckInPhotoAsync();
				SetPhotoThumb(photo);
			}
			catch (Exception ex)
			{
				// The fragment may be gone when the await resumes, so the alert is only shown
				// while it is still active.
				if (IsActive)
				{
					ViewUtils.ShowAlert(_parentActivity, ex);
				}
			}
		}

		#endregion

		#region Event handlers

		public void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
		{
			var width = right - left;
			// Layout changes that keep the same width are ignored, so the icon row is only rebuilt
			// on a real resize.
			if (_lastKnownMoodContainerWidth != width)
			{
				_lastKnownMoodContainerWidth = width;
				// Posted rather than run directly, because adding or removing children inside a
				// layout pass would request another layout during it.
				_moodContainer.Post(this.UpdateMoodContainer);
			}
		}

		[InjectOnClick(Resource.Id.moreMoodsButton)]
		protected void OnMoreMoodsClicked(object sender, EventArgs args)
		{
			var fragment = new CheckInMoodsFragment();
			// Shown through the child fragment manager so the dialog's ParentFragment is this
			// fragment, which MoodViewHolder relies on to deliver the selection.
			fragment.Show(this.ChildFragmentManager, this.ChildFragmentManager.Class.SimpleName);
		}

		public void OnMoodSelectedInMoodsFragment(Mood mood)
		{
			this.ViewModel.SelectedMood = mood;
			this.UpdateSelectedMoodView();
		}

		[InjectOnClick(Resource.Id.selectedMoodRemove)]
		protected void OnRemoveSelectedMoodClicked(object sender, EventArgs args)
		{
			this.ViewModel.SelectedMood = null;
			this.UpdateSelectedMoodView();
		}

		[InjectOnClick(Resource.Id.takePictureButton)]
		protected async void OnTakePictureClicked(object sender, EventArgs args)
		{
			try
			{
				_photoProgressBar.Visibility = ViewStates.Visible;
				_takePhotoButton.Visibility = ViewStates.Gone;

				// The progress bar replaces the camera button until the photo arrives; the finally
				// block restores it only while the fragment is active.
				var photo = await this.ViewModel.TakePhotoAsync();
				this.SetPhotoThumb(photo);
			}
			catch (Exception ex)
			{
				if (IsActive)
				{
					ViewUtils.ShowAlert(_parentActivity, ex);
				}
			}
			finally
			{
				if (IsActive)
				{
					_photoProgressBar.Visibility = ViewStates.Gone;
					_takePhotoButton.Visibility = ViewStates.Visible;
				}
			}
		}

		/// <summary>
		/// Sets the thumbnail of the check-in photo in the UI.
		/// </summary>
		/// <param name="checkInPhoto">The check-in photo or null.</param>
		private void SetPhotoThumb(CheckInPhoto checkInPhoto)
		{
			if (checkInPhoto == null)
			{
				_photoButtonContainer.Visibility = ViewStates.Visible;
				_takePhotoButton.Visibility = ViewStates.Visible;
				_photoProgressBar.Visibility = ViewStates.Gone;
				_photo.Visibility = ViewStates.Gone;
				_photo.SetImageDrawable(null);
				return;
			}

			var checkInPhotoService = ServiceLocator.Locate<CheckInPhotoService>();
			// If no thumbnail path exists, the views are left as they are.
			var path = checkInPhotoService.GetPhotoPath(checkInPhoto, CheckInPhotoSize.Thumbnail);

			if (path != null)
			{
				_photoButtonContainer.Visibility = ViewStates.Gone;
				_takePhotoButton.Visibility = ViewStates.Gone;
				_photoProgressBar.Visibility = ViewStates.Gone;
				_photo.Visibility = ViewStates.Visible;

				var picasso = Picasso.With(_photo.Context);
				// Cancels any pending load into this view, so an older photo cannot finish after a
				// newer one and overwrite it.
				picasso.CancelRequest(_photo);
				picasso.Load(new File(path))
					.Placeholder(Resource.Drawable.checkin_message_picture_placeholder)
					.Error(Resource.Drawable.checkin_message_picture_placeholder)
					.Into(_photo);
			}
		}

		[InjectOnClick(Resource.Id.photoThumb)]
		protected void OnPhotoClicked(object sender, EventArgs args)
		{
			new Android.Support.V7.App.AlertDialog.Builder(_parentActivity).SetTitle(Strings.CheckInPhotoRemoveDialogTitle)
				.SetMessage(Strings.CheckInPhotoRemoveDialogMessage)
				.SetPositiveButton(Strings.CheckInPhotoRemove, (s2, e2) =>
				{
					SetPhotoThumb(null);
					ViewModel.DeletePhoto();
				})
				.SetNegativeButton(Strings.CheckInPhotoCancel, (s2, e2) => { })
				.Show();
		}

		[InjectOnClick(Resource.Id.checkinButton)]
		protected async void OnCheckInClicked(object sender, EventArgs args)
		{
			// Disabled to stop a second check-in while the first is still running.
			_checkinButton.Enabled = false;
			_progressBar.Visibility = ViewStates.Visible;

			ViewUtils.HideKeyboard(_parentActivity);

			try
			{
				// Read before DoCheckInAsync, which can change the first-check-in state.
				var wasFirstCheckIn = ViewModel.IsFirstCheckIn;
				await ViewModel.DoCheckInAsync();
				_parentActivity.ResultIntent.PutExtra("did_first_checkin", wasFirstCheckIn);
				_parentActivity.ResultIntent.PutExtra("is_event_palce", ViewModel.SelectedPlace is WebEventPlace);
				_parentActivity.ResultIntent.PutExtra("check_in_place", ViewModel.SelectedPlace.Serialize());
				_parentActivity.FinishResult = Result.Ok;
				// The result extras and status must be set before Finish so the calling screen
				// receives them.
				_parentActivity.Finish();
			}
			catch (Exception ex)
			{
				if (IsActive)
				{
					ViewUtils.ShowAlert(_parentActivity, ex);
				}
			}
			finally
			{
				if (IsActive)
				{
					_progressBar.Visibility = ViewStates.Gone;
					_checkinButton.Enabled = true;
				}
			}
		}

		#endregion

		#region Logic

		/// <summary>
		/// Updates the view which shows the selected mood.
		/// </summary>
		protected void UpdateSelectedMoodView()
		{
			// The container is hidden when no mood is selected; the icon and text are only updated
			// when one is.
			ViewUtils.ShowView(_selectedMoodContainer, this.ViewModel.SelectedMood != null);
			if (this.ViewModel.SelectedMood != null)
			{
				var context = _selectedMoodContainer.Context;
				_selectedMoodEmoticon.SetImageDrawable(this.ViewModel.SelectedMood.GetIcon(context, Mood.IconSize.Large));
				_selectedMoodText.Text = this.ViewModel.SelectedMood.Text;
				_selectedMoodText.SetTextColor(this.ViewModel.SelectedMood.Color);
			}
		}

		private void UpdateMoodContainer()
		{
			var moodListCount = ViewModel.MoodList.Count;
			var viewCount = _moodContainer.ChildCount;
			var availableWidth = _lastKnownMoodContainerWidth;

			// Initial state: We don't know the view`s width yet
			if (availableWidth <= 0)
			{
				// Remove all views
				if (viewCount > 0)
				{
					_moodContainer.RemoveAllViews();
				}
				return;
			}

			var context = _moodContainer.Context;
			var inflater = LayoutInflater.From(context);

			View sampleView = null;
			int itemWidth;

			// We measure the width of each view
			if (viewCount > 0)
			{
				var item = _moodContainer.GetChildAt(0);
				itemWidth = item.Width + GetHorizontalMargin(item);
			}
			else
			{
				// There are no items in the layout yet. Create the first one and measure its width. Keep it to add it to the layout later.
				sampleView = inflater.Inflate(Resource.Layout.listitem_mood_small, _moodContainer, false);
				// The measured sample view is kept and reused as the first added item so it is not
				// inflated twice.
				itemWidth = MeasureItemWidth(sampleView) + GetHorizontalMargin(sampleView);
			}

			// Example: width 400, padding 16+16 and item width 48 leave 368 usable, enough for 7
			// icons with 32 to spare.
			var usableWidth = availableWidth - GetHorizontalPadding(_moodContainer);


			// Remove views that don't fit
			for (var i = 0; i < viewCount; ++i)
			{
				usableWidth -= itemWidth;
				if (usableWidth < 0)
				{
					// Remove the current view and all trailing ones
					while (viewCount > i)
					{
						--viewCount;
						_moodContainer.RemoveViewAt(viewCount);
					}
					return;
				}
			}

			// Add mood views as long as there is enough width
			while (usableWidth >= itemWidth && viewCount < moodListCount)
			{
				var mood = this.ViewModel.MoodList[viewCount];
				if (sampleView == null)
				{
					sampleView = inflater.Inflate(Resource.Layout.listitem_mood_small, _moodContainer, false);
				}
				// The index is stored on the view because the click handler reads it from the
				// sender instead of capturing the loop variable.
				sampleView.SetTag(Resource.Id.tag_mood_index, viewCount);

				var imageView = sampleView.FindViewById<ImageView>(Resource.Id.moodImage);
				imageView.SetImageDrawable(mood.GetIcon(context, Mood.IconSize.Small));
				imageView.ContentDescription = mood.Text;

				sampleView.Click += (sender, e) =>
				{
					var index = (int)((View)sender).GetTag(Resource.Id.tag_mood_index);
					this.ViewModel.SelectedMood = this.ViewModel.MoodList[index];
					this.UpdateSelectedMoodView();
				};

				usableWidth -= itemWidth;
				_moodContainer.AddView(sampleView);

				// Cleared so the next loop pass inflates a fresh view instead of adding this one
				// twice.
				sampleView = null; ++viewCount;
			}
		}

		private int MeasureItemWidth(View item)
		{
			// AtMost with the container width lets a wrap_content item take its natural width
			// without exceeding the row.
			var availableWidthMeasureSpec = View.MeasureSpec.MakeMeasureSpec(_lastKnownMoodContainerWidth, MeasureSpecMode.AtMost);
			var heightMeasureSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
			var hPadding = GetHorizontalPadding(_moodContainer);
			var vPadding = GetVerticalPadding(_moodContainer);
			var layoutParams = item.LayoutParameters;
			item.Measure(ViewGroup.GetChildMeasureSpec(availableWidthMeasureSpec, hPadding, layoutParams.Width),
						 ViewGroup.GetChildMeasureSpec(heightMeasureSpec, vPadding, layoutParams.Height));
			return item.MeasuredWidth;
		}

		private static int GetHorizontalPadding(View view)
		{
			return view.PaddingLeft + view.PaddingRight;
		}

		private static int GetVerticalPadding(View view)
		{
			return view.PaddingTop + view.PaddingBottom;
		}

		private static int GetHorizontalMargin(View view)
		{
			var layoutParams = view.LayoutParameters;
			if (layoutParams is ViewGroup.MarginLayoutParams margins)
			{
				return margins.LeftMargin + margins.RightMargin;
			}
			return 0;
		}

		#endregion

		#region Helper classes

		/// <summary>
		/// Automatically adjusts the height of the view to the size of it's text content.
		/// 
		/// This class is a dirty workaround to an Android bug: #37629
		/// 
		/// At the time of this recrod, it's still not fixed in android 4.1.
		/// 
		/// It is somehow related to HTC's sense. In the case,
		/// user changes his theme and remain in the checking in process,
		/// the body layout will lost it's max height (37dp).
		/// So we need to manually adjust the height here.
		/// <see cref="http://code.google.com/p/android/issues/detail?id=37629"/>
		/// <see cref="http://code.google.com/p/android/issues/detail?id=8414"/>
		/// </summary>
		private class AdjustViewHeighToText : Java.Lang.Object, ITextWatcher
		{
			private EditText _view;
			private int _lastKnownLineCount;

			public AdjustViewHeighToText(EditText view)
			{
				_view = view;
			}

			#region ITextWatcher

			public void AfterTextChanged(IEditable s)
			{
			}

			public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
			{
			}

			public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
			{
				// Requests a layout only when the line count changes, not on every keystroke.
				var previousLines = _lastKnownLineCount;
				_lastKnownLineCount = _view.LineCount;
				if (previousLines != _lastKnownLineCount)
				{
					_view.RequestLayout();
				}
			}

			#endregion
		}

		#endregion

	}
}
