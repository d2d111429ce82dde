using GalviLor.Logging;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.WebApi;

namespace Zalvidor.Services
{
	/// <summary>
	/// Joins the app's services: the platform gives its own implementations as type arguments,
	/// the shared ones are registered here.
	/// </summary>
	public static class Bootstrapper
	{
		/// <summary>
		/// Every service is registered first and created on its first Locate, so each constructor
		/// finds the services it locates. The services that listen for the login state are then
		/// created at once, so they hear every later login and logout.
		/// </summary>
		public static void Bootstrap<TMainThread, TLocalStorage, TDB, TFacebook, TImage, TInAppNotification, TSystemNotification, TSubscription>(XLogPrinter printer)
			where TMainThread : MainThreadService, new()
			where TLocalStorage : ILocalStorageService, new()
			where TDB : IDB, new()
			where TFacebook : FacebookService, new()
			where TImage : IImageService, new()
			where TInAppNotification : IInAppNotificationService, new()
			where TSystemNotification : ISystemNotificationService, new()
			where TSubscription : SubscriptionService, new()
		{
			XLog.AddPrinter(printer);

			ServiceLocator.Register<MainThreadService, TMainThread>();
			ServiceLocator.Register<ILocalStorageService, TLocalStorage>();
			ServiceLocator.Register<IDB, TDB>();
			ServiceLocator.Register<FacebookService, TFacebook>();
			ServiceLocator.Register<IImageService, TImage>();
			ServiceLocator.Register<IInAppNotificationService, TInAppNotification>();
			ServiceLocator.Register<ISystemNotificationService, TSystemNotification>();
			ServiceLocator.Register<SubscriptionService, TSubscription>();

			ServiceLocator.Register<IWebApi, DefaultWebApi>();
			ServiceLocator.Register<UserController>();
			ServiceLocator.Register<LocationService>();
			ServiceLocator.Register<ChatService>();
			ServiceLocator.Register<CheckInPhotoService>();
			ServiceLocator.Register<CheckinCategoryService>();

			// The Facebook SDK must be set up before UserController reads the Facebook session.
			ServiceLocator.Locate<FacebookService>().Initialize();
			ServiceLocator.Locate<UserController>();
			ServiceLocator.Locate<SubscriptionService>();
			ServiceLocator.Locate<ChatService>();
		}
	}
}
