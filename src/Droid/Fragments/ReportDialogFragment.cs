/*
 * Full-screen dialog where the user types a report message and submits it through a
 * ReportViewModel. The view model travels as a serialized string in the fragment arguments and is
 * deserialized in each OnCreate, so a recreated dialog rebuilds it from those arguments. Typed
 * text is copied into its Description. A successful report dismisses the dialog and notifies a
 * parent fragment that implements ReportListener.
 */
using System;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using GalviLor.Droid.Fonts;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.Utils;
using Zalvidor.Droid.Views;
using Zalvidor.ViewModel;
using Strings = Zalvidor.Resources.Strings;

namespace Zalvidor.Droid.Fragments
{
	public class ReportDialogFragment : BaseDialogFragment
	{
		#region Constants

		private const string ArgViewModel = "image-path";

		#endregion

		public override string Title => Strings.ReportPageTitle;
		public override int LayoutRes => Resource.Layout.dialog_report;

		public ReportViewModel ViewModel { get; set; }

		#region Properties

		[InjectView(Resource.Id.reportMessage)]
		EditText _reportMessageEditText;

		[InjectView(Resource.Id.reportButton)]
		PressedOffsetRelativeLayout _reportButton;

		[InjectView(Resource.Id.reportButtonText)]
		FontTextView _reportButtonText;

		#endregion

		#region Lifecycle methods


		public static ReportDialogFragment NewInstance(ReportViewModel viewModel)
		{
			var newFragment = new ReportDialogFragment();

			var arguments = new Bundle();

			arguments.PutString(ArgViewModel, viewModel.Serialize());

			newFragment.Arguments = arguments;

			return newFragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetStyle(StyleNoFrame, Resource.Style.FullScreenDialogTheme);

			ViewModel = BaseViewModel.Deserialize<ReportViewModel>(Arguments.GetString(ArgViewModel));

			// Exceptions the view model reports are shown as an alert on the host activity.
			ViewModel.ExceptionHandler += (e) =>
			{
				ViewUtils.ShowAlert(_parentActivity, e, null, null);
			};
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var retval = base.OnCreateView(inflater, container, savedInstanceState);

			ConfigureElements();
			_reportMessageEditText.TextChanged += OnTextChanged;

			return retval;
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// Removes the handler added in OnCreateView, keeping one subscription per created
			// view.
			_reportMessageEditText.TextChanged -= OnTextChanged;
		}

		#endregion

		private void ConfigureElements()
		{
			_reportMessageEditText.Hint = Strings.ReportPagePlaceholder;
			_reportButton.SetOffsetsDp(0, 2);
			_reportButtonText.Text = Strings.ReportPageButton;
		}

		private void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			ViewModel.Description = e.Text.ToString();
		}

		[InjectOnClick(Resource.Id.reportButton)]
		protected async void OnClickReportButton(object sender, EventArgs e)
		{
			// The button stays disabled and the progress bar visible while the report is sent,
			// which blocks a second submission.
			_reportButton.Enabled = false;
			_progressBar.Visibility = ViewStates.Visible;
			ViewUtils.HideKeyboard(_parentActivity);

			var reported = await ViewModel.Report();

			_progressBar.Visibility = ViewStates.Gone;
			_reportButton.Enabled = true;

			// When reporting fails, the dialog stays open with the button enabled again, so the
			// user can try once more.
			if (reported)
			{
				Dismiss();
				if (ParentFragment is ReportListener)
				{
					(ParentFragment as ReportListener).OnReportDone();
				}
			}
		}
	}
}
