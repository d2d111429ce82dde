using System;
using Zalvidor.Model;
using Plugin.Geolocator.Abstractions;

namespace Zalvidor.Util
{
	public static class LocationUtils
	{

		#region Position to Location
		public static Location PositionToLocation(this Position position, Location target = null)
		{
			if (position is null)
				throw new ArgumentNullException(nameof(position));

			if (target == null)
				target = new Location();

			target.Latitude = position.Latitude;
			target.Longitude = position.Longitude;
			target.Accuracy = position.Accuracy;
			target.Speed = position.Speed;
			target.Timestamp = position.Timestamp.UtcDateTime;

			return target;
		}
		#endregion


		#region Distance between locations
		/// <summary>
		/// Gets the distance in kilometers between two specified coordinates using the Haversine formula.
		/// 
		/// See https://en.wikipedia.org/wiki/Haversine_formula
		/// </summary>
		/// <returns>The distance between the two coordinates (in kilometers).</returns>
		/// <param name="locationA">Coordinates of the first location.</param>
		/// <param name="locationB">Coordinates of the second location.</param>
		public static double DistanceBetween(Location locationA, Location locationB)
		{
			// The result uses a mean earth radius of 6371 km. One degree of latitude is about
			// 111.2 km.
			int R = 6371; // Radius of the earth in km
			var dLat = deg2rad(locationB.Latitude - locationA.Latitude); // deg2rad below
			var dLon = deg2rad(locationB.Longitude - locationA.Longitude);
			var aValue = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
				Math.Cos(deg2rad(locationA.Latitude)) * Math.Cos(deg2rad(locationB.Latitude)) *
				Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
			// Atan2 keeps the angle accurate when aValue is near 0 or 1.
			var c = 2 * Math.Atan2(Math.Sqrt(aValue), Math.Sqrt(1 - aValue));
			return R * c;
		}

		private static double deg2rad(double deg)
		{
			return deg * (Math.PI / 180);
		}
		#endregion

	}
}
