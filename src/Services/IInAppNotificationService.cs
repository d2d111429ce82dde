namespace Zalvidor.Services
{
	/// <summary>
	/// Shows notifications inside the app, on top of the screen that asks for them.
	/// </summary>
	public interface IInAppNotificationService
	{
		/// <summary>
		/// The host is the platform object that shows the notification, such as the calling
		/// screen.
		/// </summary>
		void Show(object host, InAppNotification notification);
	}
}
