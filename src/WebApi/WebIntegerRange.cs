/*
 * A pair of min and max integers, both required in JSON. Json.NET builds the object through the
 * public parameterless constructor and then fills both properties.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebIntegerRange
	{
		public WebIntegerRange()
		{
		}

		public WebIntegerRange(int min, int max)
		{
			Min = min;
			Max = max;
		}

		[JsonProperty("min"), JsonRequired]
		public int Min { get; set; }
		
		[JsonProperty("max"), JsonRequired]
		public int Max { get; set; }
	}
}
