/*
 * Base for the app's fragments: each subclass restores its view model in OnCreate, and
 * OnSaveInstanceState writes it back to the bundle as a string. The layout comes from LayoutRes
 * and its views are bound by Cheeseknife. While the fragment is resumed it listens for chat events
 * and turns them into in-app notifications, which appear only when the fragment is visible and the
 * message came from the other user. While the view exists, view-model errors are shown as alerts.
 * An app-update error offers a way to the store.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Utils;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using GalviLor.ServiceLocator;
using Uri = Android.Net.Uri;
using Message = Zalvidor.Model.Message;

namespace Zalvidor.Droid.Fragments
{
	public abstract class BaseFragment : Android.Support.V4.App.Fragment
	{
		/// <summary>
		/// GetViewModelFromSavedState reads the view model's serialized string from the bundle
		/// under this key, and OnSaveInstanceState writes it under the same key.
		/// </summary>
		protected const string KEY_VIEWMODEL_STATE = "view_model_state";

		protected View _layout;

		protected BaseActivity _parentActivity;
		protected BaseViewModel _viewModel;

		public abstract string Title { get; }
		public abstract int LayoutRes { get; }

		/// <summary>
		/// True from OnCreateView until OnDestroyView. Async callbacks check it so they leave the
		/// views alone once the view is gone.
		/// </summary>
		public bool IsActive { get; private set; }
		protected abstract void RestoreViewModel(Bundle savedInstanceState);

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			// Stays null when the host activity is not a BaseActivity. Alerts, chat navigation and
			// the store intent all go through this reference.
			_parentActivity = Activity as BaseActivity;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Runs before any view exists, so _viewModel is already set when OnViewCreated
			// attaches the exception handler.
			RestoreViewModel(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflates with no parent, and the fragment manager attaches the view. Inject then
			// fills the [InjectView] fields, so subclasses can use them only after this base call
			// returns.
			_layout = inflater.Inflate(LayoutRes, null);
			Cheeseknife.Inject(this, _layout);
			IsActive = true;
			return _layout;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			if (_viewModel != null)
			{
				// Removed again in OnDestroyView, so errors reach this fragment only while its
				// view exists.
				_viewModel.ExceptionHandler += HandleException;
			}
		}

		public override void OnResume()
		{
			base.OnResume();

			// Handlers are added here and removed in OnPause, so only resumed fragments receive
			// chat events. Each handler also checks UserVisibleHint.
			var chatService = ServiceLocator.Locate<ChatService>();
			chatService.ReceivedMatchEvent += OnReceivedMatch;
			chatService.ReceivedUnMatchEvent += OnReceivedUnMatch;
			chatService.ReceivedSuperLikeEvent += OnReceivedSuperLike;
			chatService.ReceivedSuperLikeIgnoredEvent += OnReceivedSuperLikeIgnored;
			chatService.ChatMessageAddedEvent += OnChatMessageAdded;
		}

		public virtual void OnBackPressed()
		{
		}

		public override void OnPause()
		{
			base.OnPause();
			var chatService = ServiceLocator.Locate<ChatService>();
			chatService.ReceivedMatchEvent -= OnReceivedMatch;
			chatService.ReceivedUnMatchEvent -= OnReceivedUnMatch;
			chatService.ReceivedSuperLikeEvent -= OnReceivedSuperLike;
			chatService.ReceivedSuperLikeIgnoredEvent -= OnReceivedSuperLikeIgnored;
			chatService.ChatMessageAddedEvent -= OnChatMessageAdded;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			if (_viewModel != null)
			{
				// Read back by GetViewModelFromSavedState when the fragment is recreated. Nothing
				// is written when there is no view model.
				outState.PutString(KEY_VIEWMODEL_STATE, _viewModel.Serialize());
			}
		}

		public override void OnDestroyView()
		{
			if (_viewModel != null)
			{
				_viewModel.ExceptionHandler -= HandleException;
			}
			IsActive = false;
			base.OnDestroyView();
		}

		private void OpenStore()
		{
			Intent intent;

			var appPackageName = Context.PackageName;
			// Tries the store app's market URI first. If no activity can handle it, StartActivity
			// throws ActivityNotFoundException and the web store page is opened instead.
			try
			{
				intent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + appPackageName));
				intent.AddFlags(ActivityFlags.NewTask);
				_parentActivity.StartActivity(intent);
			}
			catch (ActivityNotFoundException)
			{
				intent = new Intent(Intent.ActionView, Uri.Parse("http://play.google.com/store/apps/details?id=" + appPackageName));
				intent.AddFlags(ActivityFlags.NewTask);
				_parentActivity.StartActivity(intent);
			}
		}

		protected T GetViewModelFromSavedState<T>(Bundle savedInstanceState) where T : BaseViewModel, new()
		{
			// With a null bundle or no saved key, the caller gets a fresh default view model.
			if (savedInstanceState != null && savedInstanceState.ContainsKey(KEY_VIEWMODEL_STATE))
			{
				return BaseViewModel.Deserialize<T>(savedInstanceState.GetString(KEY_VIEWMODEL_STATE));
			}
			return new T();
		}

		protected virtual void HandleException(Exception e)
		{
			// Errors are dropped while the fragment is not visible to the user, so hidden tabs
			// raise no alerts.
			if (UserVisibleHint)
			{
				// Only a server error with the app-update code gets the extra callback that opens
				// the store.
				if (e is WebApiServerException && (e as WebApiServerException).ErrorCode == ErrorCodes.AppUpdateRequired)
				{
					ViewUtils.ShowAlert(_parentActivity, e, null, null, _ => OpenStore());
				}
				else
				{
					ViewUtils.ShowAlert(_parentActivity, e, null, null);
				}
			}
		}

		protected virtual void OnReceivedMatch(Message message, Profile profile)
		{
			// Skips echoes of the user's own actions, where the sender is the current user.
			if (!UserVisibleHint || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}

			// With no profile, the notification is shown without a picture.
			string photo = null;
			if (profile != null)
			{
				photo = profile.ToWebProfile().MainPictureThumbnailUrl;
			}
			var notification = new InAppNotification(InAppNotificationStyle.Special, Strings.MatchNotificationText, photo);
			notification.ClickEvent += () =>
			{
				// Without a profile there is no chat to open.
				if (profile != null)
				{
					_parentActivity.ShowChat(profile.ToWebProfile(), BaseActivity.ChatRequest);
				}
			};
			ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
		}

		protected virtual void OnReceivedUnMatch(Message message, Profile profile)
		{
			if (!UserVisibleHint || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}

			string photo = null;
			if (profile != null)
			{
				photo = profile.ToWebProfile().MainPictureThumbnailUrl;
			}
			var notification = new InAppNotification(InAppNotificationStyle.Special, Strings.UnmatchNotificationText, photo);
			notification.ClickEvent += () =>
			{
			};
			ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
		}

		protected virtual void OnReceivedSuperLike(Message message, Profile profile)
		{
			if (!UserVisibleHint || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}

			string photo = null;
			if (profile != null)
			{
				photo = profile.ToWebProfile().MainPictureThumbnailUrl;
			}
			// With a null profile, profile?.FirstName passes null, and string.Format puts an empty
			// string in its place.
			var notification = new InAppNotification(InAppNotificationStyle.Special, string.Format(Strings.Culture, Strings.SuperLikeNotificationTextFormat, profile?.FirstName), photo);
			notification.ClickEvent += () =>
			{
				if (profile != null)
				{
					_parentActivity.ShowChat(profile.ToWebProfile(), BaseActivity.ChatRequest);
				}
			};
			ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
		}

		protected virtual void OnReceivedSuperLikeIgnored(Message message, Profile profile)
		{
			if (!UserVisibleHint || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}

			string photo = null;
			if (profile != null)
			{
				photo = profile.ToWebProfile().MainPictureThumbnailUrl;
			}
			var notification = new InAppNotification(InAppNotificationStyle.Special, string.Format(Strings.Culture, Strings.SuperLikeIgnoredNotificationTextFormat, profile?.FirstName), photo);
			notification.ClickEvent += () =>
			{
			};
			ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
		}

		protected virtual void OnChatMessageAdded(Chat chat, Message message)
		{
			// Same filter as the match handlers: the fragment must be visible and the message must
			// come from the other user.
			if (!UserVisibleHint || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}

			string photo = null;
			// The thumbnail comes from the other participant of the chat, not from the sender
			// field of the message.
			if (chat.OtherProfile != null)
			{
				photo = chat.OtherProfile.ToWebProfile().MainPictureThumbnailUrl;
			}
			var notification = new InAppNotification(InAppNotificationStyle.Special, Strings.MessageNotificationText, photo);
			notification.ClickEvent += () =>
			{
				// The tap opens a chat with the other party of the conversation, when it is known.
				if (chat.OtherProfile != null)
				{
					_parentActivity.ShowChat(chat.OtherProfile.ToWebProfile(), BaseActivity.ChatRequest);
				}
			};
			ServiceLocator.Locate<IInAppNotificationService>().Show(this, notification);
		}

		protected void OnShowFullScreenPhotoForUrl(string url)
		{
			// The photo dialog opens only for the fragment the user can see.
			if (UserVisibleHint)
			{
				ViewUtils.ShowFullScreenPhotoDialog(url, _parentActivity);
			}
		}
	}
}
