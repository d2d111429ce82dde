using System;
using Zalvidor.Util;

namespace Zalvidor.Droid.Utils
{
	/// <summary>
	/// A Facebook Graph request that failed; its message is meant for the user.
	/// </summary>
	public class FacebookRequestException : LocalizedException
	{
		public FacebookRequestException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
