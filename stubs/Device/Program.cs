// The phone stand-in's console: starts the phone (Phone.cs) with the app on it, then reads one command a line
// from standard input and prints what the phone shows. Run with the backend's URL in ZALVIDOR_API_URL:
//   dotnet run --project stubs/Device -- [--data DIR] [--account TOKEN-or-id] [--camera FILE]
//                                        [--location-permission grant|deny] [--location LAT,LNG]
using System;
using System.Globalization;

namespace Device
{
	static class Program
	{
		const string Usage = "usage: Device [--data DIR] [--account TOKEN-or-id] [--camera FILE] [--location-permission grant|deny] [--location LAT,LNG]";

		static int Main(string[] args)
		{
			var options = new PhoneOptions();
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--data":
						options.DataPath = value;
						break;
					case "--account":
						options.Account = value;
						break;
					case "--camera":
						options.CameraPicture = value;
						break;
					case "--location-permission":
						if (value != "grant" && value != "deny")
							return Fail(Usage);
						options.GrantLocation = value == "grant";
						break;
					case "--location":
						var parts = (value ?? "").Split(',');
						if (parts.Length != 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
							return Fail(Usage);
						options.Location = (lat, lng);
						break;
					default:
						return Fail(Usage);
				}
				if (value == null)
					return Fail(Usage);
				i++;
			}

			Phone phone;
			try
			{
				phone = Phone.Start(options);
			}
			catch (ArgumentException e)
			{
				return Fail(e.Message);
			}
			bool typed = !Console.IsInputRedirected;
			Console.WriteLine("phone on; app data in " + phone.DataPath);
			Console.Write(phone.Run(""));
			while (!phone.HasQuit)
			{
				if (typed)
					Console.Write("> ");
				string line = Console.ReadLine();
				if (line == null)
					break;
				if (!typed)
					Console.WriteLine("> " + line);
				Console.Write(phone.Run(line));
			}
			return 0;
		}

		static int Fail(string message)
		{
			Console.Error.WriteLine(message);
			return 2;
		}
	}
}
