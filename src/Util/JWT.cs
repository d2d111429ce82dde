using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zalvidor.Util
{
	/// <summary>
	/// Reads JSON web tokens. The signature is not checked; that is the server's job.
	/// </summary>
	public static class JWT
	{
		/// <summary>
		/// The payload (second part) of the token. Dates are read from Unix seconds, as in "exp". A
		/// malformed token gives an empty payload.
		/// </summary>
		public static T DecodePayload<T>(string jwt) where T : new()
		{
			try
			{
				var payload = jwt.Split('.')[1].Replace('-', '+').Replace('_', '/');
				payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
				var json = Encoding.UTF8.GetString(Convert.FromBase64String(payload));
				return JsonConvert.DeserializeObject<T>(json, new UnixDateTimeConverter()) ?? new T();
			}
			catch (Exception)
			{
				return new T();
			}
		}
	}
}
