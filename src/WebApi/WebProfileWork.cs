/*
 * Work entry of a profile: employer, location and position, each optional and null when absent.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebProfileWork
	{
		[JsonProperty("employer")]
		public string Employer { get; set; }

		[JsonProperty("location")]
		public string Location { get; set; }

		[JsonProperty("position")]
		public string Position { get; set; }
	}
}
