// Stand-in for Android.Gms.Maps and Android.Gms.Maps.Model (Google Maps for Android). The map has no tiles: it
// keeps its camera and markers, shows them as text in its MapView, and raises its events as Google Maps does.
// The user's gestures come from the device program through the MapView's Map: MoveCamera(CameraUpdateFactory.
// NewLatLng(...)) drags the map, TapMarker(marker) and TapInfoWindow(marker) tap a marker or its info window.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps
{
	public interface IOnMapReadyCallback : Android.Runtime.IJavaObject
	{
		void OnMapReady(GoogleMap googleMap);
	}

	/// <summary>
	/// How the map is shown and which gestures it takes; a map without tiles shows no difference.
	/// </summary>
	public sealed class GoogleMapOptions : Java.Lang.Object
	{
		public GoogleMapOptions InvokeMapType(int mapType)
		{
			return this;
		}

		public GoogleMapOptions InvokeMapToolbarEnabled(bool enabled)
		{
			return this;
		}

		public GoogleMapOptions InvokeRotateGesturesEnabled(bool enabled)
		{
			return this;
		}

		public GoogleMapOptions InvokeScrollGesturesEnabled(bool enabled)
		{
			return this;
		}

		public GoogleMapOptions InvokeTiltGesturesEnabled(bool enabled)
		{
			return this;
		}

		public GoogleMapOptions InvokeZoomControlsEnabled(bool enabled)
		{
			return this;
		}

		public GoogleMapOptions InvokeZoomGesturesEnabled(bool enabled)
		{
			return this;
		}
	}

	/// <summary>
	/// Where the camera goes.
	/// </summary>
	public sealed class CameraUpdate : Java.Lang.Object
	{
		internal CameraUpdate(LatLng target)
		{
			Target = target;
		}

		internal LatLng Target { get; private set; }
	}

	public static class CameraUpdateFactory
	{
		public static CameraUpdate NewLatLng(LatLng latLng)
		{
			return new CameraUpdate(latLng);
		}

		/// <summary>
		/// The camera shows the bounds, centred on them.
		/// </summary>
		public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding)
		{
			return new CameraUpdate(bounds.Center);
		}
	}

	public class GoogleMap : Java.Lang.Object
	{
		public const int MapTypeNormal = 1;

		readonly List<Marker> _markers = new List<Marker>();
		readonly Action _changed;

		internal GoogleMap(Action changed)
		{
			_changed = changed;
			CameraPosition = new CameraPosition(new LatLng(0, 0));
		}

		public bool BuildingsEnabled { get; set; } = true;

		public bool MyLocationEnabled { get; set; }

		public bool TrafficEnabled { get; set; }

		public bool IndoorEnabled { get; private set; } = true;

		public CameraPosition CameraPosition { get; private set; }

		/// <summary>
		/// The markers on the map, oldest first.
		/// </summary>
		public IList<Marker> Markers
		{
			get { return _markers.ToList(); }
		}

		public event EventHandler<CameraChangeEventArgs> CameraChange;

		public event EventHandler<MarkerClickEventArgs> MarkerClick;

		public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

		public bool SetIndoorEnabled(bool enabled)
		{
			IndoorEnabled = enabled;
			return true;
		}

		/// <summary>
		/// Takes all markers off the map.
		/// </summary>
		public void Clear()
		{
			_markers.Clear();
			_changed();
		}

		public Marker AddMarker(MarkerOptions options)
		{
			var marker = new Marker(this, options);
			_markers.Add(marker);
			_changed();
			return marker;
		}

		internal void RemoveMarker(Marker marker)
		{
			_markers.Remove(marker);
			_changed();
		}

		/// <summary>
		/// Moves the camera at once; CameraChange follows.
		/// </summary>
		public void MoveCamera(CameraUpdate update)
		{
			CameraPosition = new CameraPosition(update.Target);
			_changed();
			CameraChange?.Invoke(this, new CameraChangeEventArgs(CameraPosition));
		}

		/// <summary>
		/// Moves the camera on the main thread (a map without tiles has nothing to animate); the
		/// callback hears the end, then CameraChange follows for the final position.
		/// </summary>
		public void AnimateCamera(CameraUpdate update, int durationMs, ICancelableCallback callback)
		{
			new Handler(Looper.MainLooper).Post(() =>
			{
				CameraPosition = new CameraPosition(update.Target);
				_changed();
				callback?.OnFinish();
				CameraChange?.Invoke(this, new CameraChangeEventArgs(CameraPosition));
			});
		}

		/// <summary>
		/// The user taps a marker. Unless a handler takes it, the camera moves to the marker and its
		/// info window opens.
		/// </summary>
		public void TapMarker(Marker marker)
		{
			var args = new MarkerClickEventArgs(false, marker);
			MarkerClick?.Invoke(this, args);
			if (args.Handled)
				return;
			foreach (var other in _markers)
				other.IsInfoWindowShown = other == marker;
			MoveCamera(CameraUpdateFactory.NewLatLng(marker.Position));
		}

		/// <summary>
		/// The user taps the open info window of a marker.
		/// </summary>
		public void TapInfoWindow(Marker marker)
		{
			InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(marker));
		}

		public override string ToString()
		{
			var text = "map " + CameraPosition.Target;
			foreach (var marker in _markers)
				text += "\n  marker " + marker.Title + (marker.Snippet != null ? " (" + marker.Snippet + ")" : "") + (marker.IsInfoWindowShown ? " [info window]" : "");
			return text;
		}

		public interface ICancelableCallback : Android.Runtime.IJavaObject
		{
			void OnCancel();

			void OnFinish();
		}

		public class CameraChangeEventArgs : EventArgs
		{
			public CameraChangeEventArgs(CameraPosition position)
			{
				Position = position;
			}

			public CameraPosition Position { get; private set; }
		}

		public class MarkerClickEventArgs : EventArgs
		{
			public MarkerClickEventArgs(bool handled, Marker marker)
			{
				Handled = handled;
				Marker = marker;
			}

			public bool Handled { get; set; }

			public Marker Marker { get; private set; }
		}

		public class InfoWindowClickEventArgs : EventArgs
		{
			public InfoWindowClickEventArgs(Marker marker)
			{
				Marker = marker;
			}

			public Marker Marker { get; private set; }
		}
	}

	/// <summary>
	/// The map's view: a text of the camera and the markers stands for the drawn map.
	/// </summary>
	public class MapView : FrameLayout
	{
		readonly TextView _text;

		public MapView(Context context) : base(context)
		{
			_text = new TextView(context);
			AddView(_text);
			Map = new GoogleMap(() => _text.Text = Map.ToString());
			_text.Text = Map.ToString();
		}

		public GoogleMap Map { get; private set; }
	}

	/// <summary>
	/// A fragment holding a map; the map is ready once its view exists.
	/// </summary>
	public class SupportMapFragment : Android.Support.V4.App.Fragment
	{
		readonly List<IOnMapReadyCallback> _waiting = new List<IOnMapReadyCallback>();
		MapView _mapView;

		public static SupportMapFragment NewInstance(GoogleMapOptions options)
		{
			return new SupportMapFragment();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_mapView = new MapView(inflater.Context);
			foreach (var callback in _waiting)
				Ready(callback);
			_waiting.Clear();
			return _mapView;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			_mapView = null;
		}

		/// <summary>
		/// The callback gets the map on the main thread once the map is ready.
		/// </summary>
		public void GetMapAsync(IOnMapReadyCallback callback)
		{
			if (_mapView == null)
				_waiting.Add(callback);
			else
				Ready(callback);
		}

		void Ready(IOnMapReadyCallback callback)
		{
			var map = _mapView.Map;
			new Handler(Looper.MainLooper).Post(() => callback.OnMapReady(map));
		}
	}
}

namespace Android.Gms.Maps.Model
{
	public class LatLng : Java.Lang.Object
	{
		public LatLng(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; private set; }

		public double Longitude { get; private set; }

		public override string ToString()
		{
			return Latitude.ToString("0.000000", CultureInfo.InvariantCulture) + "," + Longitude.ToString("0.000000", CultureInfo.InvariantCulture);
		}
	}

	public sealed class LatLngBounds : Java.Lang.Object
	{
		public LatLngBounds(LatLng southwest, LatLng northeast)
		{
			Southwest = southwest;
			Northeast = northeast;
		}

		public LatLng Southwest { get; private set; }

		public LatLng Northeast { get; private set; }

		public LatLng Center
		{
			get { return new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2); }
		}
	}

	public sealed class CameraPosition : Java.Lang.Object
	{
		internal CameraPosition(LatLng target)
		{
			Target = target;
		}

		public LatLng Target { get; private set; }
	}

	public sealed class BitmapDescriptor : Java.Lang.Object
	{
		internal BitmapDescriptor()
		{
		}
	}

	public static class BitmapDescriptorFactory
	{
		public static BitmapDescriptor FromResource(int resourceId)
		{
			return new BitmapDescriptor();
		}
	}

	/// <summary>
	/// Marker settings; AddMarker copies them, so one options object can serve many markers. How a
	/// marker is drawn (anchor, icon, flat) shows no difference on a map without tiles.
	/// </summary>
	public sealed class MarkerOptions : Java.Lang.Object
	{
		internal LatLng Position;
		internal string Title;
		internal string Snippet;

		public MarkerOptions Anchor(float u, float v)
		{
			return this;
		}

		public MarkerOptions SetIcon(BitmapDescriptor iconDescriptor)
		{
			return this;
		}

		public MarkerOptions Flat(bool flat)
		{
			return this;
		}

		public MarkerOptions SetPosition(LatLng latlng)
		{
			Position = latlng;
			return this;
		}

		public MarkerOptions SetTitle(string title)
		{
			Title = title;
			return this;
		}

		public MarkerOptions SetSnippet(string snippet)
		{
			Snippet = snippet;
			return this;
		}
	}

	public sealed class Marker : Java.Lang.Object
	{
		readonly GoogleMap _map;

		internal Marker(GoogleMap map, MarkerOptions options)
		{
			_map = map;
			Position = options.Position;
			Title = options.Title;
			Snippet = options.Snippet;
		}

		public LatLng Position { get; private set; }

		public string Title { get; private set; }

		public string Snippet { get; private set; }

		public bool IsInfoWindowShown { get; internal set; }

		/// <summary>
		/// Takes the marker off its map.
		/// </summary>
		public void Remove()
		{
			_map.RemoveMarker(this);
		}
	}
}
