/*
 * Base for list screens that report item changes to a view through events instead of raising
 * collection notifications itself. Subclasses change their own list, then call WillUpdate, one or
 * more of AddedIndices, UpdatedIndices, RemovedIndices or MovedIndex, and then DidUpdate, so a
 * view can apply the changes as one batch. A shared CancellationTokenSource lets one outstanding
 * request be cancelled, and a counter tracks nested "loading more" phases.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using GalviLor.ServiceLocator;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.ViewModel {
    public class BaseListViewModel : BaseRatingViewModel {
        protected CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Count of loading phases in progress, so nested loads are counted. LoadingMore and
        /// DoneLoadingMore must be called in pairs so the count returns to zero.
        /// </summary>
        protected int _isLoadingMore;

        public event Action<BaseListViewModel, int[]> AddedItems;
        public event Action<BaseListViewModel, int[]> UpdatedItems;
        public event Action<BaseListViewModel, int[]> RemovedItems;
        public event Action<BaseListViewModel, int, int> MovedItem;
        public event Action<BaseListViewModel> WillUpdateItems;
        public event Action<BaseListViewModel> DidUpdateItems;
        public event Action<BaseListViewModel> LoadingMoreItems;
        public event Action<BaseListViewModel> FinishedLoadingMoreItems;

        public BaseListViewModel() {
            _isLoadingMore = 0;
        }

        public bool IsLoadingMore {
            get { return _isLoadingMore > 0; }
        }

        /// <summary>
        /// Cancels, disposes and clears the current source. It does nothing when no source is set
        /// up, so it can be called more than once.
        /// </summary>
        public void CancelRequest() {
            if (_cancellationTokenSource != null) {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        protected void AddedIndices(List<int> items) {
            if (AddedItems != null) {
                AddedItems(this, items.ToArray());
            }
        }

        protected void MovedIndex(int fromIndex, int toIndex) {
            if(MovedItem != null) {
                MovedItem(this, fromIndex, toIndex);
            }
        }

        protected void UpdatedIndices(List<int> items) {
            if (UpdatedItems != null) {
                UpdatedItems(this, items.ToArray());
            }
        }

        protected void RemovedIndices(List<int> items) {
            if (RemovedItems != null) {
                RemovedItems(this, items.ToArray());
            }
        }

        protected void WillUpdate() {
            if (WillUpdateItems != null) {
                WillUpdateItems(this);
            }
        }

        protected void DidUpdate() {
            if (DidUpdateItems != null) {
                DidUpdateItems(this);
            }
        }

        protected void LoadingMore() {
            _isLoadingMore++;
            if (LoadingMoreItems != null) {
                LoadingMoreItems(this);
            }
        }

        protected void DoneLoadingMore() {
            _isLoadingMore--;
            if (FinishedLoadingMoreItems != null) {
                FinishedLoadingMoreItems(this);
            }
        }

        /// <summary>
        /// Indices must be ascending and distinct. Each removal shifts later items down by one, so
        /// the i-th index is reduced by i. For indices [1, 3] it removes position 1, then position
        /// 2, which now holds the item that was at 3.
        /// </summary>
        protected static void RemoveItemsAtIndices<T>(ObservableCollection<T> list, List<int> indices) {
            for (var i = 0; i < indices.Count; i++) {
                var adjustedIndex = (indices[i] - i);
                list.RemoveAt(adjustedIndex);
            }
        }

        /// <summary>
        /// Cancels any earlier request before creating a fresh source, so CancelRequest reaches
        /// only the newest request.
        /// </summary>
        protected void SetupCancellationToken() {
            CancelRequest();
            _cancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Expects a source created by SetupCancellationToken. It disposes and clears the source
        /// without cancelling it.
        /// </summary>
        protected void CleanUpCancellation() {
            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;
        }
    }
}
