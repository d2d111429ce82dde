// Stand-in for Android.Runtime of Xamarin.Android (Mono.Android): the Java object interface, handle ownership,
// JavaCast and the resource id manager that the app's Resource designer class calls.
using System;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	public static class Extensions
	{
		/// <summary>Objects here are plain .NET objects, so the cast is a .NET cast.</summary>
		public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject
		{
			return (T)instance;
		}
	}

	/// <summary>
	/// Xamarin calls the app's <c>Resource.UpdateIdValues()</c> once so that library Resource fields take the
	/// app's ids; here the same happens, found by reflection on the app's Resource class.
	/// </summary>
	public static class ResourceIdManager
	{
		static bool _updated;

		public static void UpdateIdValues()
		{
			if (_updated)
				return;
			_updated = true;
			var resource = global::Android.DeviceRuntime.ResourceClass;
			resource?.GetMethod("UpdateIdValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)?.Invoke(null, null);
		}
	}
}
