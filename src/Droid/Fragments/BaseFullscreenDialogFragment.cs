/*
 * Makes a dialog fragment draw without the standard dialog frame, in a theme that subclasses can
 * replace by overriding ThemeRes. The style is set in OnCreate, before the dialog is created, so
 * it takes effect.
 */
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.Activities;
using Strings = Zalvidor.Resources.Strings;
using Android.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V4.App;
using Android.Graphics;
using GalviLor.Droid.Fonts;
using Android.Support.Design.Widget;

namespace Zalvidor.Droid.Fragments
{
	public abstract class BaseFullscreenDialogFragment : BaseDialogFragment
	{
		public virtual int ThemeRes => Resource.Style.ThemeOverlay_AppCompat_Dialog_Alert;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetStyle(StyleNoFrame, ThemeRes);
		}


	}
}
