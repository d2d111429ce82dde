using System;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// The request did not get a response; InnerException is the cause.
	/// </summary>
	[Serializable]
	public class WebApiTransportException : WebApiException
	{
		public WebApiTransportException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}
	}
}
