/*
 * Flattens check-in place data into one list of typed rows for a RecyclerView, where each row's
 * ItemType is also its view type. initData builds the rows section by section, a header followed
 * by its data, and records divider skip positions; ChangeListType rebuilds both for a new list
 * type. In Events mode the list is an optional search section plus events; otherwise it is
 * earlier-today, suggested, custom, search and place sections closed by a footer. Sections with no
 * data, and the search section when no search action is given, are left out.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters.ViewHolders;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Resources;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using ViewHolder = Android.Support.V7.Widget.RecyclerView.ViewHolder;

namespace Zalvidor.Droid.Adapters
{
    public class PlacesAdapter : RecyclerView.Adapter
    {
        public PlacesAdapter(Action searchButtonAction, CheckInPlacesType placesType,
            WebSuggestedPlace earlierTodaySuggestedPlace, WebSuggestedPlace[] suggestedPlaces, WebPlace[] customPlaces,
            WebPlace[] places, WebPlace[] events, bool isSearchedPlaces, CheckInActivity checkInActivity)
        {
            _searchButtonAction = searchButtonAction;
            _isSearchedPlaces = isSearchedPlaces;
            _checkInActivity = checkInActivity;
            // Created once; ChangeListType clears it before initData records the new positions.
            _dividerIndices = new List<int>();
            _earlierTodaySuggestedPlace = earlierTodaySuggestedPlace;
            _suggestedPlaces = suggestedPlaces;
            _customPlaces = customPlaces;
            _places = places;
            _events = events;
            _placesType = placesType;
            // initData reads Length on each array used for the current type, so those arrays must
            // not be null; only the earlier-today place may be null.
            initData();
        }

        public override int ItemCount => _data.Count;

        public override int GetItemViewType(int position)
        {
            // The row's ItemType value is the view type, which OnCreateViewHolder casts back.
            return (int) _data[position].Type;
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var type = (ItemType) viewType;
            switch (type)
            {
                case ItemType.Header:
                    return new PlaceHeaderViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.view_place_header, parent, false));

                case ItemType.Footer:
                    return new PoweredByViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.view_powered_by, parent, false));

                case ItemType.Search:
                    return new SearchButtonViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.view_search_button, parent, false));

                case ItemType.DataPlace:
                    return new PlaceViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.view_place, parent, false), _checkInActivity);

                case ItemType.DataCustomPlace:
                    return new CustomPlaceViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.view_custom_place, parent, false), _checkInActivity);

                case ItemType.DataSuggestedPlace:
                    return new SuggestedPlaceViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.view_suggested_place, parent, false), _checkInActivity);

                case ItemType.DataEvent:
                    return new EventViewHolder(LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.view_event, parent, false), _checkInActivity);

                // Reached only for a view type outside ItemType.
                default:
                    throw new Exception("Unexpected item type: " + type);
            }
        }

        /// <summary>
        /// Casts the row's Data to what initData stored for it: a string for headers, WebPlace or
        /// WebSuggestedPlace for data rows. The footer holder needs no data; any other holder
        /// throws.
        /// </summary>
        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            if (holder is PlaceHeaderViewHolder)
                ((PlaceHeaderViewHolder) holder).Bind((string) _data[position].Data);
            else if (holder is SearchButtonViewHolder)
            {
                // The button text follows the current list type, so it changes after
                // ChangeListType.
                var searchButtonText = _placesType == CheckInPlacesType.Events
                       ? Strings.CheckInEventsSearch
                       : Strings.CheckInPlacesSearch;
                ((SearchButtonViewHolder) holder).Bind(_searchButtonAction, searchButtonText);
            }
            else if (holder is PlaceViewHolder)
                ((PlaceViewHolder) holder).BindPlace((WebPlace) _data[position].Data, false, _isSearchedPlaces);
            else if (holder is CustomPlaceViewHolder)
                ((CustomPlaceViewHolder) holder).Bind((WebPlace) _data[position].Data);
            else if (holder is SuggestedPlaceViewHolder)
                ((SuggestedPlaceViewHolder) holder).Bind((WebSuggestedPlace) _data[position].Data, _isSearchedPlaces);
            else if (holder is EventViewHolder)
                ((EventViewHolder) holder).Bind((WebPlace) _data[position].Data);
            else if (!(holder is PoweredByViewHolder))
                throw new Exception("Unexpected view holder type: " + holder);
        }

        /// <summary>
        /// Hands the recorded indices to the divider as positions to skip.
        /// </summary>
        public void initDivider(RecyclerViewDivider divider)
        {
            divider.AddSkipIndexRange(_dividerIndices);
        }

        public void ChangeListType(CheckInPlacesType type)
        {
            _placesType = type;
            // The same list is cleared in place so it holds only positions for the new layout.
            _dividerIndices.Clear();
            initData();
        }


        private void initData()
        {
            // A new list replaces the old rows on each build.
            _data = new List<CustomItem>();

            if (_placesType == CheckInPlacesType.Events)
            {
                if (_searchButtonAction != null)
                {
                    addDataItem(ItemType.Header, false, Strings.CheckInEventsHeaderSearch);
                    addDataItem(ItemType.Search);
                }

                if (_events.Length != 0)
                {
                    addDataItem(ItemType.Header, false, Strings.CheckInPlacesHeaderEvents);
                    addDataRange(ItemType.DataEvent, _events);
                }
            }
            else
            {
                if (_earlierTodaySuggestedPlace != null)
                {
                    addDataItem(ItemType.Header, false, Strings.CheckInPlacesHeaderEarlierToday);
                    addDataItem(ItemType.DataSuggestedPlace, false, _earlierTodaySuggestedPlace);
                }

                if (_suggestedPlaces.Length != 0)
                {
                    addDataItem(ItemType.Header, false, Strings.CheckInPlacesHeaderSuggestedPlaces);
                    addDataRange(ItemType.DataSuggestedPlace, _suggestedPlaces);
                }

                if (_customPlaces.Length != 0)
                {
                    addDataItem(ItemType.Header, false, Strings.CheckInPlacesHeaderCustomPlaces);
                    addDataRange(ItemType.DataCustomPlace, _customPlaces);
                }

                if (_searchButtonAction != null)
                {
                    addDataItem(ItemType.Header, false, Strings.CheckInPlacesHeaderSearch);
                    addDataItem(ItemType.Search);
                }

                if (_places.Length != 0)
                {
                    addDataItem(ItemType.Header, false, Strings.CheckInPlacesHeaderPlaces);
                    addDataRange(ItemType.DataPlace, _places);
                }

                addDataItem(ItemType.Footer);
            }
        }

        /// <summary>
        /// Example in places mode with an earlier-today place, two suggested places and nothing
        /// else: header 0, place 1, header 2, suggestions 3 and 4, footer 5, and recorded indices
        /// 1, 2, 3, 5, 6.
        /// </summary>
        private void addDataItem(ItemType itemType, bool showDivider = false, object data = null)
        {
            _data.Add(new CustomItem {Type = itemType, Data = data});
            // Every call in initData passes false, so each single row records the index just past
            // it, i.e. the position of the following row.
            if (!showDivider) _dividerIndices.Add(_data.Count);
        }

        /// <summary>
        /// Adds one row per element and records only the index just past the last one; an empty
        /// collection records nothing.
        /// </summary>
        private void addDataRange(ItemType itemType, System.Collections.ICollection data)
        {
            var index = 0;
            foreach (var d in data)
            {
                _data.Add(new CustomItem {Type = itemType, Data = d});
                index++;
                if (data.Count == index)
                    _dividerIndices.Add(_data.Count);
            }
        }


        /// <summary>
        /// Rows in display order, replaced by initData.
        /// </summary>
        private IList<CustomItem> _data;

        private CheckInActivity _checkInActivity;
        private readonly Action _searchButtonAction;
        private readonly bool _isSearchedPlaces;
        /// <summary>
        /// Positions collected by addDataItem and addDataRange for initDivider.
        /// </summary>
        private IList<int> _dividerIndices;
        private WebSuggestedPlace _earlierTodaySuggestedPlace;
        private WebSuggestedPlace[] _suggestedPlaces;
        private WebPlace[] _customPlaces;
        private WebPlace[] _places;
        private WebPlace[] _events;
        private CheckInPlacesType _placesType;

        /// <summary>
        /// Values are used as RecyclerView view types, so they must stay distinct.
        /// </summary>
        public enum ItemType
        {
            Header = 0,
            Footer = 1,
            Search = 2,
            DataPlace = 3,
            DataCustomPlace = 4,
            DataSuggestedPlace = 5,
            DataEvent = 6
        }

        /// <summary>
        /// One row: its type and the object its holder binds, a string, WebPlace, WebSuggestedPlace
        /// or null.
        /// </summary>
        private class CustomItem
        {
            public ItemType Type;
            public object Data;
        }
    }
}
