/*
 * Describes the current device for the web API, taking model, platform and version from
 * GalviLor.Device when the object is constructed.
 */
using System;
using Newtonsoft.Json;
using GalviLor;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class DeviceInfo
	{
		public DeviceInfo()
		{
			Model = GalviLor.Device.Model;
			// Sends the platform enum's name in lower case.
			Platform = GalviLor.Device.Platform.ToString().ToLower();
			Version = GalviLor.Device.Version;
		}

		[JsonProperty("model")]
		public string Model { get; set; }

		[JsonProperty("platform")]
		public string Platform { get; set; }

		[JsonProperty("version")]
		public string Version { get; set; }
	}
}
