// Stand-in for the Android Support library v7 AppCompat (Xamarin.Android.Support.v7.AppCompat): AppCompatActivity
// with its support action bar, ActionBar, AlertDialog with its Builder, AppCompatDialog, ContextThemeWrapper and
// the AppCompat widgets (Toolbar, SwitchCompat, AppCompatImageView ...).
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		public ActionBar SupportActionBar { get; private set; }

		/// <summary>The toolbar becomes the action bar: its title and the options menu go to it.</summary>
		public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
		{
			// Unlike AppCompat, which throws IllegalStateException when the activity's window
			// decor already supplies an action bar, this stub sets the toolbar as the action bar
			// without that check.
			SupportActionBar = toolbar == null ? null : new ActionBar(this, toolbar);
			InvalidateOptionsMenu();
		}
	}

	/// <summary>The action bar shown by a Toolbar.</summary>
	public class ActionBar : Java.Lang.Object
	{
		readonly Activity _activity;
		readonly Android.Support.V7.Widget.Toolbar _toolbar;

		internal ActionBar(Activity activity, Android.Support.V7.Widget.Toolbar toolbar)
		{
			_activity = activity;
			_toolbar = toolbar;
		}

		public string Title
		{
			get { return _toolbar.Title; }
			set { _toolbar.Title = value; }
		}

		public void SetDisplayShowTitleEnabled(bool showTitle)
		{
			_toolbar.ShowsTitle = showTitle;
		}

		public void InvalidateOptionsMenu()
		{
			_activity.InvalidateOptionsMenu();
		}
	}

	public class AppCompatDialog : Dialog
	{
		public AppCompatDialog(Context context) : base(context)
		{
		}

		public AppCompatDialog(Context context, int theme) : base(context, theme)
		{
		}
	}

	public class AlertDialog : AppCompatDialog
	{
		protected AlertDialog(Context context) : base(context)
		{
		}

		public class Builder : Java.Lang.Object
		{
			readonly Context _context;
			readonly AlertParams _params = new AlertParams();

			public Builder(Context context)
			{
				_context = context;
			}

			/// <summary>
			/// The theme id is ignored here, so the dialog uses the plain context. AppCompat's
			/// Builder resolves this theme and builds the dialog in it.
			/// </summary>
			public Builder(Context context, int themeResId) : this(context)
			{
			}

			public Builder SetTitle(string title)
			{
				_params.Title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				_params.Message = message;
				return this;
			}

			public Builder SetView(Android.Views.View view)
			{
				_params.View = view;
				return this;
			}

			public Builder SetCancelable(bool cancelable)
			{
				_params.Cancelable = cancelable;
				return this;
			}

			public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
			{
				_params.OnDismiss = listener;
				return this;
			}

			public Builder SetItems(string[] items, IDialogInterfaceOnClickListener listener)
			{
				_params.Items = items;
				_params.OnItemClick = AlertParams.Listener(listener);
				return this;
			}

			public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener)
			{
				_params.SetButton((int)DialogButtonType.Positive, text, AlertParams.Listener(listener));
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				_params.SetButton((int)DialogButtonType.Positive, text, AlertParams.Handler(handler));
				return this;
			}

			public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener)
			{
				_params.SetButton((int)DialogButtonType.Negative, text, AlertParams.Listener(listener));
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				_params.SetButton((int)DialogButtonType.Negative, text, AlertParams.Handler(handler));
				return this;
			}

			public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener)
			{
				_params.SetButton((int)DialogButtonType.Neutral, text, AlertParams.Listener(listener));
				return this;
			}

			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				_params.SetButton((int)DialogButtonType.Neutral, text, AlertParams.Handler(handler));
				return this;
			}

			public AlertDialog Create()
			{
				var dialog = new AlertDialog(_context);
				_params.Apply(dialog);
				return dialog;
			}

			public AlertDialog Show()
			{
				var dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}
}

namespace Android.Support.V7.View
{
	public class ContextThemeWrapper : ContextWrapper
	{
		/// <summary>
		/// The theme id is dropped here, so the wrapper gives the base context's theme. AppCompat's
		/// ContextThemeWrapper applies this theme when its theme is requested.
		/// </summary>
		public ContextThemeWrapper(Context @base, int themeResId) : base(@base)
		{
		}
	}
}

namespace Android.Support.V7.Widget
{
	/// <summary>An app bar: a title (and, as the support action bar, the activity's options menu).</summary>
	public class Toolbar : ViewGroup
	{
		public Toolbar(Context context) : base(context)
		{
		}

		public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public string Title { get; set; }

		/// <summary>Whether the title text is shown.</summary>
		public bool ShowsTitle { get; set; } = true;
	}

	public class SwitchCompat : CompoundButton
	{
		public SwitchCompat(Context context) : base(context)
		{
		}

		public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class AppCompatImageView : ImageView
	{
		public AppCompatImageView(Context context) : base(context)
		{
		}

		public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		protected AppCompatImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
