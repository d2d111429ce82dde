/*
 * Error body returned by the web API; WebApiServerException copies its message, status and error
 * code string.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ErrorResponse
	{
		[JsonProperty("message")]
		public string Message { get; set; }

		[JsonProperty("status")]
		public int Status { get; set; }

		[JsonProperty("errorCode")]
		public string ErrorCodeString { get; set; }
	}
}
