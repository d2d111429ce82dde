using System;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// An authenticated call found no usable access token.
	/// </summary>
	[Serializable]
	public class WebApiAuthorizationException : WebApiException
	{
		public WebApiAuthorizationException(WebApiAuthorizationError error)
			: base(error.ToString())
		{
		}
	}
}
