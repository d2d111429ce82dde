// Stand-in for the compat helpers of the Android Support library v4 (Xamarin.Android.Support.Compat):
// NotificationCompat with its Builder, NotificationManagerCompat, ContextCompat, ResourcesCompat, DrawableCompat.
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Support.V4.App
{
	public class NotificationCompat : Java.Lang.Object
	{
		public const int DefaultAll = -1;
		public const int PriorityDefault = 0;
		public const int PriorityHigh = 1;

		public abstract class Style : Java.Lang.Object
		{
			internal abstract void Apply(Notification notification);
		}

		public class BigTextStyle : Style
		{
			string _bigText;

			public BigTextStyle BigText(string cs)
			{
				_bigText = cs;
				return this;
			}

			internal override void Apply(Notification notification)
			{
				notification.BigText = _bigText;
			}
		}

		/// <summary>Collects a notification's parts; Build makes the Notification.</summary>
		public class Builder : Java.Lang.Object
		{
			readonly Notification _notification = new Notification();
			Style _style;

			public Builder(Context context)
			{
			}

			public Builder(Context context, string channelId)
			{
				_notification.ChannelId = channelId;
			}

			public Builder SetDefaults(int defaults)
			{
				_notification.Defaults = defaults;
				return this;
			}

			public Builder SetCategory(string category)
			{
				_notification.Category = category;
				return this;
			}

			public Builder SetSmallIcon(int icon)
			{
				_notification.SmallIcon = icon;
				return this;
			}

			public Builder SetLargeIcon(Bitmap icon)
			{
				// Only whether a bitmap was given is kept; the bitmap itself is dropped.
				_notification.HasLargeIcon = icon != null;
				return this;
			}

			public Builder SetStyle(Style style)
			{
				_style = style;
				return this;
			}

			public Builder SetColor(int argb)
			{
				_notification.Color = argb;
				return this;
			}

			public Builder SetContentTitle(string title)
			{
				_notification.ContentTitle = title;
				return this;
			}

			public Builder SetContentText(string text)
			{
				_notification.ContentText = text;
				return this;
			}

			public Builder SetTicker(string tickerText)
			{
				_notification.TickerText = tickerText;
				return this;
			}

			public Builder SetAutoCancel(bool autoCancel)
			{
				_notification.AutoCancel = autoCancel;
				return this;
			}

			public Builder SetContentIntent(PendingIntent intent)
			{
				_notification.ContentIntent = intent;
				return this;
			}

			public Builder SetOnlyAlertOnce(bool onlyAlertOnce)
			{
				_notification.OnlyAlertOnce = onlyAlertOnce;
				return this;
			}

			public Builder SetPriority(int pri)
			{
				_notification.Priority = pri;
				return this;
			}

			/// <summary>
			/// Every call returns the same Notification object, so setters called after Build also
			/// change notifications built earlier; the support library's build() makes a new
			/// Notification each time.
			/// </summary>
			public Notification Build()
			{
				_style?.Apply(_notification);
				return _notification;
			}
		}
	}

	/// <summary>Posts notifications to the device.</summary>
	public class NotificationManagerCompat : Java.Lang.Object
	{
		NotificationManagerCompat()
		{
		}

		public static NotificationManagerCompat From(Context context)
		{
			return new NotificationManagerCompat();
		}

		public void Notify(int id, Notification notification)
		{
			Notify(null, id, notification);
		}

		public void Notify(string tag, int id, Notification notification)
		{
			((NotificationManager)DeviceRuntime.Application.GetSystemService(Context.NotificationService)).Notify(tag, id, notification);
		}

		public void Cancel(string tag, int id)
		{
			((NotificationManager)DeviceRuntime.Application.GetSystemService(Context.NotificationService)).Cancel(tag, id);
		}

		public void CancelAll()
		{
			((NotificationManager)DeviceRuntime.Application.GetSystemService(Context.NotificationService)).CancelAll();
		}
	}
}

namespace Android.Support.V4.Content
{
	public class ContextCompat : Java.Lang.Object
	{
		public static int GetColor(Context context, int id)
		{
			return context.Resources.ColorValue(id);
		}

		public static Drawable GetDrawable(Context context, int id)
		{
			return context.Resources.GetDrawable(id);
		}
	}
}

namespace Android.Support.V4.Content.Res
{
	public class ResourcesCompat : Java.Lang.Object
	{
		public static Drawable GetDrawable(Resources res, int id, Resources.Theme theme)
		{
			// The theme is ignored, unlike the support library, which uses it to resolve theme
			// attributes in the drawable.
			return res.GetDrawable(id);
		}
	}
}

namespace Android.Support.V4.Graphics.Drawable
{
	/// <summary>Tinting has nothing to show on the device; the drawable is kept as it is.</summary>
	public class DrawableCompat : Java.Lang.Object
	{
		public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable)
		{
			return drawable;
		}

		public static void SetTintList(Android.Graphics.Drawables.Drawable drawable, ColorStateList tint)
		{
		}

		public static void SetTintMode(Android.Graphics.Drawables.Drawable drawable, PorterDuff.Mode tintMode)
		{
		}
	}
}
