/*
 * Presents the user's chats as a tab, with an empty-state title, message and image shown whenever
 * the chat list has no entries. The adapter and the view-model subscriptions are set up once in
 * OnCreate. Chat-list and unread-count changes are marshalled to the UI thread before they reach
 * the adapter. The tab icon reflects ChatService's unread flag, and the chat list refreshes each
 * time the tab becomes visible.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using GalviLor.ServiceLocator;

namespace Zalvidor.Droid.Fragments
{
	public class ChatOverviewFragment : BaseToolbarFragment, TabLayoutTab
	{
		protected RecyclerView.LayoutManager _recyclerViewLayoutManager;
		protected ChatAdapter _adapter;

		[Cheeseknife.InjectView(Resource.Id.list_view)]
		protected RecyclerView _recyclerView;
		[Cheeseknife.InjectView(Resource.Id.chats_empty_title)]
		protected TextView _chatsEmptyTitle;
		[Cheeseknife.InjectView(Resource.Id.chats_empty_message)]
		protected TextView _chatsEmptyMessage;
		[Cheeseknife.InjectView(Resource.Id.chats_empty_image)]
		protected ImageView _chatsEmptyImage;

		public override string Title => Strings.ChatTitle;
		public override int LayoutRes => Resource.Layout.fragment_chat;

		/// <summary>
		/// Looked up through the service locator on every read, so the icon follows the unread
		/// state at the moment the tab asks.
		/// </summary>
		public int SelectedIconRes => ServiceLocator.Locate<ChatService>().HasUnreadMessages ? Resource.Drawable.icon_chat_notification_selected : Resource.Drawable.icon_chat_default_selected;
		public int UnSelectedIconRes => ServiceLocator.Locate<ChatService>().HasUnreadMessages ? Resource.Drawable.icon_chat_notification_unselected : Resource.Drawable.icon_chat_default_unselected;

		protected ChatOverViewModel ViewModel
		{
			get => _viewModel as ChatOverViewModel;
			set => _viewModel = value;
		}

		public override bool UserVisibleHint
		{
			get => base.UserVisibleHint;
			// Becoming visible asks the model to refresh before the base stores the flag. Before a
			// view model is restored, nothing is refreshed.
			set
			{
				if( ViewModel != null & value == true )
				{
					ViewModel.TryRefresh();
				}
				
				base.UserVisibleHint = value;
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_adapter = new ChatAdapter(ViewModel);

			// Subscribed for the fragment's whole life; all three are removed in OnDestroy.
			ViewModel.UnreadMessageCountChangedEvent += OnUnreadMessageCountChanged;
			ViewModel.ActiveChatsChangedEvent += OnActiveChatsChanged;
			ViewModel.ChatClickAction += OnChatClicked;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			_recyclerViewLayoutManager = new LinearLayoutManager(inflater.Context, LinearLayoutManager.Vertical, false);
			_recyclerView.SetLayoutManager(_recyclerViewLayoutManager);

			var decoration = new RecyclerViewDivider(Resource.Dimension.RecyclerViewDividerHeight);
			// The chained assignment sets both SkipFirst and SkipLast to 1.
			decoration.SkipFirst = decoration.SkipLast = 1;
			decoration.DrawableResource = Resource.Drawable.ListDividerChats;

			_recyclerView.AddItemDecoration(decoration);
			_recyclerView.SetAdapter(_adapter);

			_chatsEmptyTitle.Text = Strings.ChatEmptyTitle;
			_chatsEmptyMessage.Text = Strings.ChatEmptyMessage;

			// The nested assignments give all three empty-state views the same value: Gone when
			// there is at least one chat, Visible when the count is 0.
			_chatsEmptyTitle.Visibility = (_chatsEmptyMessage.Visibility = (_chatsEmptyImage.Visibility = ViewModel.Chats.Count > 0 ? ViewStates.Gone : ViewStates.Visible));

			return view;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			ViewModel.UnreadMessageCountChangedEvent -= OnUnreadMessageCountChanged;
			ViewModel.ActiveChatsChangedEvent -= OnActiveChatsChanged;
			ViewModel.ChatClickAction -= OnChatClicked;
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			ViewModel = GetViewModelFromSavedState<ChatOverViewModel>(savedInstanceState);
		}

		void OnUnreadMessageCountChanged(Chat changedChat, int oldCount, int newCount)
		{
			// The adapter is touched only on the UI thread, so the update is posted there.
			_parentActivity.RunOnUiThread(() =>
			{
				_adapter.OnUnreadMessageCountChanged(changedChat, oldCount, newCount);
			});
		}

		void OnActiveChatsChanged(IList<Chat> list, ListChange change, int fromIndex, int toIndex)
		{
			_parentActivity.RunOnUiThread(() =>
			{
				_adapter.OnActiveChatsChanged(list, change, fromIndex, toIndex);

				// On the UI thread too, once the adapter has applied the change.
				_chatsEmptyTitle.Visibility = (_chatsEmptyMessage.Visibility = (_chatsEmptyImage.Visibility = ViewModel.Chats.Count > 0 ? ViewStates.Gone : ViewStates.Visible));
			});
		}

		void OnChatClicked(Chat chat)
		{
			// As with the in-app alerts, a chat without the other profile has no chat screen to open.
			var activity = _parentActivity as MainActivity;
			if (chat.OtherProfile != null)
			{
				// Converts the stored profile to a WebProfile and opens the chat with the Chat tab
				// index.
				activity.ShowChat(chat.OtherProfile.ToWebProfile(), (int)ViewPagerAdapter.MainTabs.Chat);
			}
		}
	}
}
