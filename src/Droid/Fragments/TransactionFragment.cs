/*
 * Buys a subscription product chosen in StoreActivity, verifies the purchase with the subscription
 * service and shows progress, status and a retry or OK button. The state lives in the activity:
 * CurrentTransactionSubscriptionProduct set means a purchase is pending,
 * CurrentTransactionPurchase set means it was bought but not yet verified, and with both null the
 * activity is closed. Start runs on each OnStart and each button tap and skips buying once a
 * purchase is stored, so a retry after a failed verification only verifies again.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Zalvidor.Droid.Activities;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.Droid.Views;
using Zalvidor.WebApi;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Android.Gms.Maps.GoogleMap;
using Cheeseknife = Com.Lilarcor.Cheeseknife;

namespace Zalvidor.Droid.Fragments {
    public class TransactionFragment : BaseToolbarFragment {
        [Cheeseknife.InjectView(Resource.Id.status_label)]
        TextView _statusLabel;
        [Cheeseknife.InjectView(Resource.Id.button)]
        PressedOffsetRelativeLayout _button;
        [Cheeseknife.InjectView(Resource.Id.button_label)]
        TextView _buttonLabel;

        /// <summary>
        /// ShowStatus with null texts hides the progress bar, the label and the button until Start
        /// sets them.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var res = base.OnCreateView(inflater, container, savedInstanceState);
            _button.SetOffsetsDp(0, 2);
            ShowStatus(false, null, null);
            return res;
        }

        public override void OnStart() {
            base.OnStart();
            Start();
        }

        /// <summary>
        /// Going back before a purchase exists drops the chosen product so nothing is bought on a
        /// later Start; a stored purchase is kept so it can still be verified.
        /// </summary>
        public override void OnBackPressed() {
            var activity = (StoreActivity)Activity;
            if (activity.CurrentTransactionSubscriptionProduct!=null && activity.CurrentTransactionPurchase==null) {
                activity.CurrentTransactionSubscriptionProduct = null;
            }
            base.OnBackPressed();
        }

        protected override void RestoreViewModel(Bundle savedInstanceState) { }

        #region OnClick
        [Cheeseknife.InjectOnClick(Resource.Id.button)]
        void OnButtonClick(object sender, EventArgs e) {
            Start();
        }
        #endregion

        async void Start() {
            var activity = (StoreActivity)Activity;
            var api = global::GalviLor.ServiceLocator.ServiceLocator.Locate<IWebApi>();
            var user = global::GalviLor.ServiceLocator.ServiceLocator.Locate<UserController>().CurrentUser;

            // Nothing pending, for example after a successful run cleared both fields, so the
            // activity closes.
            if (activity.CurrentTransactionSubscriptionProduct==null && activity.CurrentTransactionPurchase==null) {
                activity.Finish();
                return;
            }

            if (activity.CurrentTransactionPurchase==null) {
                // The same parameter set, with a quantity of 1, is logged for the started checkout
                // and again for the completed purchase.
                var parameters = new Dictionary<string, object>();
                parameters["af_content_type"] = "subscription_products";
                parameters["af_content_id"] = activity.CurrentTransactionSubscriptionProduct.ProductID;
                parameters["af_quantity"] = 1;
                parameters["af_price"] = activity.CurrentTransactionSubscriptionProduct.Price;
                AppsFlyerUtil.LogEvent("af_initiated_checkout", parameters);

                ShowStatus(true, Strings.SubscriptionStoreTransactionBuying, null);
                Purchase purchase;
                try {
                    purchase = await activity.BuyProduct(activity.CurrentTransactionSubscriptionProduct.ProductID);
                } catch (TaskCanceledException) {
                    activity.CurrentTransactionSubscriptionProduct = null;
                    activity.Finish();
                    return;
                } catch (Exception) {
                    ShowStatus(false, Strings.SubscriptionStoreTransactionError, Strings.SubscriptionStoreTransactionTryAgain);
                    return;
                }
                // Stored before verification so that a retry after a verification failure skips
                // the purchase step.
                activity.CurrentTransactionPurchase = purchase;

                AppsFlyerUtil.LogEvent("af_purchase", parameters);    
            }

            ShowStatus(true, Strings.SubscriptionStoreTransactionSuccess, null);
            var subscriptionService = (AndroidSubscriptionService)global::GalviLor.ServiceLocator.ServiceLocator.Locate<SubscriptionService>();
            bool successfullyVerified = false;
            // An exception from VerifyPurchase is treated the same as a false result.
            try {
                successfullyVerified = await subscriptionService.VerifyPurchase(activity.CurrentTransactionPurchase.ProductID, activity.CurrentTransactionPurchase.Token);
            } catch (Exception) {
            }
            if (!successfullyVerified) {
                ShowStatus(false, Strings.SubscriptionStoreTransactionVerificationError, Strings.SubscriptionStoreTransactionTryAgain);
                return;
            }

            // With both fields cleared, tapping OK runs Start, which finds nothing pending and
            // finishes the activity.
            activity.CurrentTransactionSubscriptionProduct = null;
            activity.CurrentTransactionPurchase = null;
            ShowStatus(false, Strings.SubscriptionStoreTransactionVerificationSuccess, Strings.GenericOK);
        }

        #region Display
        /// <summary>
        /// A null or empty status or button text hides that view; busy only switches the progress
        /// bar supplied by the base class.
        /// </summary>
        void ShowStatus(bool busy, string statusText, string buttonText) {
            _progressBar.Visibility = busy ? ViewStates.Visible : ViewStates.Gone;
            _statusLabel.Text = statusText;
            _statusLabel.Visibility = !string.IsNullOrEmpty(statusText) ? ViewStates.Visible : ViewStates.Gone;
            _buttonLabel.Text = buttonText;
            _button.Visibility = !string.IsNullOrEmpty(buttonText) ? ViewStates.Visible : ViewStates.Gone;
        }
        #endregion

        public override int LayoutRes {
            get { return Resource.Layout.fragment_store_transaction; }
        }

        public override string Title {
            get { return Strings.SubscriptionStoreTransactionTitle; }
        }
    }
}
