/*
 * Runs the settings tab of a tabbed screen. It fills the injected views with localized text,
 * copies the SettingsViewModel's preferences into switches and an age range editor, and sends user
 * changes back through the view model's setters. The subscription section is redrawn from the
 * SubscriptionService: on view creation, resume, tab selection and the service's state-change
 * event. When the user is sent to the store's subscription management page, a flag (kept in the
 * saved instance state) makes each later resume call Sync until the service reports a change.
 * OnCreateView reads the injected fields right after base.OnCreateView returns, so they must be
 * bound by then.
 */
using System;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Content.PM;
using Android.Support.V7.App;

using GalviLor.ServiceLocator;
using GalviLor.Droid.Fonts;

using Zalvidor.ViewModel;
using Zalvidor.Services;
using Zalvidor.Resources;
using Zalvidor.Droid.Utils;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.Views;
using Zalvidor.WebApi;

using Com.Lilarcor.Cheeseknife;
using Android.Graphics;
using Java.Lang.Reflect;

namespace Zalvidor.Droid.Fragments
{
	/// <summary>
	/// Besides the toolbar fragment behaviour, it supplies the selected and unselected tab icons,
	/// and OnTabSelected refreshes the subscription rows whenever the tab is shown again.
	/// </summary>
	public class SettingsFragment : BaseToolbarFragment, TabLayoutTab
	{
		public override string Title
		{
			get
			{
				return Strings.SettingsTitle;
			}
		}

		public override int LayoutRes 
		{
			get { return Resource.Layout.fragment_settings; }
		}
		public int SelectedIconRes 
		{
			get { return Resource.Drawable.ic_settings_selected; }
		}
		public int UnSelectedIconRes 
		{
			get { return Resource.Drawable.ic_settings_unselected; }
		}

		/// <summary>
		/// Hides the base ViewModel and casts the stored _viewModel with "as", so the getter
		/// returns null if the stored object is not a SettingsViewModel; the setter stores any
		/// value without a type check.
		/// </summary>
		protected new SettingsViewModel ViewModel
		{
			get { return _viewModel as SettingsViewModel; }
			set { _viewModel = value; }
		}

		/// <summary>
		/// Bundle key under which _syncSubscriptionOnResume is saved in OnSaveInstanceState and
		/// read back in OnCreateView.
		/// </summary>
		private const string SyncSubscriptionOnResumeStateKey = "SyncSubscriptionOnResume";

		#region views

		[InjectView(Resource.Id.settings_header_looking_for)] private TextView _lookingForHeader = null;
		[InjectView(Resource.Id.settings_row_looking_for_men_label)] private TextView _lookingForMenLabel = null;
		[InjectView(Resource.Id.settings_row_looking_for_men_switch)] private SwitchCompat _lookingForMenSwitch = null;
		[InjectView(Resource.Id.settings_row_looking_for_women_label)] private TextView _lookingForWomenLabel = null;
		[InjectView(Resource.Id.settings_row_looking_for_women_switch)] private SwitchCompat _lookingForWomenSwitch = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range)] private ViewGroup _ageRangeRow = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_before)] private TextView _ageRangeLabelBefore = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_nr_1)] private TextView _ageRangeLabelNr1 = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_between)] private TextView _ageRangeLabelBetween = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_nr_2)] private TextView _ageRangeLabelNr2 = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_after)] private TextView _ageRangeLabelAfter = null;


		[InjectView(Resource.Id.settings_row_looking_for_age_range_edit)] private ViewGroup _ageRangeControlsContainer = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_edit_min)] private NumberPicker _minAgePicker = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_edit_max)] private NumberPicker _maxAgePicker = null;
		[InjectView(Resource.Id.settings_row_looking_for_age_range_edit_button)] private Button _ageRangeButton = null;


		[InjectView(Resource.Id.settings_header_subscriptions)] private TextView _subscriptionHeader = null;

		[InjectView(Resource.Id.settings_row_subscriptions_inactive)] private ViewGroup _subscriptionsInactiveRow = null;
		[InjectView(Resource.Id.settings_row_subscriptions_inactive_label)] private TextView _subscriptionsInactiveLabel = null;

		[InjectView(Resource.Id.settings_row_subscriptions_feature_superlikes)] private ViewGroup _subscriptionFeatureSuperlikesRow = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_superlikes_label)] private TextView _subscriptionFeatureSuperlikesTitleLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_superlikes_description_label)] private TextView _subscriptionFeatureSuperlikesDescriptionLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_superlikes_check)] private ImageView _subscriptionFeatureSuperlikesCheck = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_superlikes_switch)] private SwitchCompat _subscriptionFeatureSuperlikesSwitch = null;

		[InjectView(Resource.Id.settings_row_subscriptions_feature_likes)] private ViewGroup _subscriptionFeatureLikesRow = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_likes_label)] private TextView _subscriptionFeatureLikesTitleLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_likes_description_label)] private TextView _subscriptionFeatureLikesDescriptionLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_likes_check)] private ImageView _subscriptionFeatureLikesCheck = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_likes_switch)] private SwitchCompat _subscriptionFeatureLikesSwitch = null;

		[InjectView(Resource.Id.settings_row_subscriptions_feature_hero_filter)] private ViewGroup _subscriptionFeatureHeroFilterRow = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_hero_filter_label)] private TextView _subscriptionFeatureHeroFilterTitleLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_hero_filter_description_label)] private TextView _subscriptionFeatureHeroFilterDescriptionLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_hero_filter_check)] private ImageView _subscriptionFeatureHeroFilterCheck = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_hero_filter_switch)] private SwitchCompat _subscriptionFeatureHeroFilterSwitch = null;

		[InjectView(Resource.Id.settings_row_subscriptions_feature_liked_filter)] private ViewGroup _subscriptionFeatureLikedFilterRow = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_liked_filter_label)] private TextView _subscriptionFeatureLikedFilterTitleLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_liked_filter_description_label)] private TextView _subscriptionFeatureLikedFilterDescriptionLabel = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_liked_filter_check)] private ImageView _subscriptionFeatureLikedFilterCheck = null;
		[InjectView(Resource.Id.settings_row_subscriptions_feature_liked_filter_switch)] private SwitchCompat _subscriptionFeatureLikedFilterSwitch = null;

		[InjectView(Resource.Id.settings_row_subscriptions_start)] private ViewGroup _subscriptionStartRow = null;
		[InjectView(Resource.Id.settings_row_subscriptions_start_label)] private TextView _subscriptionStartLabel = null;

		[InjectView(Resource.Id.settings_row_subscriptions_footer)] private TextView _subscriptionFooter = null;
		[InjectView(Resource.Id.settings_row_subscriptions_footer_empty)] private Space _subscriptionFooterEmpty = null;

		[InjectView(Resource.Id.settings_header_privacy)] private TextView _privacyHeader = null;
		[InjectView(Resource.Id.settings_row_privacy_delay_label)] private TextView _checkInDelayLabel = null;
		[InjectView(Resource.Id.settings_row_privacy_delay_switch)] private SwitchCompat _checkInDelaySwitch = null;
		[InjectView(Resource.Id.settings_row_privacy_footer)] private TextView _privacyFooter = null;
		[InjectView(Resource.Id.settings_row_terms_conditions_label)] private TextView _termsConditionsLabel = null;
		[InjectView(Resource.Id.settings_row_privacy_policy_label)] private TextView _privacyPolicyLabel = null;
		[InjectView(Resource.Id.settings_row_contact_label)] private TextView _contactLabel = null;
		[InjectView(Resource.Id.settings_row_FAQ_label)] private TextView _faqLabel = null;
		[InjectView(Resource.Id.settings_row_logout_label)] private TextView _logoutLabel = null;
		[InjectView(Resource.Id.settings_row_delete_account_label)] private TextView _deleteAccountLabel = null;
		[InjectView(Resource.Id.settings_row_logout_footer)] private TextView _logoutFooter = null;

		#endregion

		#region Age range

		/// <summary>
		/// True while the number pickers are shown. The picker handlers act only while it is set,
		/// and UpdateAgeRangeTitle uses it to choose between picker values and view model values.
		/// </summary>
		private bool _editingAgeRange;

		#endregion

		#region Subscriptions

		/// <summary>
		/// Set when the user is sent to the store's subscription page and cleared by the service's
		/// state-change event; while true, every OnResume calls Sync.
		/// </summary>
		private bool _syncSubscriptionOnResume = false;

		#endregion

		#region Lifecycle

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState);
			if(savedInstanceState != null)
			{
				// The current value (false on a fresh instance) is the fallback, so a bundle
				// without the key leaves the flag unchanged.
				_syncSubscriptionOnResume = savedInstanceState.GetBoolean(SyncSubscriptionOnResumeStateKey, _syncSubscriptionOnResume);
			}

			_lookingForHeader.Text = Strings.SettingsLookingFor;
			_lookingForMenLabel.Text = Strings.SettingsLookingForMen;
			_lookingForWomenLabel.Text = Strings.SettingsLookingForWomen;
			// Both pickers share the same bounds, which is why values from the view model pass
			// through ClampAge before they are assigned.
			_minAgePicker.MinValue = WebSettings.MinPossibleAge;
			_minAgePicker.MaxValue = WebSettings.MaxPossibleAge;
			// Subscribed on each view creation and removed in OnDestroyView, so every handler is
			// paired with one removal.
			_minAgePicker.ValueChanged += OnMinAgeChanged;
			FixNumberPickerColors(_minAgePicker);
			_maxAgePicker.MinValue = WebSettings.MinPossibleAge;
			_maxAgePicker.MaxValue = WebSettings.MaxPossibleAge;
			_maxAgePicker.ValueChanged += OnMaxAgeChanged;
			FixNumberPickerColors(_maxAgePicker);
			_ageRangeButton.Text = Strings.SettingsLookingForAgeRangeDone;

			_subscriptionHeader.Text = Strings.SettingsSubscriptions;
			_subscriptionFeatureSuperlikesTitleLabel.Text = Strings.SettingsSubscriptionFeatureSuperLikesTitle;
			_subscriptionFeatureSuperlikesDescriptionLabel.Text = Strings.SettingsSubscriptionFeatureSuperLikesDescription;
			_subscriptionFeatureLikesTitleLabel.Text = Strings.SettingsSubscriptionFeatureLikesTitle;
			_subscriptionFeatureLikesDescriptionLabel.Text = Strings.SettingsSubscriptionFeatureLikesDescription;
			_subscriptionFeatureHeroFilterTitleLabel.Text = Strings.SettingsSubscriptionFeatureHeroFilterTitle;
			_subscriptionFeatureHeroFilterDescriptionLabel.Text = Strings.SettingsSubscriptionFeatureHeroFilterDescription;
			_subscriptionFeatureLikedFilterTitleLabel.Text = Strings.SettingsSubscriptionFeatureLikedFilterTitle;
			_subscriptionFeatureLikedFilterDescriptionLabel.Text = Strings.SettingsSubscriptionFeatureLikedFilterDescription;
			_subscriptionStartLabel.Text = Strings.SettingsStartSubscriptionButton;

			_privacyHeader.Text = Strings.SettingsPrivacy;
			_checkInDelayLabel.Text = Strings.SettingsCheckInDelay;
			_termsConditionsLabel.Text = Strings.SettingsTermsConditions;
			_privacyPolicyLabel.Text = Strings.SettingsPrivacyPolicy;
			_contactLabel.Text = Strings.SettingsContact;
			_faqLabel.Text = Strings.SettingsFAQ;
			_logoutLabel.Text = Strings.SettingsLogout;
			_deleteAccountLabel.Text = Strings.SettingsDeleteAccount;

			_logoutFooter.Text = ViewModel.VersionText;

			// A new view always starts collapsed. The controls are hidden directly, without
			// SetEditingAgeRange, because that method does nothing when the state already matches.
			_editingAgeRange = false;
			HideAgeRangeControls();

			// Setting the switches here fires their checked-change handlers, but those compare
			// against the view model first, so these assignments write nothing back.
			UpdateControls();

			// Unsubscribed in OnDestroyView, so the handler never touches views of a destroyed
			// layout.
			ServiceLocator.Locate<SubscriptionService>().SubscriptionStateChangedEvent += OnSubscriptionStatusChanged;
			UpdateSubscriptionStatus();

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			// The subscription may have changed while the fragment was paused, so the rows are
			// redrawn before a possible Sync.
			UpdateSubscriptionStatus();

			if(_syncSubscriptionOnResume)
			{
				ServiceLocator.Locate<SubscriptionService>().Sync();
			}
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			outState.PutBoolean(SyncSubscriptionOnResumeStateKey, _syncSubscriptionOnResume);
		}	

		public override void OnDestroyView()
		{
			base.OnDestroyView();

			// Both service and picker handlers are detached here, matching the subscriptions made
			// in OnCreateView.
			ServiceLocator.Locate<SubscriptionService>().SubscriptionStateChangedEvent -= OnSubscriptionStatusChanged;

			_minAgePicker.ValueChanged -= OnMinAgeChanged;
			_maxAgePicker.ValueChanged -= OnMaxAgeChanged;
		}

		protected override void RestoreViewModel(Bundle savedInstanceState)
		{
			// Settings refreshes go to UpdateControls, which rewrites the switches and age title
			// from the view model.
			ViewModel = GetViewModelFromSavedState<SettingsViewModel>(savedInstanceState);

			ViewModel.SettingsRefreshedEvent += OnSettingsRefreshed;
		}

		public override void OnTabSelected()
		{
			base.OnTabSelected();

			UpdateSubscriptionStatus();
		}

		#endregion

		#region Actions

		#region Looking for

		[InjectOnClick(Resource.Id.settings_row_looking_for_men)]
		private void OnLookingForMenRowClick(object sender, EventArgs e)
		{
			// Tapping the row only flips the switch; OnLookingForMenSwitchChecked then handles the
			// change.
			_lookingForMenSwitch.Checked = !_lookingForMenSwitch.Checked;
		}

		[InjectOnCheckedChange(Resource.Id.settings_row_looking_for_men_switch)]
		private void OnLookingForMenSwitchChecked(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// Acts only when the switch differs from the model, which filters out assignments made
			// by UpdateControls. Example: the model has men only; the user turns men off; Checked
			// (false) differs from the model (true), VerifyLookingForCount sees a count of 1, sets
			// the switch back on and returns false, and the model is left unchanged.
			if(_lookingForMenSwitch.Checked != ViewModel.LookingForMen
			   && VerifyLookingForCount(_lookingForMenSwitch))
			{
				ViewModel.SetLookingForMen(_lookingForMenSwitch.Checked);
			}
		}

		[InjectOnClick(Resource.Id.settings_row_looking_for_women)]
		private void OnLookingForWomenRowClick(object sender, EventArgs e)
		{
			_lookingForWomenSwitch.Checked = !_lookingForWomenSwitch.Checked;
		}

		[InjectOnCheckedChange(Resource.Id.settings_row_looking_for_women_switch)]
		private void OnLookingForWomenSwitchChecked(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if(_lookingForWomenSwitch.Checked != ViewModel.LookingForWomen
			   && VerifyLookingForCount(_lookingForWomenSwitch))
			{
				ViewModel.SetLookingForWomen(_lookingForWomenSwitch.Checked);
			}
		}

		[InjectOnClick(Resource.Id.settings_row_looking_for_age_range)]
		private void OnAgeRangeRowClick(object sender, EventArgs e)
		{
			// Toggles between showing the pickers and showing the formatted title, with animation.
			SetEditingAgeRange(!_editingAgeRange, true);
		}

		private void OnMinAgeChanged(object sender, NumberPicker.ValueChangeEventArgs e)
		{
			// Outside edit mode, picker changes are ignored.
			if(_editingAgeRange)
			{
				// Keeps min <= max by raising max: with max at 25, moving min to 30 sets max to
				// 30.
				if(_minAgePicker.Value > _maxAgePicker.Value)
				{
					_maxAgePicker.Value = _minAgePicker.Value;
				}
				UpdateAgeRangeTitle();
			}

		}

		private void OnMaxAgeChanged(object sender, NumberPicker.ValueChangeEventArgs e)
		{
			if(_editingAgeRange)
			{
				// Mirror of the min handler: lowering max below min pulls min down to the same
				// value.
				if(_maxAgePicker.Value < _minAgePicker.Value)
				{
					_minAgePicker.Value = _maxAgePicker.Value;
				}
				UpdateAgeRangeTitle();
			}
		}

		[InjectOnClick(Resource.Id.settings_row_looking_for_age_range_edit_button)]
		private void OnAgeRangeButtonClick(object sender, EventArgs e)
		{
			// Commits the picker values only while editing, then collapses. The collapse's
			// UpdateAgeRangeTitle then reads the view model, so the title shows whatever the model
			// holds after SetLookingForAgeRange.
			if(_editingAgeRange)
			{
				ViewModel.SetLookingForAgeRange(_minAgePicker.Value, _maxAgePicker.Value);
				SetEditingAgeRange(false, true);
			}
		}

		#endregion

		#region Subscription

		[InjectOnClick(Resource.Id.settings_row_subscriptions_feature_likes)]
		private void OnSubscriptionFeatureLikesClick(object sender, EventArgs e)
		{
            // The page chosen here becomes the store's starting page when the user has no active
            // subscription.
            var page = SubscriptionCarouselView.Page.Likes;
            OnSubscriptionRowClick(page);
        }

        [InjectOnClick(Resource.Id.settings_row_subscriptions_feature_superlikes)]
		private void OnSubscriptionFeatureSuperlikesClick(object sender, EventArgs e)
		{
			var page = SubscriptionCarouselView.Page.Superlikes;
			OnSubscriptionRowClick(page);
		}

		[InjectOnClick(Resource.Id.settings_row_subscriptions_feature_hero_filter)]
		private void OnSubscriptionFeatureHeroFilterClick(object sender, EventArgs e)
		{
			var page = SubscriptionCarouselView.Page.HeroFilter;
			OnSubscriptionRowClick(page);
		}

		[InjectOnClick(Resource.Id.settings_row_subscriptions_feature_liked_filter)]
		private void OnSubscriptionFeatureLikedFilterClick(object sender, EventArgs e)
		{
			var page = SubscriptionCarouselView.Page.LikedFilter;
			OnSubscriptionRowClick(page);
		}

		[InjectOnClick(Resource.Id.settings_row_subscriptions_start)]
		private void OnSubscriptionStartClick(object sender, EventArgs e)
		{
            // Passes no page, so the store opens on its default page.
            OnSubscriptionRowClick();
        }

		#endregion

		#region Privacy

		[InjectOnClick(Resource.Id.settings_row_privacy_delay)]
		private void OnCheckInDelayRowClick(object sender, EventArgs e)
		{
			_checkInDelaySwitch.Checked = !_checkInDelaySwitch.Checked;
		}

		[InjectOnCheckedChange(Resource.Id.settings_row_privacy_delay_switch)]
		private void OnCheckInDelaySwitchChecked(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// Same guard as the looking-for switches. The footer is rewritten because its text
			// depends on the delay setting.
			if(_checkInDelaySwitch.Checked != ViewModel.CheckInDelayed)
			{
				ViewModel.SetCheckInDelayed(_checkInDelaySwitch.Checked);
				_privacyFooter.Text = ViewModel.CheckInDelayedText;
			}
		}

		[InjectOnClick(Resource.Id.settings_row_terms_conditions)]
		void OnTermsConditionsButtonClicked(object sender, EventArgs e)
		{
			OpenUrl(Strings.TermsConditionsUrl);
		}

		[InjectOnClick(Resource.Id.settings_row_privacy_policy)]
		void OnPrivacyPolicyButtonClicked(object sender, EventArgs e)
		{
			OpenUrl(Strings.PrivacyPolicyUrl);
		}

		[InjectOnClick(Resource.Id.settings_row_contact)]
		void OnContactButtonClicked(object sender, EventArgs e)
		{
			OpenUrl(Strings.ContactUrl);
		}

		[InjectOnClick(Resource.Id.settings_row_FAQ)]
		void OnFAQButtonClicked(object sender, EventArgs e)
		{
			OpenUrl(Strings.FAQUrl);
		}

		[InjectOnClick(Resource.Id.settings_row_logout)]
		void OnLogoutButtonClicked(object sender, EventArgs e)
		{
			// The logout runs only from the positive button's callback. The lambda is async, so
			// the dialog callback returns before Logout completes.
			ViewUtils.ShowAlert(_parentActivity, Strings.SettingsLogout, Strings.SettingsLogoutConfirmMessage, Strings.GenericYes, async (dialog, button) =>
			{
				await ViewModel.Logout();
			}, Strings.GenericNo);
		}

		[InjectOnClick(Resource.Id.settings_row_delete_account)]
		void OnDeleteAccountButtonClicked(object sender, EventArgs e)
		{
			// Same confirm pattern as logout, with a dedicated confirm label on the positive
			// button.
			ViewUtils.ShowAlert(_parentActivity, Strings.SettingsDeleteAccount, Strings.SettingsDeleteAccountConfirmMessage, Strings.SettingsDeleteAccountConfirmDelete, async (dialog, button) =>
			{
				await ViewModel.DeleteAccount();
			}, Strings.GenericNo);
		}

		#endregion

		/// <summary>
		/// A state change means the external change was seen, so the pending resume sync is dropped
		/// before the rows are redrawn.
		/// </summary>
		private void OnSubscriptionStatusChanged()
		{
			_syncSubscriptionOnResume = false;
			UpdateSubscriptionStatus();
		}

		/// <summary>
		/// Three outcomes: service inactive, nothing happens; active subscription, the store's
		/// management page opens and the flag arms a Sync on return; otherwise the in-app store
		/// opens on defaultPage. Activity is cast to AppCompatActivity, so the host must be one.
		/// </summary>
		private void OnSubscriptionRowClick(SubscriptionCarouselView.Page? defaultPage = null)
		{
			var subscriptionService = ServiceLocator.Locate<SubscriptionService>();
			if(subscriptionService.IsServiceActive)
			{
				if(subscriptionService.HasActiveSubscription)
				{
					_syncSubscriptionOnResume = true;
					OpenUrl("https://play.google.com/store/account/subscriptions");
				}
				else
				{
					TransactionUIUtils.ShowStore((AppCompatActivity)Activity, defaultPage);
				}
			}
		}

		private void OnSettingsRefreshed()
		{
			UpdateControls();
		}

		#endregion

		#region Private

		/// <summary>
		/// Copies the view model into the controls; it relies on the switch handlers' equality
		/// checks to avoid writing the same values back.
		/// </summary>
		private void UpdateControls()
		{
			_lookingForMenSwitch.Checked = ViewModel.LookingForMen;
			_lookingForWomenSwitch.Checked = ViewModel.LookingForWomen;
			UpdateAgeRangeTitle();
			_checkInDelaySwitch.Checked = ViewModel.CheckInDelayed;
			_privacyFooter.Text = ViewModel.CheckInDelayedText;
		}

		#region Age Range

		/// <summary>
		/// Does nothing when the requested state equals the current one. When animated, the row
		/// height is captured before visibility changes, the target height is measured after, and
		/// the row is animated from one to the other over 300 ms.
		/// </summary>
		private void SetEditingAgeRange(bool editing, bool animated)
		{
			if(editing != _editingAgeRange)
			{
				_editingAgeRange = editing;

				var initialHeight = 0;
				var height = 0;

				if(animated)
				{
					// Read before the controls change visibility, so it is the height of the state
					// being left.
					initialHeight = _ageRangeRow.MeasuredHeight;
				}

				if(_editingAgeRange)
				{
					// Opening loads the model's range into the pickers, clamped to their bounds so
					// an out-of-range stored age cannot be assigned.
					_minAgePicker.Value = ClampAge(ViewModel.LookingForMinAge);
					_maxAgePicker.Value = ClampAge(ViewModel.LookingForMaxAge);
					ShowAgeRangeControls();
				}
				else
				{
					// Closing hides the pickers first; the title then comes from the view model
					// because _editingAgeRange is already false.
					HideAgeRangeControls();
					UpdateAgeRangeTitle();
				}

				if(animated)
				{
					//we need to rebuild the layout
					if(_editingAgeRange)
					{
						// Expanding measures the row with the controls already Visible to get its
						// full height.
						_ageRangeRow.Measure(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						height = _ageRangeRow.MeasuredHeight;
					}
					else
					{
						// Collapsing targets the height of the title's leading label, which stands
						// in for the collapsed row.
						height = _ageRangeLabelBefore.MeasuredHeight;
					}

					//set the height of the edit controls(and hide them) before starting the animation
					((RelativeLayout.LayoutParams)_ageRangeControlsContainer.LayoutParameters).BottomMargin = -10000;

					var animation = new HeightAnimation(_ageRangeRow, initialHeight, height, ViewGroup.LayoutParams.WrapContent, 300);
					animation.AnimationEnd += (sender, e) =>
					{
						((RelativeLayout.LayoutParams)_ageRangeControlsContainer.LayoutParameters).BottomMargin = 0;
					};

					// When collapsing, the controls were already set to Gone above. They are shown
					// again so they stay visible while the row shrinks, then hidden when the
					// animation ends.
					if(!_editingAgeRange)
					{
						ShowAgeRangeControls();

						animation.AnimationEnd += (sender, e) =>
						{
							HideAgeRangeControls();
						};
					}

					_ageRangeRow.StartAnimation(animation);
				}
			}
		}

		private void ShowAgeRangeControls()
		{
			_ageRangeControlsContainer.Visibility = ViewStates.Visible;
		}

		private void HideAgeRangeControls()
		{
			_ageRangeControlsContainer.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Returns false, and rechecks the switch, when the user turns off a switch while the
		/// model's count is 1 or less. The count is read before the model is updated, so it still
		/// includes the option being turned off. The alert shows only if the parent activity exists
		/// and is active.
		/// </summary>
		private bool VerifyLookingForCount(SwitchCompat sw)
		{
			if(!sw.Checked && ViewModel.LookingForCount <= 1)
			{
				sw.Checked = true;

				if(_parentActivity != null && _parentActivity.IsActive)
				{
					ViewUtils.ShowAlert(_parentActivity, Strings.ErrorAlertTitle, Strings.SettingsLookingForAtLeastOneMessage, Strings.ErrorAlertOK);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Splits the localized format around its two placeholders so the numbers can sit in their
		/// own views. Both {0} and {1} must appear in the format. Example: "from {0} to {1} years"
		/// gives before "from ", between " to " (from index 8, length 12-8=4) and after " years",
		/// with min in Nr1. For "{1} - {0}" the else branch puts max in Nr1 and min in Nr2, with
		/// before "", between " - " and after "".
		/// </summary>
		private void UpdateAgeRangeTitle()
		{
			int minAge, maxAge;

			if(_editingAgeRange)
			{
				minAge = _minAgePicker.Value;
				maxAge = _maxAgePicker.Value;
			}
			else
			{
				minAge = ClampAge(ViewModel.LookingForMinAge);
				maxAge = ClampAge(ViewModel.LookingForMaxAge);
			}

			//Strings contains min value first
			//However, some languages use reversed order of values
			string format = Strings.SettingsLookingForAgeRange;

			//place parts of the string into their views
			const string firstValuePlaceholder = "{0}";
			const string secondValuePlaceholder = "{1}";

			int firstValueIndex = format.IndexOf(firstValuePlaceholder, StringComparison.InvariantCulture);
			int secondValueIndex = format.IndexOf(secondValuePlaceholder, StringComparison.InvariantCulture);

			int nr1Index, nr1PlaceholderLength, nr2Index, nr2PlaceholderLength;
			//check which part comes first
			if(firstValueIndex < secondValueIndex)
			{
				nr1Index = firstValueIndex;
				nr1PlaceholderLength = firstValuePlaceholder.Length;
				nr2Index = secondValueIndex;
				nr2PlaceholderLength = secondValuePlaceholder.Length;

				_ageRangeLabelNr1.Text = minAge.ToString(Strings.Culture);
				_ageRangeLabelNr2.Text = maxAge.ToString(Strings.Culture);
			}
			else
			{
				nr1Index = secondValueIndex;
				nr1PlaceholderLength = secondValuePlaceholder.Length;
				nr2Index = firstValueIndex;
				nr2PlaceholderLength = firstValuePlaceholder.Length;

				_ageRangeLabelNr1.Text = maxAge.ToString(Strings.Culture);
				_ageRangeLabelNr2.Text = minAge.ToString(Strings.Culture);
			}

			// The text between the placeholders starts just past the first one and ends at the
			// start of the second.
			string before = format.Substring(0, nr1Index);
			string between = format.Substring(nr1Index + nr1PlaceholderLength, nr2Index - (nr1Index + nr1PlaceholderLength));
			string after = format.Substring(nr2Index + nr2PlaceholderLength);

			_ageRangeLabelBefore.Text = before;
			_ageRangeLabelBetween.Text = between;
			_ageRangeLabelAfter.Text = after;
		}

		/// <summary>
		/// Restyles the picker through reflection on its private fields: the divider drawable, the
		/// wheel paint's size, colour and typeface, and the inner EditText. Any exception is
		/// swallowed, so the picker keeps whatever styling was applied before the failure.
		/// Invalidate runs in both cases.
		/// </summary>
		private void FixNumberPickerColors(NumberPicker picker)
		{
			Color blackColor = new Color(ContextCompat.GetColor(Context, Resource.Color.tex_dark_gray));
			float textSizeSp = 21f;

			var typefaceManager = global::GalviLor.ServiceLocator.ServiceLocator.Locate<TypefaceManager>();
			var corporativeTypeface = typefaceManager.GetTypeface("corporative");

			//Separator (line above and below)
			Color separatorColor = new Color(ContextCompat.GetColor(Context, Resource.Color.settings_item_color));

			try
			{
				var mSelectionDivider = picker.Class.GetDeclaredField("mSelectionDivider");
				mSelectionDivider.Accessible = true;

				var mSelectorWheelPaint = picker.Class.GetDeclaredField("mSelectorWheelPaint");
				mSelectorWheelPaint.Accessible = true;

				mSelectionDivider.Set(picker, new Android.Graphics.Drawables.ColorDrawable(separatorColor));
				
				var paint = (Paint)mSelectorWheelPaint.Get(picker);
				// The wheel paint takes pixels, so 21 sp is converted with the picker's display
				// metrics; the EditText gets the same 21 sp directly, so the centre value and the
				// wheel match.
				paint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, textSizeSp, picker.Resources.DisplayMetrics);
				paint.Color = blackColor;
				paint.SetTypeface(corporativeTypeface);
				
				for(var i = picker.ChildCount - 1; i >= 0; i--)
				{
					var child = picker.GetChildAt(i);

					if(child is EditText)
					{
						var editText = (EditText)child;

						// The inner EditText is made non-clickable and non-focusable, so values
						// change only by scrolling the wheel and pass through the ValueChanged
						// handlers.
						editText.Clickable = false;
						editText.Focusable = false;
						editText.FocusableInTouchMode = false;
						editText.SetCursorVisible(false);

						editText.SetTextSize(ComplexUnitType.Sp, textSizeSp);
						editText.SetTextColor(blackColor);
						editText.SetTypeface(corporativeTypeface, TypefaceStyle.Normal);
					}
				}
			}
			catch(Exception)
			{
			}
			picker.Invalidate();
		}

		/// <summary>
		/// Keeps an age inside [MinPossibleAge, MaxPossibleAge]: values below the minimum return
		/// the minimum, values above the maximum return the maximum, and anything in range is
		/// returned unchanged.
		/// </summary>
		private int ClampAge(int age)
		{
			if(age < WebSettings.MinPossibleAge)
			{
				return WebSettings.MinPossibleAge;
			}
			else if(age > WebSettings.MaxPossibleAge)
			{
				return WebSettings.MaxPossibleAge;
			}
			else
			{
				return age;
			}
		}

		#endregion

		private void OpenUrl(string url)
		{
			// Opens the URL with an ACTION_VIEW intent, letting whatever app handles the URI show
			// it.
			var uri = Android.Net.Uri.Parse(url);
			var intent = new Intent(Intent.ActionView, uri);
			StartActivity(intent);
		}

		/// <summary>
		/// Each feature counts as active when CanDoPremiumAction with unlimited: true returns Yes.
		/// Then one of three layouts is chosen: service inactive shows the announcement row; active
		/// with a subscription shows the expiry footer; active without one shows the start row.
		/// </summary>
		private void UpdateSubscriptionStatus()
		{
			var subscriptionService = ServiceLocator.Locate<SubscriptionService>();

			SetSubscriptionFeatureActive(_subscriptionFeatureSuperlikesCheck, _subscriptionFeatureSuperlikesSwitch, subscriptionService.CanDoPremiumAction(SubscriptionService.PremiumAction.Superlike, unlimited: true) == SubscriptionService.CanDoPremiumActionResult.Yes);
			SetSubscriptionFeatureActive(_subscriptionFeatureLikesCheck, _subscriptionFeatureLikesSwitch, subscriptionService.CanDoPremiumAction(SubscriptionService.PremiumAction.Like, unlimited: true) == SubscriptionService.CanDoPremiumActionResult.Yes);
			SetSubscriptionFeatureActive(_subscriptionFeatureHeroFilterCheck, _subscriptionFeatureHeroFilterSwitch, subscriptionService.CanDoPremiumAction(SubscriptionService.PremiumAction.HeroFilter, unlimited: true) == SubscriptionService.CanDoPremiumActionResult.Yes);
			SetSubscriptionFeatureActive(_subscriptionFeatureLikedFilterCheck, _subscriptionFeatureLikedFilterSwitch, subscriptionService.CanDoPremiumAction(SubscriptionService.PremiumAction.LikedFilter, unlimited: true) == SubscriptionService.CanDoPremiumActionResult.Yes);

			if(subscriptionService.IsServiceActive)
			{
				SetSubscriptionsInactiveRowVisbility(false);

				if(subscriptionService.HasActiveSubscription)
				{
					SetSubscriptionStartVisbility(false);
					SetSubscriptionFooterVisibility(true);
				}
				else
				{
					SetSubscriptionStartVisbility(true);
					SetSubscriptionFooterVisibility(false);
				}
			}
			else
			{
				SetSubscriptionsInactiveRowVisbility(true);
				SetSubscriptionStartVisbility(false);
				SetSubscriptionFooterVisibility(false);
			}
		}

		/// <summary>
		/// A feature shows either its check mark (active) or its switch (inactive), never both.
		/// Null views are skipped.
		/// </summary>
		private void SetSubscriptionFeatureActive(ImageView checkImageView, SwitchCompat switchView, bool active)
		{
			if(checkImageView != null)
			{
				checkImageView.Visibility = active ? ViewStates.Visible : ViewStates.Gone;
			}
			if(switchView != null)
			{
				switchView.Visibility = active ? ViewStates.Gone : ViewStates.Visible;
			}
		}

		private void SetSubscriptionsInactiveRowVisbility(bool visible)
		{
			if(visible)
			{
				if(_subscriptionsInactiveLabel != null)
				{
					var activationTime = ServiceLocator.Locate<SubscriptionService>().ActivationTime;
					// The announcement gets the activation time in local time, formatted with the
					// "M" (month and day) pattern of the strings' culture.
					_subscriptionsInactiveLabel.Text = string.Format(Zalvidor.Resources.Strings.Culture, Strings.SettingsSubscriptionAnnouncement, activationTime.ToLocalTime().ToString("M", Strings.Culture));
				}
				if(_subscriptionsInactiveRow != null)
				{
					_subscriptionsInactiveRow.Visibility = ViewStates.Visible;
				}
				if(_subscriptionFeatureSuperlikesRow != null)
				{
					 // While the announcement row is shown above them, these two rows take the
					 // top-item background.
					 _subscriptionFeatureSuperlikesRow.SetBackgroundResource(Resource.Drawable.settings_item_top_bg);
				}
				if(_subscriptionFeatureLikesRow != null)
				{
					 _subscriptionFeatureLikesRow.SetBackgroundResource(Resource.Drawable.settings_item_top_bg);
				}
			}
			else
			{
				if(_subscriptionsInactiveLabel != null)
				{
					_subscriptionsInactiveLabel.Text = null;
				}
				if(_subscriptionsInactiveRow != null)
				{
					_subscriptionsInactiveRow.Visibility = ViewStates.Gone;
				}
				if(_subscriptionFeatureSuperlikesRow != null)
				{
					_subscriptionFeatureSuperlikesRow.SetBackgroundResource(Resource.Drawable.settings_item_bg);
				}
				if(_subscriptionFeatureLikesRow != null)
				{
					_subscriptionFeatureLikesRow.SetBackgroundResource(Resource.Drawable.settings_item_bg);
				}
			}
		}

		private void SetSubscriptionStartVisbility(bool visible)
		{
			if(visible)
			{
				if(_subscriptionStartRow != null)
				{
					_subscriptionStartRow.Visibility = ViewStates.Visible;
				}
				if(_subscriptionFeatureLikedFilterRow != null)
				{
					// The last feature row's background depends on whether the start row follows
					// it.
					_subscriptionFeatureLikedFilterRow.SetBackgroundResource(Resource.Drawable.settings_item_top_bg);
				}
			}
			else
			{
				if(_subscriptionStartRow != null)
				{
					_subscriptionStartRow.Visibility = ViewStates.Gone;
				}
				if(_subscriptionFeatureLikedFilterRow != null)
				{
					_subscriptionFeatureLikedFilterRow.SetBackgroundResource(Resource.Drawable.settings_item_shadow);
				}
			}
		}

		private void SetSubscriptionFooterVisibility(bool visible)
		{
			if(visible)
			{
				if(_subscriptionFooter != null)
				{
					// A missing expiration time becomes default(DateTime) through
					// GetValueOrDefault and is still formatted with the "f" (full date, short
					// time) pattern.
					var expirationTime = ServiceLocator.Locate<SubscriptionService>().SubscriptionExpirationTime.GetValueOrDefault();
					_subscriptionFooter.Text = string.Format(Zalvidor.Resources.Strings.Culture, Strings.SettingsSubscriptionsFooter, expirationTime.ToLocalTime().ToString("f", Strings.Culture));
					_subscriptionFooter.Visibility = ViewStates.Visible;
				}
				if(_subscriptionFooterEmpty != null)
				{
					// The footer and the empty spacer swap places, so exactly one of them takes up
					// the space below the section.
					_subscriptionFooterEmpty.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				if(_subscriptionFooter != null)
				{
					_subscriptionFooter.Text = null;
					_subscriptionFooter.Visibility = ViewStates.Gone;
				}
				if(_subscriptionFooterEmpty != null)
				{
					_subscriptionFooterEmpty.Visibility = ViewStates.Visible;
				}
			}
		}

		#endregion
	}
}
