/*
 * Base for the app's dialog fragments: subclasses supply a layout and a title, and the base
 * inflates the layout, injects the annotated view fields and, when a toolbar was injected,
 * installs it as the host activity's support action bar. OnAttach stores the host as a
 * BaseActivity, and OnCreateView relies on that, which the Android lifecycle order provides.
 * Subscribers to IsDismissed are told after the dialog closes.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Strings = Zalvidor.Resources.Strings;
using Android.Content;
using GalviLor.Droid.Fonts;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace Zalvidor.Droid.Fragments
{
	public abstract class BaseDialogFragment : DialogFragment
	{
		public event Action IsDismissed;

		protected View _layout;
		protected BaseActivity _parentActivity;
		protected ActionBar _actionBar;

		#region Properties

		[InjectView(Resource.Id.toolbar)]
		protected Toolbar _toolbar;
		[InjectView(Resource.Id.toolbarTitle)]
		protected FontTextView _toolbarTitle;
		[InjectView(Resource.Id.progressBar)]
		protected ProgressBar _progressBar;

		public abstract string Title { get; }
		public abstract int LayoutRes { get; }
		#endregion

		#region Lifecycle methods

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_layout = inflater.Inflate(LayoutRes, null);
			Cheeseknife.Inject(this, _layout);

			// Without an injected toolbar the action bar is left alone and _actionBar stays null.
			if (_toolbar != null)
			{
				_parentActivity.SetSupportActionBar(_toolbar);

				_actionBar = _parentActivity.SupportActionBar;

				// A layout with its own title view shows the title there and hides the action
				// bar's built-in title; otherwise the built-in title shows it.
				if (_toolbarTitle != null)
				{
					_toolbarTitle.Text = Title;
					_actionBar.SetDisplayShowTitleEnabled(false);
				}
				else
				{
					_actionBar.SetDisplayShowTitleEnabled(true);
					_actionBar.Title = Title;
				}
			}

			return _layout;
		}

		public override void OnAttach(Context context)
		{
			base.OnAttach(context);
			_parentActivity = Activity as BaseActivity;
		}

		public override void OnDismiss(IDialogInterface dialog)
		{
			base.OnDismiss(dialog);

			if (IsDismissed != null)
			{
				IsDismissed();
			}
		}

		#endregion
	}
}
