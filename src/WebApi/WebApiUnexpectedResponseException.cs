using System;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// The response was not the JSON the call expects.
	/// </summary>
	[Serializable]
	public class WebApiUnexpectedResponseException : WebApiException
	{
		public WebApiUnexpectedResponseException(int statusCode, string content)
			: base(string.Format("HTTP {0}: {1}", statusCode, content))
		{
		}
	}
}
