/*
 * Runs a delayed event search and stores the latest results in Events. Each Search call first
 * cancels every pending request and then waits 1.5 seconds before querying the web API. A newer
 * call, or CancelRequests, can therefore cancel an older one during the wait or the request. The
 * cancellation sources live in a shared list: each search adds its own and removes it when it
 * finishes. SearchStartedEvent fires only after the wait has passed. SearchCompletedEvent fires on
 * every exit path, reporting whether Events was replaced.
 */
using System;
using System.Linq;
using GalviLor.ServiceLocator;
using System.Threading.Tasks;
using Zalvidor.Services;
using Zalvidor.WebApi;
using Zalvidor.Util;
using System.Collections.Generic;
using System.Threading;
using System.Dynamic;

namespace Zalvidor.ViewModel
{
	public class CheckInEventsSearchViewModel : BaseViewModel
	{
	    #region constants

	    /// <summary>
	    /// Seconds to wait before sending a query; TimeSpan.FromSeconds turns 1.5 into 1500 ms.
	    /// </summary>
	    private const double SearchDelay = 1.5;

	    #endregion constants

		#region data

        public WebEventPlace[] Events { get; private set; }
	    /// <summary>
	    /// One source per search still running; a search removes its own entry in its finally
	    /// block.
	    /// </summary>
	    private List<CancellationTokenSource> _cancellationTokenSources;

        #endregion data

		#region public events
		public event Action SearchStartedEvent;
		public event Action<bool> SearchCompletedEvent;
		#endregion public events

		#region constructor
	    public CheckInEventsSearchViewModel()
	    {
	        _cancellationTokenSources = new List<CancellationTokenSource>();
	    }
		#endregion constructor

		#region public methods
		/// <summary>
		/// Nothing is awaited here, so the call returns before the search runs; failures are
		/// handled inside PerformSearchRequestWithDelay.
		/// </summary>
		public async void Search(string query)
		{
            PerformSearchRequestWithDelay(query, delayRequest : true);
        }

	    public void ClearCurrentSearchResults()
	    {
	        Events = new WebEventPlace[] {};
	    }
        #endregion public methods

        #region deinitialization
        public void CancelRequests()
        {
            // The loop works on a copy, and the shared list is emptied first, so a search that
            // removes its own source while finishing cannot alter the collection being enumerated.
            var cancellationTokenSources = new List<CancellationTokenSource>(_cancellationTokenSources);
            _cancellationTokenSources.Clear();

            foreach (var ctSource in cancellationTokenSources)
            {
                // A source may already be cancelled, so only the ones that are not get Cancel.
                if (!ctSource.IsCancellationRequested)
                {
                    ctSource.Cancel();
                }
            }
        }

        #endregion deinitialization

        #region network request

        private async void PerformSearchRequestWithDelay(string query, bool delayRequest)
        {
            // Only the newest query survives: if "a" and then "ab" are typed within 1.5 s, the
            // first call's wait is cancelled and only "ab" is sent.
            CancelRequests();
            bool newResults = false;

            CancellationTokenSource cancellationTokenSource = null;
            try
            {
                cancellationTokenSource = new CancellationTokenSource();
                _cancellationTokenSources.Add(cancellationTokenSource);

                // Delay the search
                if (delayRequest)
                {
                    // Cancelling during the wait throws from Task.Delay, and the catch block
                    // filters that out; the check below covers cancellation that lands just after
                    // the wait ends.
                    await Task.Delay(TimeSpan.FromSeconds(SearchDelay), cancellationTokenSource.Token);
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }
                }

                FireSearchStartedEvent();

                var api = ServiceLocator.Locate<IWebApi>();
                var response = await api.SearchEvents(query, cancellationTokenSource.Token);

                // A response that arrives after cancellation is dropped, so a slower older query
                // cannot overwrite newer results.
                if (!cancellationTokenSource.IsCancellationRequested)
                {
                    Events = response.Results.ToArray();
                    newResults = true;
                }
            }
            catch (Exception e)
            {
                // A transport failure whose inner Java IO exception message starts with this text
                // is dropped without HandleException; finally still reports completion with false.
                if (e is WebApiTransportException && e.InnerException is Java.IO.IOException &&
                    e.InnerException.Message.StartsWith("unexpected end of stream", StringComparison.Ordinal))
                {
                    return;
                }
                // Cancellations are an expected outcome of typing ahead, so they are not passed on
                // as errors.
                if (!CanceledHelper.IsCanceledException(e))
                {
                    HandleException(e);
                }
            }
            finally
            {
                // If CancelRequests already cleared the list, Remove just returns false.
                // Completion is reported even for cancelled or failed searches, with false unless
                // new results were stored.
                _cancellationTokenSources.Remove(cancellationTokenSource);
                FireSearchCompletedEvent(newResults);
            }
        }

	    private void FireSearchStartedEvent()
	    {
	        SearchStartedEvent?.Invoke();
	    }

	    private void FireSearchCompletedEvent(bool newItems)
	    {
            SearchCompletedEvent?.Invoke(newItems);
	    }
		#endregion network requests
	}
}
