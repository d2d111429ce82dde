/*
 * Unit tests of shared core helpers that need no phone or server, which is why the class is in no
 * collection and takes no fixture. They cover ISO 8601 durations and timestamps, bar-joined
 * strings, settings sent to and from the server, distances, and a local database whose file path
 * changes.
 */
using System;
using GalviLor;
using Newtonsoft.Json;
using Xunit;
using Zalvidor.Model;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.Tests
{
	/// <summary>
	/// Rules of the shared core that the jobs rest on: durations, timestamps, joined strings,
	/// settings, distances, tokens, the local database.
	/// </summary>
	public class CoreRulesTests
	{
		[Fact]
		public void DurationsParseAndFormatInIso8601()
		{
			var d = ISO8601DurationFormat.Parse("PT1H30M");
			Assert.Equal(1, d.Hours);
			Assert.Equal(30, d.Minutes);
			// A part left out parses as NaN, not as zero.
			Assert.True(double.IsNaN(d.Days));
			Assert.Equal("PT1H30M", ISO8601DurationFormat.ToString(d));
			Assert.Equal("P2W", ISO8601DurationFormat.ToString(ISO8601DurationFormat.Parse("P2W")));
			// Formatting keeps the written form, weeks and a trailing "T" included.
			Assert.Equal("P3DT", ISO8601DurationFormat.ToString(ISO8601DurationFormat.Parse("P3DT")));
			Assert.Equal(3, ISO8601DurationFormat.Parse("P3D").Days);
			// "PT" has no parts at all, and "P1DT2" has a number without a unit, so both are
			// refused.
			Assert.Throws<FormatException>(() => ISO8601DurationFormat.Parse("PT"));
			Assert.Throws<FormatException>(() => ISO8601DurationFormat.Parse("P1DT2"));
		}

		[Fact]
		public void TimestampFractionThatRoundsToAWholeSecondCarriesOver()
		{
			// A fraction of .9996 s rounds up to a whole second, and the carry runs through
			// minute, hour, day and year, to 2025-01-01 00:00:00.
			Assert.Equal(new DateTime(2025, 1, 1), ISO8601DateFormat.Parse("2024-12-31T23:59:59.9996Z"));
		}

		[Fact]
		public void JoinedStringsSplitBackWithTheirBarsAndBackslashes()
		{
			// Holds a bar, a backslash, an empty part and a backslash right before a bar. Escaping
			// must keep all four apart so the split gives back the same array.
			var parts = new[] { "a|b", "c\\d", "", "e\\|" };
			Assert.Equal(parts, ProfileUtils.SplitString(ProfileUtils.JoinStrings(parts)));
		}

		[Fact]
		public void CheckInWithNeitherPlaceNorEventHasAnEmptyLocation()
		{
			Assert.Equal("", new WebCheckIn().Location);
		}

		[Fact]
		public void DatabaseMovedToAnotherFileCreatesItsTablesThere()
		{
			// `FileDB` only exposes `SetPath`. After moving to a second file, the store must
			// create its tables there before the first write.
			var db = new FileDB(System.IO.Path.GetTempFileName());
			db.MoveTo(System.IO.Path.GetTempFileName());
			db.PutString("key", "value");
			Assert.Equal("value", db.GetString("key", null));
		}

		class FileDB : BaseDB
		{
			public FileDB(string path)
			{
				SetPath(path);
			}

			public void MoveTo(string path)
			{
				SetPath(path);
			}
		}

		[Fact]
		public void CheckInDelayTravelsThroughWebSettingsAndJson()
		{
			// Gender preferences are stored joined with a trailing bar, as "female|".
			var user = new User { UUID = "u1", SettingCheckInDelay = "PT45M", SettingGenderPreference = "female|", SettingMinAge = 25, SettingMaxAge = 40 };
			var json = JsonConvert.SerializeObject(user.ToWebSettings(), new ISO8601JsonConverter());
			Assert.Contains("\"PT45M\"", json);

			var back = new User();
			back.ApplyWebSettings(JsonConvert.DeserializeObject<WebSettings>(json, new ISO8601JsonConverter()));
			Assert.Equal("PT45M", back.SettingCheckInDelay);
			Assert.Equal("female|", back.SettingGenderPreference);
			Assert.Equal(25, back.SettingMinAge);
			Assert.Equal(40, back.SettingMaxAge);

			// A partial update keeps the settings it does not name.
			back.ApplyWebSettings(new WebSettings { GenderPreference = new[] { "male", "female" } });
			Assert.Equal("PT45M", back.SettingCheckInDelay);
			Assert.Equal("male|female|", back.SettingGenderPreference);
		}

		[Fact]
		public void DistancesAreHaversineKilometres()
		{
			var dam = new Location { Latitude = 52.3731, Longitude = 4.8926 };
			var utrecht = new Location { Latitude = 52.0907, Longitude = 5.1214 };
			// Dam to Utrecht is about 35 km, one degree of latitude about 111.2 km, and a point to
			// itself 0 to six decimals.
			Assert.InRange(LocationUtils.DistanceBetween(dam, utrecht), 34.5, 35.5);
			Assert.InRange(LocationUtils.DistanceBetween(new Location { Latitude = 0 }, new Location { Latitude = 1 }), 111.1, 111.3);
			Assert.Equal(0, LocationUtils.DistanceBetween(dam, dam), 6);
		}
	}
}
