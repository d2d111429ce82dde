/*
 * Education entry of a profile: type, school and a list of concentrations, all optional in JSON.
 */
using System;
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebProfileEducation
	{
		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("school")]
		public string School { get; set; }

		[JsonProperty("concentration")]
		public string[] Concentration { get; set; }
	}
}
