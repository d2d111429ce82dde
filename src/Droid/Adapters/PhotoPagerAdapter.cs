/*
 * A ViewPager adapter that shows one page per entry in the view model's ProfileImages. Each page
 * is a bare ImageView, created when the pager asks for it and loaded by Picasso from the image's
 * fullscreen URL. A tap on a page asks the view model to show that image's original URL full
 * screen. Each view doubles as its page's key, which DestroyItem and IsViewFromObject rely on.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using Zalvidor.ViewModel;

namespace Zalvidor.Droid.Adapters
{
	/// <summary>
	/// The profile's pictures, one page each; tapping a page shows that picture full screen.
	/// </summary>
	public class PhotoPagerAdapter : PagerAdapter
	{
		readonly Context _context;
		readonly BaseProfileDetailViewModel _viewModel;

		public PhotoPagerAdapter(Context context, BaseProfileDetailViewModel viewModel)
		{
			_context = context;
			_viewModel = viewModel;
		}

		/// <summary>
		/// Read live from the view model, so after ProfileImages changes the pager only notices
		/// once NotifyDataSetChanged is called.
		/// </summary>
		public override int Count => _viewModel.ProfileImages.Length;

		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			var image = _viewModel.ProfileImages[position];
			var imageView = new ImageView(_context);
			// The lambda captures this page's image, so each page opens its own original.
			imageView.Click += (sender, e) => _viewModel.ShowFullScreenPhotoForUrl(image.OriginalUrl);

			// Loads asynchronously; the same placeholder shows while loading and when the load
			// fails.
			Picasso.With(_context)
				.Load(image.FullscreenUrl)
				.Placeholder(Resource.Drawable.no_image_placeholder)
				.Error(Resource.Drawable.no_image_placeholder)
				.Into(imageView);

			container.AddView(imageView);
			// Returning the view itself makes it the page's key object.
			return imageView;
		}

		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			container.RemoveView((View)objectValue);
		}

		public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
		{
			return view == objectValue;
		}
	}
}
