/*
 * After the device boots, starts the location service again through GeolocationHelper.
 */
using System;
using Android.App;
using Android.Content;
using Zalvidor.Droid.Services;
using Zalvidor.Services;

namespace Zalvidor.Droid
{
	[BroadcastReceiver(Name = "nl.zalvidor.zalvidor.BootCompletedBroadcastReceiver", 
		Enabled=true, 
		Exported=true, 
		Permission = "RECEIVE_BOOT_COMPLETED")]
	[IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
	class BootCompletedBroadcastReceiver: BroadcastReceiver
	{
		// Being async void, OnReceive returns to Android at the first await, before the start has
		// finished.
		public async override void OnReceive(Context context, Intent intent)
		{
			await GeolocationHelper.StartLocationService();
		}
	}
}
