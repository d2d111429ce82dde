using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using GalviLor.ServiceLocator;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Model;
using Zalvidor.Services;

namespace Zalvidor.Droid.Activities
{
	/// <summary>
	/// The main screen: the check-ins, chat, profile and settings tabs. It also carries out what a
	/// tapped notification asks for, and leaves for the login screen once the user is logged out.
	/// </summary>
	[Activity(Label = "Zalvidor", Theme = "@style/Theme.Zalvidor", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
	public class MainActivity : BaseActivity
	{
		/// <summary>
		/// Intent extras: a SystemNotificationAction as an int, and the UUID it is about.
		/// </summary>
		public const string ACTION = "Zalvidor.Droid.Activities.MainActivity.Action";
		public const string ID = "Zalvidor.Droid.Activities.MainActivity.Id";

		/// <summary>
		/// The results of the check-in screen (CheckinRequest) and of the picture editor
		/// (EditUserPicturesRequest).
		/// </summary>
		public event Action<Result, Intent> OnCheckinDone;
		public event Action<Result, Intent> OnEditPicturesReturn;

		ViewPager _viewPager;
		TabLayout _tabLayout;
		ViewPagerAdapter _adapter;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.activity_main);

			_viewPager = FindViewById<ViewPager>(Resource.Id.view_pager);
			_tabLayout = FindViewById<TabLayout>(Resource.Id.tab_layout);

			_adapter = new ViewPagerAdapter(SupportFragmentManager);
			_viewPager.Adapter = _adapter;
			// Every tab keeps its view: a tab's fragment adds its list header only once.
			_viewPager.OffscreenPageLimit = _adapter.Count - 1;
			_tabLayout.SetupWithViewPager(_viewPager);
			_tabLayout.TabSelected += OnTabSelected;
			UpdateTabIcons();

			// Removed in OnDestroy; the services outlive this screen.
			ServiceLocator.Locate<UserController>().IsLoggedInChangedEvent += OnIsLoggedInChanged;
			ServiceLocator.Locate<ChatService>().UnreadMessageCountChangedEvent += OnUnreadMessageCountChanged;

			if (!ServiceLocator.Locate<UserController>().IsLoggedIn)
			{
				OnIsLoggedInChanged(false);
				return;
			}

			HandleAction(Intent);
		}

		protected override void OnDestroy()
		{
			ServiceLocator.Locate<UserController>().IsLoggedInChangedEvent -= OnIsLoggedInChanged;
			ServiceLocator.Locate<ChatService>().UnreadMessageCountChangedEvent -= OnUnreadMessageCountChanged;

			base.OnDestroy();
		}

		public void DoCheckin()
		{
			StartActivityForResult(new Intent(this, typeof(CheckInActivity)), CheckinRequest);
		}

		public void ShowEditUserPictures()
		{
			StartActivityForResult(new Intent(this, typeof(EditPicturesActivity)), EditUserPicturesRequest);
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			switch (requestCode)
			{
				case CheckinRequest:
					OnCheckinDone?.Invoke(resultCode, data);
					break;
				case EditUserPicturesRequest:
					OnEditPicturesReturn?.Invoke(resultCode, data);
					break;
				default:
					base.OnActivityResult(requestCode, resultCode, data);
					break;
			}
		}

		/// <summary>
		/// Carries out the action of a tapped notification, or of the last onboarding page.
		/// </summary>
		void HandleAction(Intent intent)
		{
			if (intent == null || !intent.HasExtra(ACTION))
			{
				return;
			}

			switch ((SystemNotificationAction)intent.GetIntExtra(ACTION, 0))
			{
				case SystemNotificationAction.ViewChat:
					var userUUID = intent.GetStringExtra(ID);
					if (userUUID != null)
					{
						ShowChat(userUUID);
					}
					break;
				case SystemNotificationAction.ViewChatOverview:
					_tabLayout.GetTabAt(ViewPagerAdapter.PositionOf(ViewPagerAdapter.MainTabs.Chat)).Select();
					break;
				case SystemNotificationAction.InterestingPlace:
					DoCheckin();
					break;
				case SystemNotificationAction.OpenLocationSetting:
					// The answer arrives in OnRequestPermissionsResult, which starts tracking.
					PermissionsImplementation.Current.RequestPermissionsAsync(Permission.Location);
					break;
			}
		}

		void OnTabSelected(object sender, TabLayout.TabSelectedEventArgs e)
		{
			UpdateTabIcons();
			_adapter.GetTab(e.Tab.Position).OnTabSelected();
		}

		/// <summary>
		/// The chat tab's icons show whether messages are unread, so they follow the unread count.
		/// </summary>
		void OnUnreadMessageCountChanged(Chat chat, int oldCount, int newCount)
		{
			RunOnUiThread(UpdateTabIcons);
		}

		void UpdateTabIcons()
		{
			for (int i = 0; i < _adapter.Count; i++)
			{
				var tab = (TabLayoutTab)_adapter.GetTab(i);
				_tabLayout.GetTabAt(i).SetIcon(i == _viewPager.CurrentItem ? tab.SelectedIconRes : tab.UnSelectedIconRes);
			}
		}

		void OnIsLoggedInChanged(bool loggedIn)
		{
			if (!loggedIn)
			{
				RunOnUiThread(() =>
				{
					((App)ServiceLocator.Locate<Context>()).ReturnToLoginActivity();
					Finish();
				});
			}
		}
	}
}
