/*
 * Adds a shared toolbar to fragments that derive from it. Once the base view is created, the
 * injected toolbar becomes the activity's support action bar. The fragment's Title then goes into
 * a custom title view if the layout has one, or into the action bar's own title if it does not.
 */
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using GalviLor.Droid.Fonts;

using Zalvidor.Droid.Activities;
using Zalvidor.Resources;

namespace Zalvidor.Droid.Fragments
{
	/// <summary>
	/// Android base class for toolbar fragments
	/// </summary>
	public abstract class BaseToolbarFragment : BaseFragment
	{
		protected ActionBar _actionBar;

		[InjectView(Resource.Id.appBarLayout)]
		protected AppBarLayout _appBarLayout;

		[InjectView(Resource.Id.toolbar)]
		protected Android.Support.V7.Widget.Toolbar _toolbar;

		[InjectView(Resource.Id.toolbar_title)]
		protected FontTextView _toolbarTitle;

		[InjectView(Resource.Id.progressBar)]
		protected ProgressBar _progressBar;

		#region BaseFragment

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			View rootView = base.OnCreateView(inflater, container, savedInstanceState);

			// Must run before SupportActionBar is read, so that the returned action bar wraps this
			// fragment's toolbar.
			_parentActivity.SetSupportActionBar(_toolbar);
			_actionBar = _parentActivity.SupportActionBar;
			// With a custom title view, the built-in title is hidden so the title is not shown
			// twice.
			if (_toolbarTitle != null)
			{
				_toolbarTitle.Text = this.Title;
				_actionBar.SetDisplayShowTitleEnabled(false);
			}
			else
			{
				_actionBar.SetDisplayShowTitleEnabled(true);
				_actionBar.Title = this.Title;
			}

			return rootView;
		}

		#endregion

		/// <summary>
		/// Called when a tab has been selected, in the tab bar.
		/// </summary>
		public virtual void OnTabSelected()
		{
		}
	}
}
