/*
 * Lets the user type a place name, resolves it through the Google Places client to coordinates,
 * and moves a Google map there, after which the view model is told of the new centre and its
 * SearchCompletedEvent refills the list and the map markers. The Places client reports back to
 * this same fragment twice in a row: first with autocomplete predictions, then with the place
 * fetched for the first prediction. The map arrives asynchronously, so _map stays null until
 * OnMapReady and each map step checks for it. _ignoreCameraChange is shared by the marker tap
 * handler, the animation callback and OnCameraChange, so camera moves they cause are only stored
 * in the view model and are not reported through CenterOfMapUpdated.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Support.V4.App;
using Zalvidor.WebApi;
using Zalvidor.ViewModel;
using Zalvidor.Resources;
using Zalvidor.Droid.Activities;
using Android.Gms.Maps;
using Plugin.Geolocator.Abstractions;
using System.Collections.Generic;
using Android.Gms.Maps.Model;
using System.Linq;
using Android.Support.V7.Widget;
using Android.Content;
using Zalvidor.Droid.Adapters;
using Google.Places;
using Android.Gms.Tasks;
using System.Collections;
using Cheeseknife = Com.Lilarcor.Cheeseknife;

namespace Zalvidor.Droid.Fragments {
    /// <summary>
    /// Implements the map-ready, editor-action and Places task listener interfaces itself, so both
    /// Places responses arrive in IOnSuccessListener.OnSuccess and are told apart there by result
    /// type.
    /// </summary>
    public class SearchCheckInPlacesFragment : BaseToolbarFragment, TextView.IOnEditorActionListener, IOnMapReadyCallback, IOnSuccessListener, IOnFailureListener {
        /// <summary>
        /// Bundle keys for the starting centre, written by NewInstance and read back in
        /// RestoreViewModel.
        /// </summary>
        public const string LatitudeArg = "Latitude";
        public const string LongitudeArg = "Longitude";

        PlacesAdapter _placesAdapter;
        /// <summary>
        /// Keyed by GetPlaceID, so a place that appears again in a new result set keeps its
        /// existing marker instead of being redrawn.
        /// </summary>
        Dictionary<string, Marker> _markers = new Dictionary<string, Marker> { };
        GalviLor.AdapterViews.RecyclerViewDivider _divider;

        /// <summary>
        /// Set by a marker tap or at the end of a MoveTo animation; the next camera change only
        /// stores the centre and clears it again.
        /// </summary>
        bool _ignoreCameraChange;
        MoveToAnimationCallback _moveToAnimationCallback;

        IPlacesClient _placesApiClient;
        SupportMapFragment _mapFragment;
        GoogleMap _map;

        [Cheeseknife.InjectView(Resource.Id.edit_text)]
        EditText _searchEditText;
        [Cheeseknife.InjectView(Resource.Id.status_label)]
        TextView _statusTextView;
        [Cheeseknife.InjectView(Resource.Id.recycler_view)]
        RecyclerView _recyclerView;

        /// <summary>
        /// With a null position the bundle holds no coordinates, and RestoreViewModel then leaves
        /// the view model's centre unset.
        /// </summary>
        public static SearchCheckInPlacesFragment NewInstance(Position position) {
            var res = new SearchCheckInPlacesFragment();
            var bundle = new Bundle();
            if (position != null) {
                bundle.PutDouble(LatitudeArg, position.Latitude);
                bundle.PutDouble(LongitudeArg, position.Longitude);
            }
            res.Arguments = bundle;
            return res;
        }

        #region IOnMapReadyCallback
        /// <summary>
        /// Turns off the extra map layers and hooks the camera, marker and info window events; if a
        /// centre is already known from saved state or arguments, the camera animates straight to
        /// it.
        /// </summary>
        void IOnMapReadyCallback.OnMapReady(GoogleMap googleMap) {
            _map = googleMap;
            _map.BuildingsEnabled = false;
            _map.MyLocationEnabled = false;
            _map.TrafficEnabled = false;
            _map.SetIndoorEnabled(false);
            _map.CameraChange += OnCameraChange;
            _map.MarkerClick += OnMarkerClick;
            _map.InfoWindowClick += OnInfoWindowClick;

            if (ViewModel.Latitude.HasValue && ViewModel.Longitude.HasValue) {
                MoveTo(ViewModel.Latitude.Value, ViewModel.Longitude.Value);
            }
        }
        #endregion

        #region IOnSuccessListener
        /// <summary>
        /// Handles the autocomplete response started by PerformSearch and the fetch-place response
        /// started here; any other result type throws.
        /// </summary>
        void IOnSuccessListener.OnSuccess(Java.Lang.Object result) {
            if (result is FindAutocompletePredictionsResponse autocompleteResponse) {
                IList<AutocompletePrediction> predictions = autocompleteResponse.AutocompletePredictions;
                // Only the first prediction is used; with no predictions the search ends with no
                // results and the field can be used again.
                if (predictions.Count > 0) {
                    AutocompletePrediction choice = predictions[0];
                    // Only the coordinates of the chosen place are requested, and this fragment is
                    // passed as both listeners again so the fetch result comes back into this
                    // method.
                    List<Place.Field> placeFields = new List<Place.Field>();
                    placeFields.Add(Place.Field.LatLng);
                    FetchPlaceRequest request = FetchPlaceRequest.NewInstance(choice.PlaceId, placeFields);
                    _placesApiClient.FetchPlace(request).AddOnSuccessListener(this).AddOnFailureListener(this);
                } else {
                    _statusTextView.Text = Strings.CheckInPlacesSearchNoResults;
                    _statusTextView.Visibility = ViewStates.Visible;
                    _progressBar.Visibility = ViewStates.Gone;
                    _searchEditText.Enabled = true;
                }
            } else if (result is FetchPlaceResponse placeResponse) {
                // A place with no coordinates is treated like no result, and the markers are
                // cleared so places from an earlier search are not left on the map.
                LatLng coordinates = null;
                if (placeResponse.Place != null) {
                    coordinates = placeResponse.Place.LatLng;
                }
                if (coordinates != null) {
                    // The centre goes to the view model directly with false; when the animation
                    // finishes, its callback sets _ignoreCameraChange so the following camera
                    // change only stores the centre.
                    MoveTo(coordinates.Latitude, coordinates.Longitude);
                    ViewModel.CenterOfMapUpdated(coordinates.Latitude, coordinates.Longitude, false);
                } else {
                    _statusTextView.Text = Strings.CheckInPlacesSearchNoResults;
                    _statusTextView.Visibility = ViewStates.Visible;
                    _recyclerView.Visibility = ViewStates.Gone;
                    _progressBar.Visibility = ViewStates.Gone;
                    _searchEditText.Enabled = true;
                    if (_map != null) {
                        _map.Clear();
                        _markers.Clear();
                    }
                }
            } else {
                throw new Exception("Unhandled type: " + result.GetType());
            }
        }

        /// <summary>
        /// A failure of either Places request unlocks the search field and hides the progress bar
        /// before the base class handles the exception.
        /// </summary>
        void IOnFailureListener.OnFailure(Java.Lang.Exception e) {
            _statusTextView.Visibility = ViewStates.Visible;
            _recyclerView.Visibility = ViewStates.Visible;
            _progressBar.Visibility = ViewStates.Gone;
            _searchEditText.Enabled = true;
            HandleException(e);
        }
        #endregion

        public override int LayoutRes
		{
			get { return Resource.Layout.fragment_check_in_places_search; }
		}

        public override string Title {
            get { return Strings.CheckInPlacesSearchTitle; }
        }

        /// <summary>
        /// _viewModel is held by the base class; the cast yields null if the stored view model is
        /// of another type.
        /// </summary>
        protected CheckInPlacesSearchViewModel ViewModel {
            get { return _viewModel as CheckInPlacesSearchViewModel; }
            set { _viewModel = value; }
        }

        /// <summary>
        /// Created once per fragment, before the view exists; PerformSearch and OnSuccess both use
        /// this client.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);
            _placesApiClient = PlacesApi.CreateClient(Context);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var result = base.OnCreateView(inflater, container, savedInstanceState);
            ConfigureElements();
            return result;
        }

        public override void OnDestroy() {
            base.OnDestroy();
            ViewModel.CancelRequests();
        }

        /// <summary>
        /// OnSearchCompleted is subscribed on each restore and checks IsActive itself before
        /// touching any view.
        /// </summary>
        protected override void RestoreViewModel(Bundle savedInstanceState) {
            ViewModel = GetViewModelFromSavedState<CheckInPlacesSearchViewModel>(savedInstanceState);
            ViewModel.SearchCompletedEvent += OnSearchCompleted;

            // Arguments fill the centre only when the saved view model has none. A fragment created
            // with a null position has no coordinates in them and starts with no centre.
            if (!ViewModel.Latitude.HasValue || !ViewModel.Longitude.HasValue) {
                if (Arguments != null && Arguments.ContainsKey(LatitudeArg)) {
                    ViewModel.Latitude = Arguments.GetDouble(LatitudeArg);
                    ViewModel.Longitude = Arguments.GetDouble(LongitudeArg);
                }
            }
        }

        /// <summary>
        /// Runs on every OnCreateView. A map fragment already held by ChildFragmentManager is
        /// reused and a new one is added only when none is found, so no second map is created.
        /// Results already in the view model are shown again with the same status rules as
        /// OnSearchCompleted.
        /// </summary>
        void ConfigureElements() {
            _moveToAnimationCallback = new MoveToAnimationCallback(this);

            _mapFragment = (SupportMapFragment)ChildFragmentManager.FindFragmentById(Resource.Id.map);
            if (_mapFragment == null) {
                GoogleMapOptions mapOptions = new GoogleMapOptions();
                mapOptions.InvokeMapType(GoogleMap.MapTypeNormal);
                mapOptions.InvokeMapToolbarEnabled(false);
                mapOptions.InvokeRotateGesturesEnabled(false);
                mapOptions.InvokeScrollGesturesEnabled(true);
                mapOptions.InvokeTiltGesturesEnabled(false);
                mapOptions.InvokeZoomControlsEnabled(false);
                mapOptions.InvokeZoomGesturesEnabled(true);
                _mapFragment = SupportMapFragment.NewInstance(mapOptions);

                var transaction = ChildFragmentManager.BeginTransaction();
                transaction.Replace(Resource.Id.map, _mapFragment);
                transaction.Commit();
            }
            // The map is delivered to OnMapReady later; until then _map is null and map work is
            // skipped.
            _mapFragment.GetMapAsync(this);

            _searchEditText.Hint = Strings.CheckInPlacesSearchPlaceholder;
            _searchEditText.SetOnEditorActionListener(this);
            _searchEditText.RequestFocus();
            ((InputMethodManager)this.Context.GetSystemService(Context.InputMethodService)).ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
            _statusTextView.Text = Strings.CheckInPlacesSearchExplanation;
            _recyclerView.Visibility = ViewStates.Gone;

            // The layout manager and divider are set up only once, so a reused RecyclerView does
            // not collect a second divider decoration.
            if (_recyclerView.GetLayoutManager() == null) {
                _recyclerView.SetLayoutManager(new LinearLayoutManager(_parentActivity));
                _divider = new GalviLor.AdapterViews.RecyclerViewDivider(Resource.Dimension.card_divider);
                _divider.SkipFirst = _divider.SkipLast = 1;
                _divider.DrawableResource = Resource.Color.background_list_divider;
                _recyclerView.AddItemDecoration(_divider);
            }

            if (ViewModel.Places != null) {
                _placesAdapter = new PlacesAdapter(null, CheckInPlacesType.All, null, new WebSuggestedPlace[] { }, new WebPlace[] { }, ViewModel.Places, null, true, ((CheckInActivity)_parentActivity));

                _placesAdapter.initDivider(_divider);
                _recyclerView.SetAdapter(_placesAdapter);

                if (ViewModel.Places.Length == 0) {
                    _statusTextView.Text = Strings.CheckInPlacesSearchNoResults;
                    _statusTextView.Visibility = ViewStates.Visible;
                    _recyclerView.Visibility = ViewStates.Gone;
                } else {
                    _statusTextView.Visibility = ViewStates.Gone;
                    _recyclerView.Visibility = ViewStates.Visible;
                }

            }
        }

        #region TextView.IOnEditorActionListener
        /// <summary>
        /// Reacts only to the Search action from the search field and returns true to consume it;
        /// other actions return false. A query that trims to empty, such as "   ", resets the
        /// screen instead of starting a search.
        /// </summary>
        bool TextView.IOnEditorActionListener.OnEditorAction(TextView v, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) {
            if (v == _searchEditText && actionId == Android.Views.InputMethods.ImeAction.Search) {
                v.ClearFocus();
                ((InputMethodManager)Activity.GetSystemService(Context.InputMethodService)).HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);

                var query = _searchEditText.Text != null ? _searchEditText.Text.Trim() : "";
                if (string.IsNullOrEmpty(query)) {
                    ClearSearch();
                }
                else {
                    PerformSearch(query);
                }
                
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// With the flag set, after a marker tap or a MoveTo animation, the new target is only
        /// stored and the flag cleared; otherwise a pan or zoom by the user is reported to the view
        /// model with true.
        /// </summary>
        void OnCameraChange(object sender, GoogleMap.CameraChangeEventArgs e) {
            if (_ignoreCameraChange) {
                ViewModel.Latitude = e.Position.Target.Latitude;
                ViewModel.Longitude = e.Position.Target.Longitude;
                _ignoreCameraChange = false;
            } else {
                ViewModel.CenterOfMapUpdated(e.Position.Target.Latitude, e.Position.Target.Longitude, true);
            }
        }

        void OnMarkerClick(object sender, GoogleMap.MarkerClickEventArgs e) {
            // Leaving Handled false keeps the map's default marker behaviour of showing the info
            // window and moving the camera, and the flag makes that camera move count as not made
            // by the user.
            e.Handled = false;
            _ignoreCameraChange = true;
        }

        /// <summary>
        /// Maps the tapped info window's marker back to its place and hands it to CheckInActivity;
        /// a marker with no matching place is ignored.
        /// </summary>
        void OnInfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs e) {
            var place = GetPlaceForMarker(e.Marker);
            if (place != null) {
                ((CheckInActivity)_parentActivity).OnPlaceSelected(place, false, true);
            }
        }

        /// <summary>
        /// Places the bounds corners 150·√2 ≈ 212.1 from the centre at bearings 225 (south-west)
        /// and 45 (north-east), which is 150 along each axis, so the camera frames a square about
        /// 300 wide around the point with 0 padding over 300 ms. Does nothing before the map is
        /// ready.
        /// </summary>
        void MoveTo(double latitude, double longitude) {
            if (_map != null) {
                var southWest = ViewModel.ComputeOffset(latitude, longitude, 150 * Math.Sqrt(2), 225);
                var northEast = ViewModel.ComputeOffset(latitude, longitude, 150 * Math.Sqrt(2), 45);
                _map.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(new LatLngBounds(new LatLng(southWest.Item1, southWest.Item2), new LatLng(northEast.Item1, northEast.Item2)), 0), 300, _moveToAnimationCallback);
            }
        }

        /// <summary>
        /// Restores the explanation text and removes every marker; ViewModel.Places itself is left
        /// unchanged.
        /// </summary>
        void ClearSearch() {
            _statusTextView.Text = Strings.CheckInPlacesSearchExplanation;
            _statusTextView.Visibility = ViewStates.Visible;
            _recyclerView.Visibility = ViewStates.Gone;
            if (_map!=null) {
                _map.Clear();
                _markers.Clear();
            }
        }

        /// <summary>
        /// Locks the field and shows progress for the two chained Places requests; OnSuccess or
        /// OnFailure unlocks it again.
        /// </summary>
        async void PerformSearch(string query) {
            _statusTextView.Visibility = ViewStates.Gone;
            _recyclerView.Visibility = ViewStates.Gone;
            _progressBar.Visibility = ViewStates.Visible;
            _searchEditText.Enabled = false;

            var request = FindAutocompletePredictionsRequest.InvokeBuilder().SetQuery(query).Build();
            _placesApiClient.FindAutocompletePredictions(request).AddOnSuccessListener(this).AddOnFailureListener(this);
        }

        /// <summary>
        /// Skips events without new items and events that arrive while the fragment is not active;
        /// otherwise rebuilds the list and status text, then updates the markers.
        /// </summary>
        void OnSearchCompleted(bool newItems) {
            if (!newItems) return;
            if (IsActive) {
                _placesAdapter = new PlacesAdapter(null, CheckInPlacesType.All, null, new WebSuggestedPlace[] { }, new WebPlace[] { }, ViewModel.Places, null, true, ((CheckInActivity)_parentActivity));

                _placesAdapter.initDivider(_divider);
                _recyclerView.SetAdapter(_placesAdapter);

                if (ViewModel.Places.Length == 0) {
                    _statusTextView.Text = Strings.CheckInPlacesSearchNoResults;
                    _statusTextView.Visibility = ViewStates.Visible;
                    _recyclerView.Visibility = ViewStates.Gone;
                } else {
                    _statusTextView.Visibility = ViewStates.Gone;
                    _recyclerView.Visibility = ViewStates.Visible;
                }
                _progressBar.Visibility = ViewStates.Gone;
                _searchEditText.Enabled = true;

                if (_map != null) {
                    // Each current place found in the copy keeps its marker and is removed from
                    // the copy, new places get new markers, and markers still left in the copy are
                    // removed from the map. Example: old {a, b}, new places {b, c}: b is kept, c
                    // is added, a is removed.
                    var oldMarkers = new Dictionary<string, Marker>(_markers);
                    _markers.Clear();
                    
                    // One options object serves every new marker; position, title and snippet are
                    // overwritten before each AddMarker.
                    var options = new MarkerOptions();
                    options.Anchor(0.5f, 0.5f);
                    options.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.map_marker));
                    options.Flat(true);

                    if (ViewModel.Places != null) {
                        foreach (WebNormalPlace place in ViewModel.Places) {
                            var id = GetPlaceID(place);
                            if (oldMarkers.ContainsKey(id)) {
                                _markers[id] = oldMarkers[id];
                                oldMarkers.Remove(id);
                            }
                            else {
                                options.SetPosition(new LatLng(place.Coordinate.Latitude, place.Coordinate.Longitude));
                                options.SetTitle(place.Name);
                                options.SetSnippet(place.Subtitle);
                                var marker = _map.AddMarker(options);
                                
                                _markers[id] = marker;
                            }
                        }
                    }
                    foreach (var oldMarker in oldMarkers.Values) {
                        oldMarker.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// Source and ID are joined, so places from different sources that share an ID get
        /// different keys.
        /// </summary>
        string GetPlaceID(WebNormalPlace place) {
            return place.Source + ":" + place.ID;
        }

        /// <summary>
        /// Walks the current places and compares each one's stored marker with the tapped one;
        /// returns null when Places is null or nothing matches.
        /// </summary>
        WebNormalPlace GetPlaceForMarker(Marker marker) {
            if (ViewModel.Places != null) {
                foreach(WebNormalPlace place in ViewModel.Places) {
                    var id = GetPlaceID(place);
                    if (_markers.TryGetValue(id, out var currentMarker)) {
                        if (currentMarker.Equals(marker)) {
                            return place;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only OnFinish sets the flag; a cancelled animation leaves it as it was.
        /// </summary>
        class MoveToAnimationCallback : Java.Lang.Object, GoogleMap.ICancelableCallback {
            SearchCheckInPlacesFragment _parent;

            public MoveToAnimationCallback(SearchCheckInPlacesFragment parent) {
                _parent = parent;
            }

            void GoogleMap.ICancelableCallback.OnCancel() {
            }

            void GoogleMap.ICancelableCallback.OnFinish() {
                _parent._ignoreCameraChange = true;
            }
        }
    }
}
