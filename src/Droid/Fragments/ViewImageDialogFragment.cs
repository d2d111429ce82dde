/*
 * Full-screen dialog that shows one image, loaded by Picasso from a path given to NewInstance. The
 * path is stored in the fragment arguments, read in OnCreate and loaded in OnCreateView once the
 * image view has been injected. The theme override is applied by the base class's OnCreate.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using GalviLor.Droid.Fonts;
using Zalvidor.Droid.Activities;
using Square.Picasso;
using Strings = Zalvidor.Resources.Strings;

namespace Zalvidor.Droid.Fragments
{
	public class ViewImageDialogFragment : BaseFullscreenDialogFragment
	{
		/// <summary>
		/// A null title leaves the toolbar or action bar title empty.
		/// </summary>
		public override string Title => null;
		public override int ThemeRes => Resource.Style.FullScreenDialogTheme;
		public override int LayoutRes => Resource.Layout.dialog_view_image;

		private const string ArgImagePath = "image-path";
		private string _imagePath;

		#region Properties
		[InjectView(Resource.Id.userImage)]
		private ImageView _imageView;
		#endregion

		#region Lifecycle methods

		public static ViewImageDialogFragment NewInstance(string imagePath)
		{
			var newFragment = new ViewImageDialogFragment();

			var arguments = new Bundle();
			arguments.PutString(ArgImagePath, imagePath);

			newFragment.Arguments = arguments;

			return newFragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			_imagePath = Arguments.GetString(ArgImagePath);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var retval = base.OnCreateView(inflater, container, savedInstanceState);

			Picasso.With(retval.Context).Load(_imagePath).Into(_imageView);

			return retval;
		}

		#endregion
	}
}
