using Zalvidor.Resources;
using Zalvidor.WebApi;

namespace Zalvidor.ViewModel
{
	/// <summary>
	/// The dialog after the user's very first check-in, at the given place.
	/// </summary>
	public class FirstCheckInViewModel
	{
		public FirstCheckInViewModel(WebPlace place)
		{
			Place = place;
		}

		public WebPlace Place { get; private set; }

		public string Title => Strings.CheckInConfirmation;

		public string Message => Strings.Onboarding3Description;

		public string ButtonTitle => Strings.GenericOK;
	}
}
