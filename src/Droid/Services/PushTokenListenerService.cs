/*
 * When Firebase refreshes the instance token, starts PushRegistrationService so the new token is
 * stored and topics are resubscribed.
 */
using Android.App;
using Android.Content;
using Firebase.Iid;

namespace Zalvidor.Droid.Services
{
	[Service(Exported = false), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
	class PushTokenListenerService : FirebaseInstanceIdService
	{
		public override void OnTokenRefresh()
		{
			var intent = new Intent(this, typeof(PushRegistrationService));
			StartService(intent);
		}
	}
}
