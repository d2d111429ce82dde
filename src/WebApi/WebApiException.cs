using System;
using System.Runtime.Serialization;
using Zalvidor.Util;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// Base of every error raised by a web API call.
	/// </summary>
	[Serializable]
	public abstract class WebApiException : LocalizedException
	{
		protected WebApiException()
		{
		}

		protected WebApiException(string message)
			: base(message)
		{
		}

		protected WebApiException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected WebApiException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
