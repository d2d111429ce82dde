using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace Zalvidor.Droid.Services
{
	/// <summary>
	/// Starts the background location service once the user allows location access.
	/// </summary>
	public static class GeolocationHelper
	{
		static GeolocationServiceConnection _connection;

		/// <summary>
		/// Without location permission nothing happens; it is called again after the permission
		/// is answered. The service is started, so it keeps running, and bound once, so tracking
		/// starts as soon as it is connected.
		/// </summary>
		public static async Task StartLocationService()
		{
			if (!await HasPermissions())
			{
				return;
			}

			var context = Application.Context;
			var intent = new Intent(context, typeof(GeolocationService));
			context.StartService(intent);

			if (_connection == null)
			{
				_connection = new GeolocationServiceConnection(null);
				context.BindService(intent, _connection, Bind.AutoCreate);
			}
		}

		public static async Task<bool> HasPermissions()
		{
			var status = await PermissionsImplementation.Current.CheckPermissionStatusAsync(Permission.Location);
			return status == PermissionStatus.Granted;
		}
	}
}
