using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using Zalvidor.Services;

namespace Zalvidor.Droid.Services
{
	/// <summary>
	/// Shows an in-app notification as a banner on top of the asking fragment's view, for the
	/// notification's duration. Tapping the banner clicks the notification and hides it.
	/// </summary>
	public class AndroidInAppNotificationService : IInAppNotificationService
	{
		/// <summary>
		/// The host is the fragment that asks; without a view it shows nothing.
		/// </summary>
		public async void Show(object host, InAppNotification notification)
		{
			var container = (host as Android.Support.V4.App.Fragment)?.View as ViewGroup;
			if (container == null)
			{
				return;
			}

			var banner = LayoutInflater.From(container.Context).Inflate(Resource.Layout.in_app_notification, container, false);
			banner.FindViewById<TextView>(Resource.Id.in_app_notification_text).Text = notification.Text;

			// Special notifications (matches, super likes, messages) show the other profile's
			// picture.
			var imageView = banner.FindViewById<ImageView>(Resource.Id.in_app_notification_image);
			if (notification.Style == InAppNotificationStyle.Special && notification.ImageUrl != null)
			{
				Picasso.With(container.Context)
					.Load(notification.ImageUrl)
					.Placeholder(Resource.Drawable.profile_edit_inactive)
					.Error(Resource.Drawable.profile_edit_inactive)
					.Into(imageView);
			}
			else
			{
				imageView.Visibility = ViewStates.Gone;
			}

			bool shown = true;
			void Hide()
			{
				// Once only: a tap and the end of the duration both hide the banner.
				if (shown)
				{
					shown = false;
					container.RemoveView(banner);
					notification.OnHide();
				}
			}

			banner.Click += (sender, e) =>
			{
				notification.OnClick();
				Hide();
			};

			container.AddView(banner);
			banner.BringToFront();
			notification.OnShow();

			await Task.Delay(notification.Duration);
			Hide();
		}
	}
}
