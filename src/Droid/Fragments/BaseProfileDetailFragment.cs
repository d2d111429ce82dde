/*
 * Ties profile detail screens to the shared timeline layout and takes their title from the profile
 * view model, which is held in the base fragment's _viewModel field.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvidor.Droid.Adapters;
using Zalvidor.Droid.Fragments;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Strings = Zalvidor.Resources.Strings;

namespace Zalvidor.Droid.Fragments
{
	public abstract class BaseProfileDetailFragment : BaseTimelineFragment
	{
		public override int LayoutRes => Resource.Layout.fragment_timeline;

		public override string Title => ViewModel.Title;

		#region Properties

		protected BaseProfileDetailViewModel ViewModel
		{
			get => _viewModel as BaseProfileDetailViewModel;
			set
			{
				_viewModel = value;
			}
		}

		#endregion
	}
}
