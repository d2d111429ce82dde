using Android.Support.V4.App;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.Interfaces;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// The tabs of the main screen, in the order Checkins, Chat, Profile, Settings.
	/// </summary>
	public class ViewPagerAdapter : FragmentPagerAdapter
	{
		/// <summary>
		/// The values double as the request codes of screens opened from a tab, so that their
		/// results come back through BaseActivity: a profile opened from the check-ins returns
		/// as ProfileDetailRequest, a chat as ChatRequest. They are not tab positions.
		/// </summary>
		public enum MainTabs
		{
			Checkins = BaseActivity.ProfileDetailRequest,
			Chat = BaseActivity.ChatRequest,
			Profile = 4,
			Settings = 5
		}

		public static readonly MainTabs[] TabOrder = { MainTabs.Checkins, MainTabs.Chat, MainTabs.Profile, MainTabs.Settings };

		readonly BaseToolbarFragment[] _fragments;

		public ViewPagerAdapter(FragmentManager fragmentManager) : base(fragmentManager)
		{
			_fragments = new BaseToolbarFragment[] { new TimelineFragment(), new ChatOverviewFragment(), new UserProfileDetailFragment(), new SettingsFragment() };
		}

		public override int Count => _fragments.Length;

		public override Fragment GetItem(int position)
		{
			return _fragments[position];
		}

		/// <summary>
		/// The fragment of a tab, for its icons and its selection.
		/// </summary>
		public BaseToolbarFragment GetTab(int position)
		{
			return _fragments[position];
		}

		public static int PositionOf(MainTabs tab)
		{
			return System.Array.IndexOf(TabOrder, tab);
		}
	}
}
