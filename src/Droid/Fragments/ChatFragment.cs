/*
 * Shows one conversation with another user as a scrolling list of messages, with an input box and
 * send button that are shown once the rating between the two users is mutual. The chat is looked
 * up by the other user's id from the fragment arguments. If the chat is not known yet, the chat
 * service is refreshed once, and the activity is closed with an error extra if the chat is still
 * missing. Message events from the base class and the view model update the list, and the list
 * follows the newest message only while the user is already at the bottom. Rating, report and
 * break-up actions write extras and a result onto the parent activity's result intent, then finish
 * the activity.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Text;
using Android.Views;
using Android.Widget;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.Utils;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Square.Picasso;
using GalviLor.Droid.Fonts;
using Com.Lilarcor.Cheeseknife;
using GalviLor.ServiceLocator;
using Zalvidor.Services;
using Android.App;
using Android.Content;
using Zalvidor.WebApi;

namespace Zalvidor.Droid.Fragments
{
	public class ChatFragment : BaseToolbarFragment, ReportListener, Android.Views.View.IOnLayoutChangeListener
	{
		/// <summary>
		/// Bundle keys for the values written by NewInstance.
		/// </summary>
		const string CHAT_ARG = "chat_arg";
		const string FIRST_NAME_ARG = "first_name_arg";

		LinearLayoutManager _recyclerViewLayoutManager;
		ChatMessageAdapter _adapter;
		/// <summary>
		/// True when the last message was visible at the most recent scroll event. It starts false
		/// and is set only by OnScrollChanged. New messages and list height changes scroll to the
		/// end only while it is true.
		/// </summary>
		bool _scrolledToEnd;

		[InjectView(Resource.Id.recyclerView)]
		protected RecyclerView _recyclerView;

		[InjectView(Resource.Id.chat_send_button)]
		protected FontTextView _sendButton;

		[InjectView(Resource.Id.chat_input_container)]
		protected RelativeLayout _chatInputContainer;

		[InjectView(Resource.Id.chat_input)]
		protected EditText _chatInput;

		/// <summary>
		/// Uses the other profile's first name once the chat is loaded. Before that it uses the
		/// first-name argument, and the generic chat title if that argument is missing.
		/// </summary>
		public override string Title
		{
			get 
			{
				if (ViewModel.Chat != null)
				{
					return ViewModel.Chat.OtherProfile.FirstName;
				}
				return Arguments.GetString(FIRST_NAME_ARG, Strings.TimelineChat);
			}
		}

		public override int LayoutRes 
		{
			get { return Resource.Layout.fragment_chat; }
		}

		protected ChatViewModel ViewModel
		{
			get { return _viewModel as ChatViewModel; }
			set { _viewModel = value; }
		}

		/// <summary>
		/// The other user's id stored here is what RestoreViewModel and RefreshForChat use to look
		/// up the chat.
		/// </summary>
		public static ChatFragment NewInstance(string otherUserUUID, string firstName)
		{
			ChatFragment fragment = new ChatFragment();
			Bundle args = new Bundle();
			args.PutString(CHAT_ARG, otherUserUUID);
			args.PutString(FIRST_NAME_ARG, firstName);
			fragment.Arguments = args;
			return fragment;
		}

		/// <summary>
		/// The adapter, view-model and activity subscriptions made here last for the fragment's
		/// whole life and are removed in OnDestroy. ViewModel must already be set when this runs.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			HasOptionsMenu = true;

			_adapter = new ChatMessageAdapter(ViewModel);
			_adapter.ViewMyProfileButtonClickedEvent += OnViewMyProfileButtonClicked;
			_adapter.ViewOtherProfileButtonClickedEvent += OnViewOtherProfileButtonClicked;

			ViewModel.UserRated += OnUserRated;
			ViewModel.ChatMessageSentEvent += OnMessageSent;
			_parentActivity.OnProfileDetailReturn += OnProfileDetailReturn;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// When the chat has not been found, the activity is finished and the plain base view
			// is returned without wiring up the list or the input.
			if (ViewModel.Chat == null)
			{
				_parentActivity.Finish();
				return base.OnCreateView(inflater, container, savedInstanceState);
			}

			View view = base.OnCreateView(inflater, container, savedInstanceState);

			_recyclerViewLayoutManager = new LinearLayoutManager(inflater.Context);
			_recyclerView.SetLayoutManager(_recyclerViewLayoutManager);
			_recyclerView.SetAdapter(_adapter);

			_sendButton.Text = Strings.ChatInputSendTitle;
			_chatInput.Hint = Strings.ChatInputPlaceholder;

			_chatInput.TextChanged += OnTextChanged;

			_recyclerView.ViewTreeObserver.ScrollChanged += OnScrollChanged;
			// Starts at the newest message before the layout listener is added.
			ScrollToEnd();
			_recyclerView.AddOnLayoutChangeListener(this);
			ViewModel.MarkChatAsRead();

			// The rating check is skipped when the saved state recorded the input as visible, so
			// the container keeps its inflated state. Otherwise a null or false RatingIsMutual
			// hides it.
			if (savedInstanceState == null || !savedInstanceState.GetBoolean("InputVisible", false))
			{
				_chatInputContainer.Visibility = (ViewModel.Chat.OtherProfile.RatingIsMutual.HasValue && ViewModel.Chat.OtherProfile.RatingIsMutual.Value) ? ViewStates.Visible : ViewStates.Gone;
			}
			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			// Only ever shows the input and never hides it. A rating that turns mutual after the
			// view was built therefore reveals the input on resume.
			if (_chatInputContainer.Visibility != ViewStates.Visible)
			if (ViewModel.Chat.OtherProfile.RatingIsMutual.HasValue)
			if (ViewModel.Chat.OtherProfile.RatingIsMutual.Value)
			{
				_chatInputContainer.Visibility = ViewStates.Visible;
			}
		}
			
		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// Read back in OnCreateView to decide whether to recompute visibility.
			outState.PutBoolean("InputVisible", _chatInputContainer.Visibility == ViewStates.Visible);
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.chat_menu, menu);
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override void OnPrepareOptionsMenu(IMenu menu)
		{
			base.OnPrepareOptionsMenu(menu);

			var breakUpMatchButton = menu.FindItem(Resource.Id.action_break_up_match);
			if (breakUpMatchButton != null)
			{
				// Comparing with true treats a null rating or mutual flag as false, so the item is
				// shown only for a mutual like.
				breakUpMatchButton.SetVisible(
					ViewModel.Chat.OtherProfile.Rating == true &&
					ViewModel.Chat.OtherProfile.RatingIsMutual == true);
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			var itemId = item.ItemId;
			switch (itemId)
			{
				case Resource.Id.action_break_up_match:
					// Writes unmatched_profile as false before disliking. OnUserRated flips only a
					// false value to true, so the extra ends up true only after this break-up
					// path.
					ViewUtils.ShowAlert(_parentActivity, Strings.ProfileBreakUpMatchAction, Strings.ProfileBreakUpMatchConfirmationTitle, Strings.ProfileBreakUpMatchConfirmationConfirm, (dialog, which) =>
					{
						dialog.Dismiss();
						_parentActivity.ResultIntent.PutExtra("unmatched_profile", false);
						ViewModel.DislikeOtherProfile();
					}, Strings.ProfileBreakUpMatchConfirmationCancel, (dialog, which) => dialog.Dismiss());
					return true;
				case Resource.Id.action_report:
					// The which index from the list dialog selects from this array, so the order
					// here is the order shown.
					string[] reasons = {Strings.ProfileReportReasonPhotos, Strings.ProfileReportReasonSpam, Strings.ProfileReportReasonOther};
					ViewUtils.ShowAlert(_parentActivity, Strings.ProfileReportMessage, Strings.ProfileReportReasonCancel, (dialog, which) =>
					{
						dialog.Dismiss();
					}, reasons, (dialog, which) =>
					{
						var reportFragment = ReportDialogFragment.NewInstance(
							new ReportViewModel(
								ProfileUtils.ToWebProfile(ViewModel.Chat.OtherProfile, null),
								reasons[which]));
						reportFragment.Show(ChildFragmentManager, "reportDialogFragment");
						// Hides this fragment's menu while the report dialog is open. On dismiss
						// the menu is restored, and it is invalidated only if the fragment is
						// still active and has an action bar.
						SetMenuVisibility(false);
						reportFragment.IsDismissed += () =>
						{
							SetMenuVisibility(true);
							if (IsActive && _actionBar != null)
							{
								_actionBar.InvalidateOptionsMenu();
							}
						};
						dialog.Dismiss();
					});
					return true;
				case Resource.Id.action_view:
					OnViewOtherProfileButtonClicked();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		public override void OnDestroyView()
		{
			ViewModel.MarkChatAsRead();
			_chatInput.TextChanged -= OnTextChanged;
			_recyclerView.ViewTreeObserver.ScrollChanged -= OnScrollChanged;
			base.OnDestroyView();
		}

		public override void OnDestroy()
		{
			ViewModel.UserRated -= OnUserRated;
			ViewModel.ChatMessageSentEvent -= OnMessageSent;
			_parentActivity.OnProfileDetailReturn -= OnProfileDetailReturn;
			base.OnDestroy();
		}

		/// <summary>
		/// Ignores the saved state and always rebuilds from the chat service. The view model is
		/// created even when the chat is null, and the async refresh is then started.
		/// </summary>
		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			var chat = ServiceLocator.Locate<ChatService>().GetChat(Arguments.GetString(CHAT_ARG));
			ViewModel = new ChatViewModel(chat);
			if (chat == null)
			{
				RefreshForChat();
			}
		}

		/// <summary>
		/// Assumes the new message is already last in ViewModel.Messages. With 5 messages, item 4
		/// is inserted and item 3 is refreshed as well. Messages for other chats go to the base
		/// handler.
		/// </summary>
		protected override void OnChatMessageAdded(Chat chat, Message message)
		{
			if (chat.OtherUserUUID == ViewModel.Chat.OtherUserUUID)
			{
				if (_adapter != null)
				{
					_adapter.NotifyItemInserted(ViewModel.Messages.Count - 1);
					if (ViewModel.Messages.Count > 1)
						_adapter.NotifyItemChanged(ViewModel.Messages.Count - 2);
					if (_scrolledToEnd)
					{
						ScrollToEnd();
					}
				}
			}
			else
			{
				base.OnChatMessageAdded(chat, message);
			}
		}

		/// <summary>
		/// An unmatch from this chat's other user disables the input. The base handler runs in
		/// every case.
		/// </summary>
		protected override void OnReceivedUnMatch(Message message, Profile profile)
		{
			if (profile.UserUUID == ViewModel.Chat.OtherProfile.UserUUID)
			{
				DisableChat();
			}
			base.OnReceivedUnMatch(message, profile);
		}

		/// <summary>
		/// Records the reported profile and an Ok result, then dislikes the profile.
		/// </summary>
		public void OnReportDone()
		{
			_parentActivity.ResultIntent.PutExtra("reported_profile", ProfileUtils.ToWebProfile(ViewModel.Chat.OtherProfile, null).Serialize());
			_parentActivity.FinishResult = Result.Ok;
			ViewModel.DislikeOtherProfile();
		}

		/// <summary>
		/// Reacts only to a height change of the list, such as the list shrinking, and only when
		/// the user was at the bottom, so the newest message stays in view.
		/// </summary>
		void Android.Views.View.IOnLayoutChangeListener.OnLayoutChange(Android.Views.View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
		{
			if (v == _recyclerView && _scrolledToEnd && (bottom - top) != (oldBottom - oldTop)) 
			{
				ScrollToEnd();
			}
		}

		void OnViewOtherProfileButtonClicked()
		{
			_parentActivity.ShowProfileDetail(ProfileUtils.ToWebProfile(ViewModel.Chat.OtherProfile, null), null, BaseActivity.ProfileDetailRequest);
		}

		void OnViewMyProfileButtonClicked()
		{
			var profile = ServiceLocator.Locate<UserController>().CurrentProfile;

			_parentActivity.ShowProfileDetail(ProfileUtils.ToWebProfile(profile, null), null, BaseActivity.ProfileDetailRequest);
		}

		/// <summary>
		/// Returns true when there is no list or adapter. With 10 items and item 9 visible, 9 &gt;=
		/// 9 is true. On an empty list the last visible position is -1, and -1 &gt;= -1 is also
		/// true.
		/// </summary>
		bool IsLastItemVisible()
		{
			if (_recyclerView == null || _adapter == null) return true;

			int lastitem = _recyclerViewLayoutManager.ItemCount;
			return _recyclerViewLayoutManager.FindLastVisibleItemPosition() >= lastitem - 1;
		}

		/// <summary>
		/// Does nothing on an empty list.
		/// </summary>
		void ScrollToEnd()
		{
			if (_recyclerViewLayoutManager.ItemCount > 0)
			{
				_recyclerViewLayoutManager.ScrollToPosition(_recyclerViewLayoutManager.ItemCount - 1);
			}
		}

		/// <summary>
		/// Ignored when the fragment is not active. A dislike disables the input, turns a
		/// break-up's false unmatched_profile into true, and finishes the activity.
		/// </summary>
		void OnUserRated(WebProfile profile, WebRatingAction action)
		{
			if (!IsActive)
			{
				return;
			}
			_parentActivity.ResultIntent.PutExtra("user_rating", action.Rating.Serialize());
			_parentActivity.FinishResult = Result.Ok;

			if (!action.Rating.Rating)
			{
				DisableChat();

				if (!_parentActivity.ResultIntent.GetBooleanExtra("unmatched_profile", true))
				{
					_parentActivity.ResultIntent.PutExtra("unmatched_profile", true);
				}
				_parentActivity.Finish();				
			}
		}

		/// <summary>
		/// When the profile-detail screen returns Ok with a dislike, all of its extras are copied
		/// onto this activity's result before finishing, so the outcome is passed on.
		/// </summary>
		private void OnProfileDetailReturn(Result resultCode, Intent data)
		{
			if (resultCode == Result.Ok && data != null)
			{
				var rating = WebUserRating.Deserialize(data.GetStringExtra("user_rating"));

				if (!rating.Rating)
				{
					_parentActivity.ResultIntent.PutExtras(data.Extras);
					_parentActivity.FinishResult = Result.Ok;
					_parentActivity.Finish();				
				}
			}
		}

		/// <summary>
		/// Runs as async void, so its outcome is not awaited by RestoreViewModel. It assigns the
		/// chat only if none has been set in the meantime.
		/// </summary>
		async void RefreshForChat()
		{
			await ServiceLocator.Locate<ChatService>().Refresh();
			var chat = ServiceLocator.Locate<ChatService>().GetChat(Arguments.GetString(CHAT_ARG));

			if (chat == null)
			{
				_parentActivity.SetResult(Result.Canceled);
				_parentActivity.ResultIntent.PutExtra("error_no_chat", true);
				_parentActivity.Finish();
			}
			else if (ViewModel.Chat == null)
			{
				ViewModel.Chat = chat;
				if (_adapter != null)
				{
					_adapter.NotifyDataSetChanged();
				}
			}
		}

		void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			_sendButton.Enabled = ViewModel.CanSendMessage(e.Text.ToString());
		}

		void OnScrollChanged(object sender, EventArgs e)
		{
			_scrolledToEnd = IsLastItemVisible();
		}

		void DisableChat()
		{
			_sendButton.Enabled = false;
			_chatInput.Enabled = false;
		}

		/// <summary>
		/// Hides progress and re-enables sending whether or not the send worked. The text is
		/// cleared only on success, so a failed message stays in the box.
		/// </summary>
		void OnMessageSent(bool success)
		{
			_progressBar.Visibility = ViewStates.Gone;
			_sendButton.Enabled = true;
			if (success)
			{
				_chatInput.Text = "";
			}
		}

		/// <summary>
		/// The button stays disabled from here until OnMessageSent reports back.
		/// </summary>
		[InjectOnClick(Resource.Id.chat_send_button)]
		protected void OnClickSend(object sender, EventArgs e)
		{
			if (ViewModel.CanSendMessage(_chatInput.Text))
			{
				_progressBar.Visibility = ViewStates.Visible;
				_sendButton.Enabled = false;
				ViewModel.SendChatMessage(_chatInput.Text);
			}
		}
	}
}
