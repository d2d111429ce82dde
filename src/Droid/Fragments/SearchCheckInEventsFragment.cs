using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Adapters;
using Zalvidor.Resources;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Cheeseknife = Com.Lilarcor.Cheeseknife;

namespace Zalvidor.Droid.Fragments
{
	/// <summary>
	/// Searches events by name while the user types. Choosing a result goes to
	/// CheckInActivity.OnPlaceSelected, as on the places search.
	/// </summary>
	public class SearchCheckInEventsFragment : BaseToolbarFragment
	{
		[Cheeseknife.InjectView(Resource.Id.edit_text)]
		EditText _searchEditText;
		[Cheeseknife.InjectView(Resource.Id.status_label)]
		TextView _statusTextView;
		[Cheeseknife.InjectView(Resource.Id.recycler_view)]
		RecyclerView _recyclerView;

		public static SearchCheckInEventsFragment NewInstance()
		{
			return new SearchCheckInEventsFragment();
		}

		public override int LayoutRes => Resource.Layout.fragment_check_in_events_search;

		public override string Title => Strings.CheckInEventsHeaderSearch;

		protected CheckInEventsSearchViewModel ViewModel
		{
			get => _viewModel as CheckInEventsSearchViewModel;
			set => _viewModel = value;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);

			_searchEditText.Hint = Strings.CheckInEventsSearch;
			// Every change searches; the view model waits for a pause in the typing.
			_searchEditText.TextChanged += (sender, e) => ViewModel.Search(_searchEditText.Text);
			_searchEditText.RequestFocus();

			_recyclerView.SetLayoutManager(new LinearLayoutManager(_parentActivity));
			_progressBar.Visibility = ViewStates.Gone;
			ShowResults();

			return view;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			ViewModel.SearchStartedEvent -= OnSearchStarted;
			ViewModel.SearchCompletedEvent -= OnSearchCompleted;
			ViewModel.CancelRequests();
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			ViewModel = GetViewModelFromSavedState<CheckInEventsSearchViewModel>(savedInstanceState);
			ViewModel.SearchStartedEvent += OnSearchStarted;
			ViewModel.SearchCompletedEvent += OnSearchCompleted;
		}

		void OnSearchStarted()
		{
			if (IsActive)
			{
				_progressBar.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Without new results the list stays as it was.
		/// </summary>
		void OnSearchCompleted(bool newItems)
		{
			if (!IsActive)
			{
				return;
			}

			_progressBar.Visibility = ViewStates.Gone;
			if (newItems)
			{
				ShowResults();
			}
		}

		/// <summary>
		/// Shows the events found, or says that none were. Before the first search there is
		/// nothing to show.
		/// </summary>
		void ShowResults()
		{
			if (ViewModel.Events == null)
			{
				_statusTextView.Visibility = ViewStates.Gone;
				_recyclerView.Visibility = ViewStates.Gone;
				return;
			}

			_recyclerView.SetAdapter(new PlacesAdapter(null, CheckInPlacesType.Events, null, new WebSuggestedPlace[] { }, new WebPlace[] { }, new WebPlace[] { }, ViewModel.Events, true, (CheckInActivity)_parentActivity));

			bool found = ViewModel.Events.Length > 0;
			_statusTextView.Text = Strings.CheckInPlacesSearchNoResults;
			_statusTextView.Visibility = found ? ViewStates.Gone : ViewStates.Visible;
			_recyclerView.Visibility = found ? ViewStates.Visible : ViewStates.Gone;
		}
	}
}
