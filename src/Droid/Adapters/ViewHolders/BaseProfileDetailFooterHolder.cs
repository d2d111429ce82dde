/*
 * Footer holder for a recycler list that shows or hides a progress bar. Setting ShowProgressBar
 * stores the flag and reruns Bind right away, so a subclass's Bind override also runs on every
 * toggle. Bind uses Invisible rather than Gone, so the bar keeps its layout space when hidden.
 */
using Android.Views;
using Android.Widget;

using Com.Lilarcor.Cheeseknife;

using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.ViewModel;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
	public class BaseProfileDetailFooterHolder : DecorRecyclerViewAdapter.Holder
	{
		[InjectView( Resource.Id.progress_bar )]
		protected ProgressBar ProgressBarElement { get; set; }

		bool _showProgressBar;
		public bool ShowProgressBar
		{
			get { return _showProgressBar; }
			set
			{
				_showProgressBar = value;
				Bind();
			}
		}

		public BaseProfileDetailFooterHolder( View view, BaseTimelineViewModel viewModel ) : base( view )
		{
		}

		public override void Bind()
		{
            ProgressBarElement.Visibility = ShowProgressBar ? ViewStates.Visible : ViewStates.Invisible;
		}
	}
}
