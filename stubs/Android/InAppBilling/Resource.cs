// Stand-in for the Xamarin.InAppBilling component's Resource class: the resource id the app's Resource designer
// class hands to the component in UpdateIdValues.

namespace Xamarin.InAppBilling
{
	public class Resource
	{
		public class String
		{
			public static int library_name;
		}
	}
}
