/*
 * Turns an API error response into an exception. The response's message, status and error code
 * string are copied into fields, and the code string is parsed into ErrorCodes. If the string is
 * missing or does not parse, the code stays UnknownError. LocalizedDisplayMessage maps known codes
 * to localized strings and falls back to a generic message. The serialization constructor reads
 * the four fields back under the same keys that GetObjectData writes, so the two must change
 * together.
 */
using System;
using System.Runtime.Serialization;
using Zalvidor.Resources;

namespace Zalvidor.WebApi
{
	[Serializable]
	public class WebApiServerException: WebApiException
	{
		protected string _serverMessage;

		protected int _status;

		protected string _errorCodeString;

		/// <summary>
		/// Stays UnknownError unless a code string parses or a serialized value is restored.
		/// </summary>
		protected ErrorCodes _errorCode = ErrorCodes.UnknownError;

		public WebApiServerException()
		{
		}

		public WebApiServerException(string message)
			:base(message)
		{
		}

		public WebApiServerException(string message, Exception innerException)
			:base(message, innerException)
		{
		}

		protected WebApiServerException(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			_serverMessage = info.GetString("ErrorResponseServerMessage");
			_status = info.GetInt32("ErrorResponseStatus");
			_errorCodeString = info.GetString("ErrorResponseErrorCodeString");
			_errorCode = (ErrorCodes) info.GetInt32("ErrorResponseErrorCode");
		}

		/// <summary>
		/// When errorResponse is null, the base gets a null message and every field keeps its
		/// default.
		/// </summary>
		public WebApiServerException(ErrorResponse errorResponse)
			:base(errorResponse != null ? errorResponse.Message : null)
		{
			if (errorResponse != null)
			{
				_serverMessage = errorResponse.Message;
				_status = errorResponse.Status;
				_errorCodeString = errorResponse.ErrorCodeString;

				ErrorCodes errorCode;
				// Enum.TryParse also accepts numeric strings, so a string such as "7" parses even
				// when no member has that value, and the default branch then handles it.
				if (!String.IsNullOrEmpty(_errorCodeString) && Enum.TryParse<ErrorCodes>(_errorCodeString, out errorCode))
				{
					_errorCode = errorCode;
				}
			}
		}

		public override string LocalizedDisplayMessage
		{
			get
			{
				switch (_errorCode)
				{
					case ErrorCodes.AgeRestriction:
						return Strings.ServerErrorAgeRestriction;
					case ErrorCodes.MissingFacebookInfo:
						return Strings.ServerErrorMissingFacebookInfo;
					case ErrorCodes.MissingBirthYear:
						return Strings.ServerErrorMissingBirthYear;
					case ErrorCodes.MissingFacebookPhoto:
						return Strings.ServerErrorMissingFacebookPhoto;
					case ErrorCodes.CheckInThrottleError:
						return Strings.ServerErrorCheckInThrottleError;
					case ErrorCodes.ActiveSubscriptionRequired:
						return Strings.ServerErrorActiveSubscriptionRequired;
					case ErrorCodes.AppUpdateRequired:
						return Strings.ForeUpdateMessage;
					// Any code without its own case, UnknownError included, shows the generic text
					// with the raw code string, which may be null.
					default:
						return String.Format(Strings.Culture, Strings.ServerErrorUnknown, _errorCodeString);
				}
			}
		}

		public string ServerMessage { get { return _serverMessage; } }

		public int Status { get { return _status; } }
			
		public string ErrorCodeString { get { return _errorCodeString; } }

		public ErrorCodes ErrorCode { get { return _errorCode; } }
			
		/// <summary>
		/// Keys must match those read in the protected constructor; the base data is added after
		/// these fields.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");

			info.AddValue("ErrorResponseServerMessage", _serverMessage);
			info.AddValue("ErrorResponseStatus", _status);
			info.AddValue("ErrorResponseErrorCodeString", _errorCodeString);
			info.AddValue("ErrorResponseErrorCode", (int) _errorCode);

			base.GetObjectData(info, context);
		}
	}
}
