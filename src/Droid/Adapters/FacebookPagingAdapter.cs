/*
 * Shows a Graph API list in a RecyclerView one page at a time, with one extra loading row after
 * the items while another page is queued or running. Binding that loading row starts the next
 * request, so pages are fetched as the user scrolls to the end. The response callback appends the
 * page, reads the next "after" cursor and queues the follow-up request. Subclasses supply view
 * holders, the loading layout, request setup and JSON item conversion, and call OnCreate to queue
 * the first page, while OnSaveInstanceState and the constructor carry items and cursor across
 * recreation.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Org.Json;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.Utils;
using Zalvidor.Util;
using Xamarin.Facebook;
using ViewHolder = Android.Support.V7.Widget.RecyclerView.ViewHolder;

namespace Zalvidor.Droid.Adapters
{
	public abstract class FacebookPagingAdapter<TFragment, TItem, TViewHolder> : RecyclerView.Adapter where TFragment : BaseFragment where TViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
    {
        /// <summary>
        /// Every request built by CreateRequest reports back through this one object; OnDestroy
        /// clears it.
        /// </summary>
        private RequestCallback _requestCallback;

        protected TFragment _fragment;
        protected List<TItem> _items;
        /// <summary>
        /// Set only while a request is running; ExecuteNextRequest will not start another while it
        /// is set, and OnResponse clears it.
        /// </summary>
        private GraphRequestAsyncTask _currentRequestTask;
        /// <summary>
        /// The queued request for the next page. It stays set while its task runs, so the loading
        /// row remains visible until the response arrives, and error retries can reuse it.
        /// </summary>
        private GraphRequest _nextRequest;
        /// <summary>
        /// Cursor of the queued page, kept beside _nextRequest so it can be saved and the request
        /// rebuilt after restore.
        /// </summary>
        private string _nextAfterToken;

        private const int PagingLimit = 0;

        /// <summary>
        /// View types for real items and for the single trailing loading row.
        /// </summary>
        private const int ItemViewType = 1;
        private const int LoadingViewType = 2;

        private const string StateItems = "Items";
        private const string StateNextAfterToken = "NextAfterToken";

        protected abstract TViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent);

        protected abstract void OnBindItemViewHolder(TItem item, TViewHolder holder);
        protected abstract int GetLoadingLayoutResId();

        protected abstract void OnCreateRequest(GraphRequest request);

        protected abstract string SerializeItem(TItem item);
        protected abstract TItem DeserializeItem(string jsonString);

        /// <summary>
        /// Restores items through the given deserializer and reads back the saved cursor; no
        /// request is queued here, that waits for OnCreate.
        /// </summary>
        public FacebookPagingAdapter(Bundle savedInstanceState, Func<string, TItem> deserializer, TFragment fragment)
        {
            _requestCallback = new RequestCallback(this);
            _fragment = fragment;
            _items = new List<TItem>();
            _currentRequestTask = null;
            _nextRequest = null;
            _nextAfterToken = null;

            if (savedInstanceState != null)
            {
                var itemsAsStrings = savedInstanceState.GetStringArray(StateItems);
                if (itemsAsStrings != null)
                {
                    foreach (var jsonString in itemsAsStrings)
                    {
                        _items.Add(deserializer(jsonString));
                    }
                }
                _nextAfterToken = savedInstanceState.GetString(StateNextAfterToken);
            }
        }

        /// <summary>
        /// Each item is stored as the JSON string SerializeItem returns, and a null cursor is
        /// stored as well, so a restore after the last page queues nothing.
        /// </summary>
        public void OnSaveInstanceState(Bundle outState)
        {
            if (_items != null)
            {
                string[] jsonStrings = new string[_items.Count];
                int i = 0;
                foreach (var item in _items)
                {
                    jsonStrings[i] = SerializeItem(item);
                    i++;
                }
                outState.PutStringArray(StateItems, jsonStrings);
            }
            outState.PutString(StateNextAfterToken, _nextAfterToken);
        }

        /// <summary>
        /// Drops every reference and cancels a running task; afterwards ItemCount is 0 and
        /// OnResponse returns at once because _fragment is null.
        /// </summary>
        public void OnDestroy()
        {
            _requestCallback = null;
            _fragment = null;
            _items = null;
            if (_currentRequestTask != null)
                _currentRequestTask.Cancel(true);
            _nextRequest = null;
            _nextAfterToken = null;
        }

        #region RecyclerView.Adapter

        /// <summary>
        /// Items plus one loading row while a page is queued or running: 20 items with a queued
        /// request give 21.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (_items != null)
                {
                    int count = _items.Count;
                    if (_currentRequestTask != null || _nextRequest != null)
                        count++;
                    return count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Any position past the items is the loading row, e.g. position 20 when there are 20
        /// items.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (_items != null)
            {
                if (position < _items.Count)
                    return ItemViewType;
                return LoadingViewType;
            }
            return 0;
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);

            if (viewType == ItemViewType)
                return OnCreateItemViewHolder(inflater, parent);
            else if (viewType == LoadingViewType)
            {
                var view = inflater.Inflate(GetLoadingLayoutResId(), parent, false);
                return new LoadingViewHolder(view);
            }

            return null;
        }

        /// <summary>
        /// Binding the loading row is the paging trigger: it starts the queued request once the row
        /// is bound. Repeat binds do no harm because ExecuteNextRequest ignores calls while a task
        /// runs.
        /// </summary>
        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            if (holder is TViewHolder)
            {
                if (_items != null)
                {
                    TItem item = _items[position];
                    OnBindItemViewHolder(item, (TViewHolder)holder);
                }
            }
            else if (holder is LoadingViewHolder)
                ExecuteNextRequest();
        }

        #endregion //RecyclerView.Adapter

        /// <summary>
        /// Subclasses call this to queue the first request, or to resume from the restored cursor.
        /// Restored items without a cursor were the last page, so nothing is queued then.
        /// </summary>
        protected void OnCreate()
        {
            if (_nextAfterToken != null || _items.Count == 0)
                _nextRequest = CreateRequest(_nextAfterToken);
        }

        private GraphRequest CreateRequest(string after)
        {
            var parameters = new Bundle();
            // Every request carries the device's default locale, and the "after" cursor only for
            // pages after the first.
            parameters.PutString("locale", Java.Util.Locale.Default.ToString());

            if (after != null)
                parameters.PutString("after", after);

            var request = new GraphRequest(AccessToken.CurrentAccessToken, "", parameters,
                HttpMethod.Get, _requestCallback);

            // The subclass configures the request before it is returned; it uses the access token
            // current at creation time.
            OnCreateRequest(request);

            return request;
        }

        private void ExecuteNextRequest()
        {
            // At most one page is fetched at a time, and nothing happens when no page is queued.
            if (_currentRequestTask != null || _nextRequest == null)
                return;

            _currentRequestTask = _nextRequest.ExecuteAsync();
        }

        private void OnResponse(GraphResponse response)
        {
            // Responses arriving after OnDestroy are dropped here.
            if (_fragment == null)
                return;

            // Cleared first so the ExecuteNextRequest calls below can retry the same queued
            // request.
            _currentRequestTask = null;

            var requestError = response.Error;
            if (requestError != null)
            {
                // The login manager resolves the error through the fragment, then the same page is
                // requested again.
                if (requestError.GetCategory() == FacebookRequestError.Category.LoginRecoverable)
                {
                    var loginManager = Xamarin.Facebook.Login.LoginManager.Instance;
                    loginManager.ResolveError(_fragment, response);
                    ExecuteNextRequest();
                    return;
                }

                // Transient errors are retried straight away with the same queued request.
                if (requestError.GetCategory() == FacebookRequestError.Category.Transient)
                {
                    ExecuteNextRequest();
                    return;
                }

                // Any other error ends paging: queued request and cursor are dropped and the
                // loading row, at index _items.Count, is removed before the alert.
                if (_nextRequest != null)
                {
                    _nextRequest = null;
                    _nextAfterToken = null;
                    NotifyItemRemoved(_items.Count);
                }

                var exception = new FacebookRequestException(Resources.Strings.GetFacebookAlbumsErrorMessage, requestError.Exception);
                ViewUtils.ShowAlert((AppCompatActivity)_fragment.Activity, exception);
                return;
            }

            var items = new List<TItem>();
            string newAfterToken = null;

            var responseObject = response.JSONObject;
            var dataArray = responseObject.OptJSONArray("data");
            if (dataArray != null)
            {
                for (int i = 0; i < dataArray.Length(); i++)
                {
                    try
                    {
                        // One item that fails to deserialize ends the whole page: none of it is
                        // added and paging stops as for a request error.
                        var deserializedItem = DeserializeItem(dataArray.GetJSONObject(i).ToString());
                        items.Add(deserializedItem);
                    }
                    catch (Exception exception)
                    {
                        if (_nextRequest != null)
                        {
                            _nextRequest = null;
                            _nextAfterToken = null;
                            NotifyItemRemoved(_items.Count);
                        }
                        ViewUtils.ShowAlert((AppCompatActivity)_fragment.Activity, exception);
                        return;
                    }
                }
            }

            // The cursor is read only when the page had items, so an empty page ends paging even
            // if the response carries a cursor.
            if (items.Count > 0)
            {
                var pagingObject = responseObject.OptJSONObject("paging");
                if (pagingObject != null)
                {
                    var cursorsObject = pagingObject.OptJSONObject("cursors");
                    if (cursorsObject != null)
                    {
                        newAfterToken = cursorsObject.OptString("after", null);
                    }
                }
            }

            // The loading row of the page just answered is removed; the new items are then
            // inserted at its position.
            if (_nextRequest != null)
            {
                NotifyItemRemoved(_items.Count);

                _nextRequest = null;
                _nextAfterToken = null;
            }

            if (newAfterToken != null)
            {
                _nextRequest = CreateRequest(newAfterToken);
                _nextAfterToken = newAfterToken;
            }

            _items.AddRange(items);
            // Example: 20 items, 25 new ones and a next cursor: items become 45 and 26 rows are
            // inserted from index 20, the 25 items plus a new loading row at 45. A last page of 5
            // with no cursor inserts 5 rows at 20.
            int insertedItemCount = items.Count + (_nextRequest != null ? 1 : 0);
            if (insertedItemCount > 0)
            {
                NotifyItemRangeInserted(_items.Count - items.Count, insertedItemCount);
            }
        }

        /// <summary>
        /// Passes the Java GraphRequest callback on to OnResponse of the owning adapter.
        /// </summary>
        private class RequestCallback : Java.Lang.Object, GraphRequest.ICallback
        {
            readonly FacebookPagingAdapter<TFragment, TItem, TViewHolder> _parent;

            public RequestCallback(FacebookPagingAdapter<TFragment, TItem, TViewHolder> parent)
            {
                _parent = parent;
            }

            void GraphRequest.ICallback.OnCompleted(GraphResponse response)
            {
                _parent.OnResponse(response);
            }
        }

        /// <summary>
        /// Holder for the loading row; OnBindViewHolder recognises it by its type.
        /// </summary>
        private class LoadingViewHolder : RecyclerView.ViewHolder
        {
            public LoadingViewHolder(View view)
                : base(view)
            {
            }
        }
    }
}
