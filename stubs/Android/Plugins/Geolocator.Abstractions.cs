// Stand-in for Plugin.Geolocator.Abstractions (Xam.Plugin.Geolocator 4.x): the position types and the
// IGeolocator contract the app's own FusedLocationGeolocator implements.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.Geolocator.Abstractions
{
	/// <summary>
	/// A location fix.
	/// </summary>
	public class Position
	{
		public DateTimeOffset Timestamp { get; set; }

		public double Latitude { get; set; }

		public double Longitude { get; set; }

		/// <summary>
		/// Accuracy in meters.
		/// </summary>
		public double Accuracy { get; set; }

		/// <summary>
		/// Speed in meters per second.
		/// </summary>
		public double Speed { get; set; }
	}

	public class PositionEventArgs : EventArgs
	{
		public PositionEventArgs(Position position)
		{
			if (position == null)
				throw new ArgumentNullException(nameof(position));

			Position = position;
		}

		public Position Position { get; private set; }
	}

	/// <summary>
	/// How updates are delivered while listening.
	/// </summary>
	public class ListenerSettings
	{
		public bool AllowBackgroundUpdates { get; set; }

		public bool ListenForSignificantChanges { get; set; }
	}

	public interface IGeolocator
	{
		/// <summary>
		/// Desired accuracy in meters.
		/// </summary>
		double DesiredAccuracy { get; set; }

		bool IsListening { get; }

		bool IsGeolocationAvailable { get; }

		bool IsGeolocationEnabled { get; }

		event EventHandler<PositionEventArgs> PositionChanged;

		Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);

		Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null);

		Task<bool> StopListeningAsync();
	}
}
