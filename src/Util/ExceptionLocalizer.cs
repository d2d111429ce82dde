using System;
using Zalvidor.Resources;

namespace Zalvidor.Util
{
	/// <summary>
	/// Turns an exception into the title and message of an alert.
	/// </summary>
	public static class ExceptionLocalizer
	{
		/// <summary>
		/// A LocalizedException gives its display message; any other exception its own message.
		/// The prefix, when given, goes in front of the message.
		/// </summary>
		public static void LocalizeAlert(Exception ex, string prefixMessage, out string title, out string message)
		{
			title = Strings.ErrorAlertTitle;
			message = ex is LocalizedException localizedException ? localizedException.LocalizedDisplayMessage : ex.Message;

			if (!string.IsNullOrEmpty(prefixMessage))
			{
				message = prefixMessage + " " + message;
			}
		}
	}
}
