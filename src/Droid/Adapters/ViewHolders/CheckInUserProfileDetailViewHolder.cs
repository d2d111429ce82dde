/*
 * Check-in row used on the user's own profile, building on the shared check-in row. It always
 * shows a remove control, colours the place name and picks the arrow icon by whether AvailableAt
 * has passed, shows an event time only for event places, and sends remove taps to the view model.
 */
using System;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Resource = Zalvidor.Droid.Resource;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class CheckInUserProfileDetailViewHolder : CheckInProfileDetailViewHolder
    {
        /// <summary>
        /// The constructor accepts only a UserProfileDetailViewModel, so this cast returns the same
        /// model that was passed in.
        /// </summary>
        protected UserProfileDetailViewModel ViewModel
        {
            get
            {
                return this._viewModel as UserProfileDetailViewModel;
            }
        }

        [InjectView(Resource.Id.timeline_checkin_remove_container)]
        public LinearLayout RemoveCheckinContainer { get; set; }

        [InjectView(Resource.Id.timeline_checkin_remove_button)]
        public ImageView RemoveCheckinButton { get; set; }

        public CheckInUserProfileDetailViewHolder(View view, UserProfileDetailViewModel viewModel) : base(view, viewModel, false)
        {

        }

        public override void Bind(WebCheckIn webCheckIn, CheckInAdapter.CheckInItemPositionType type)
        {
            base.Bind(webCheckIn, type);
            this.RemoveCheckinContainer.Visibility = ViewStates.Visible;
        }

        protected override void BindText()
        {
            base.BindText();

            // The same AvailableAt test as GetArrowName: a time already past gives blue text and
            // the normal arrow, and a future time gives medium_blue and the faded arrow.
            this.CheckInPlace.SetTextColor(this.CheckInPlace.Resources.GetColor(this.CheckInItem.AvailableAt < DateTime.Now ? Resource.Color.blue : Resource.Color.medium_blue));

            // Only event places have a venue time, so for other places the date is cleared. This
            // keeps a recycled row from showing the previous item's date.
            if (this.CheckInItem.GenericPlace is WebEventPlace)
            {
                this.CheckInDate.Text = this.CheckInItem.Event.TimeVenue;
            }
            else
            {
                this.CheckInDate.Text = "";
            }
        }

        protected override string GetArrowName()
        {
            if (this.CheckInItem.AvailableAt < DateTime.Now)
            {
                return ArrowNameNormal;
            }
            else
            {
                return ArrowNameFaded;
            }
        }

        [InjectOnClick(Resource.Id.timeline_checkin_remove_button)]
        protected void OnRemoveCheckinClicked(Object sender, EventArgs e)
        {
            // Hands the bound check-in to the view model, which handles the deletion.
            this.ViewModel.TriggerDeleteCheckin(this.CheckInItem);
        }
    }
}
