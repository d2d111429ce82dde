// Stand-in for Android.Gms.Common(.Apis) and Android.Gms.Location.Places (Google Play services): the
// GoogleApiClient the app builds, auto-managed by its activity, for the legacy Places APIs. Play services is
// present and up to date on the phone, so the connection never fails.
using Android.Content;
using Android.Support.V4.App;

namespace Android.Gms.Common
{
	/// <summary>
	/// Why a connection failed; it never fails here.
	/// </summary>
	public sealed class ConnectionResult : Java.Lang.Object
	{
		ConnectionResult()
		{
		}
	}
}

namespace Android.Gms.Common.Apis
{
	/// <summary>
	/// A Play services API a client can use.
	/// </summary>
	public sealed class Api : Java.Lang.Object
	{
		internal Api()
		{
		}
	}

	public class GoogleApiClient : Java.Lang.Object
	{
		internal GoogleApiClient()
		{
		}

		public interface IOnConnectionFailedListener : Android.Runtime.IJavaObject
		{
			void OnConnectionFailed(ConnectionResult result);
		}

		public sealed class Builder : Java.Lang.Object
		{
			public Builder(Context context)
			{
			}

			public Builder AddApi(Api api)
			{
				return this;
			}

			/// <summary>
			/// The client connects and disconnects with the activity.
			/// </summary>
			public Builder EnableAutoManage(FragmentActivity fragmentActivity, IOnConnectionFailedListener unresolvedConnectionFailedListener)
			{
				return this;
			}

			public GoogleApiClient Build()
			{
				return new GoogleApiClient();
			}
		}
	}
}

namespace Android.Gms.Location.Places
{
	public static class PlacesClass
	{
		public static readonly Android.Gms.Common.Apis.Api GEO_DATA_API = new Android.Gms.Common.Apis.Api();
		public static readonly Android.Gms.Common.Apis.Api PLACE_DETECTION_API = new Android.Gms.Common.Apis.Api();
	}
}
