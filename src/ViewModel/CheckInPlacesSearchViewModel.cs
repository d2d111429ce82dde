/*
 * Tracks the map centre and searches nearby places through the web API. Searches are debounced by
 * a delay and skipped when the centre has not moved far from the last successful search. Each call
 * to CenterOfMapUpdated cancels every pending search, then starts a new one whose
 * CancellationTokenSource stays in a shared list until it finishes. Listeners get
 * SearchStartedEvent once the delay passes, and SearchCompletedEvent (saying whether Places was
 * replaced) whenever a search ends, including cancelled or skipped ones. The geometry helpers
 * treat the Earth as a sphere and use the haversine formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalviLor.ServiceLocator;
using Zalvidor.WebApi;
using Zalvidor.Util;

namespace Zalvidor.ViewModel
{
	public class CheckInPlacesSearchViewModel : BaseViewModel
	{
		public const double EarthRadius = 6371009;
		public const double SearchRadius = 150;

		private const double SearchDelay = 1.5;

		public event Action SearchStartedEvent;
		public event Action<bool> SearchCompletedEvent;
        /// <summary>
        /// Holds the sources of searches still running. CancelRequests empties it, and each search
        /// removes its own source when it ends.
        /// </summary>
        List<CancellationTokenSource> _cancellationTokenSources;

		/// <summary>
		/// Both start at 0, so the first search is skipped only if the centre lies within
		/// SearchRadius of latitude 0, longitude 0.
		/// </summary>
		private double _lastSearchedLatitude;
		private double _lastSearchedLongitude;

		public int SearchCreditCost { get { return 1; } }

		public double? Latitude { get; set; }

		public double? Longitude { get; set; }

		public WebNormalPlace[] Places { get; private set; }

		private WebSuggestedPlace[] _suggestedPlaces;
		public WebSuggestedPlace[] SuggestedPlaces {
			get {
				// Returns an empty array rather than null while _suggestedPlaces is null.
				return _suggestedPlaces != null ? _suggestedPlaces : new WebSuggestedPlace[0];
			}
		}

		public CheckInPlacesSearchViewModel()
		{
            _cancellationTokenSources = new List<CancellationTokenSource>();
        }

		public void CenterOfMapUpdated(double latitude, double longitude, bool delaySearch = true)
		{
			Latitude = latitude;
			Longitude = longitude;

			PerformSearchRequestWithDelay(delaySearch);
		}

		public void ClearCurrentSearchResults()
		{
			Places = new WebNormalPlace[] { };
		}

		public void CancelRequests()
		{
			// Iterates over a copy because the list is cleared before cancelling. A cancelled
			// search's finally later calls Remove on the emptied list, which simply finds nothing.
			List<CancellationTokenSource> toRemove = new List<CancellationTokenSource>(_cancellationTokenSources);
			_cancellationTokenSources.Clear();
			foreach (var source in toRemove)
			{
				if (!source.IsCancellationRequested)
				{
					source.Cancel();
				}
			}
		}

		/// <summary>
		/// Computes a destination from a start point, a distance in EarthRadius units and a heading
		/// in degrees, where 0 heads north and 90 east. Returns (latitude, longitude) in degrees.
		/// Example: from (0, 0) with heading 0 and a quarter of the circumference, the distance
		/// becomes π/2, sinLat becomes 1, dLng is 0 and the result is (90, 0).
		/// </summary>
		public Tuple<double, double> ComputeOffset(double fromLatitude, double fromLongitude, double distance, double heading)
		{
			distance /= EarthRadius;
			heading = ToRadians(heading);
			double fromLat = ToRadians(fromLatitude);
			double fromLng = ToRadians(fromLongitude);
			double cosDistance = Math.Cos(distance);
			double sinDistance = Math.Sin(distance);
			double sinFromLat = Math.Sin(fromLat);
			double cosFromLat = Math.Cos(fromLat);
			double sinLat = cosDistance * sinFromLat + sinDistance * cosFromLat * Math.Cos(heading);
			double dLng = Math.Atan2(sinDistance * cosFromLat * Math.Sin(heading), cosDistance - sinFromLat * sinLat);
			return new Tuple<double, double>
			(
				ToDegrees(Math.Asin(sinLat)),
				ToDegrees(fromLng + dLng)
			);
		}

		/// <summary>
		/// Inputs must already be in radians, and the result is the central angle in radians, not a
		/// distance.
		/// </summary>
		public double ComputeDistanceRadians(double lat1, double lng1, double lat2, double lng2)
		{
			return ArcHav(HavDistance(lat1, lat2, lng1 - lng2));
		}

		public double ComputeAngleBetween(double lat1, double lng1, double lat2, double lng2)
		{
			return ComputeDistanceRadians(ToRadians(lat1), ToRadians(lng1), ToRadians(lat2), ToRadians(lng2));
		}

		/// <summary>
		/// Takes degrees and returns a distance in the same unit as EarthRadius. Example: points
		/// 0.001 degrees of latitude apart give about 0.0000175 radians times 6371009, roughly 111,
		/// which is under SearchRadius.
		/// </summary>
		public double ComputeDistanceBetween(double lat1, double lng1, double lat2, double lng2)
		{
			return ComputeAngleBetween(lat1, lng1, lat2, lng2) * EarthRadius;
		}

		public double Hav(double x)
		{
			double sinHalf = Math.Sin(x * 0.5);
			return sinHalf * sinHalf;
		}

		public double ArcHav(double x)
		{
			return 2 * Math.Asin(Math.Sqrt(x));
		}

		// Returns hav() of distance from (lat1, lng1) to (lat2, lng2) on the unit sphere.
		public double HavDistance(double lat1, double lat2, double dLng)
		{
			return Hav(lat1 - lat2) + Hav(dLng) * Math.Cos(lat1) * Math.Cos(lat2);
		}

		/// <summary>
		/// Divides by the number of degrees in one radian. ToDegrees multiplies by the same factor.
		/// </summary>
		public double ToRadians(double a)
		{
			return a / 57.2957795;
		}

		public double ToDegrees(double a)
		{
			return a * 57.2957795;
		}

		#region private

        /// <summary>
        /// Because this is async void, exceptions are handled inside, and the finally always
        /// removes the source and fires SearchCompletedEvent. A cancelled Task.Delay throws rather
        /// than returning, so it lands in the catch. There, cancellation exceptions are filtered
        /// out via CanceledHelper before HandleException.
        /// </summary>
        private async void PerformSearchRequestWithDelay(bool delayRequest)
        {
            CancelRequests();

			bool newResults = false;
			CancellationTokenSource cancellationTokenSource = null;

			try
			{
				cancellationTokenSource = new CancellationTokenSource();
				_cancellationTokenSources.Add(cancellationTokenSource);

				if (delayRequest)
				{
					await Task.Delay(TimeSpan.FromSeconds(SearchDelay), cancellationTokenSource.Token);
					if (cancellationTokenSource.IsCancellationRequested)
					{
						return;
					}
				}

				FireSearchStartedEvent();

				if(Latitude.HasValue)
				{
					if (Longitude.HasValue)
					{
						// Example: a centre about 100 from the last searched point returns here
						// without calling the API, so SearchCompletedEvent reports false.
						if(ComputeDistanceBetween(Latitude.Value,Longitude.Value,_lastSearchedLatitude,_lastSearchedLongitude) < SearchRadius)
						{
							// no new search
							// cancel if reactions are delayed for a search that has already happened
							if (!cancellationTokenSource.IsCancellationRequested)
							{
								cancellationTokenSource.Cancel();
							}
							return;
						}
						var response = await ServiceLocator.Locate<IWebApi>().SearchPlaces(Latitude.Value, Longitude.Value, cancellationTokenSource.Token);
						if (!cancellationTokenSource.IsCancellationRequested)
						{
							Places = response.SearchResults.Results;
							newResults = true;
							// Recorded only once results arrive, so a cancelled or failed search
							// does not make the next one look too close.
							_lastSearchedLatitude = Latitude.Value;
							_lastSearchedLongitude = Longitude.Value;
						}
					}
				}
			}
			catch (Exception e)
			{
				// A transport failure whose inner IOException message starts with this text
				// returns without HandleException. The finally still runs.
				if (e is WebApiTransportException && e.InnerException is Java.IO.IOException && e.InnerException.Message.StartsWith("unexpected end of stream", StringComparison.Ordinal))
				{
					return;
				}
				if (!CanceledHelper.IsCanceledException(e))
				{
					HandleException(e);
				}
			}
			finally
			{
				_cancellationTokenSources.Remove(cancellationTokenSource);
				FireSearchCompletedEvent(newResults);
			}
        }

		private void FireSearchStartedEvent()
		{
			if (SearchStartedEvent != null)
			{
				SearchStartedEvent();
			}
		}

		private void FireSearchCompletedEvent(bool newItems)
		{
			if (SearchCompletedEvent != null)
			{
				SearchCompletedEvent(newItems);
			}
		}

		#endregion
	}
}
