/*
 * Keeps the user's subscription state and premium-action limits in the located IDB key-value
 * store, and answers whether a premium action may be done. Login changes drive it. Logging in
 * starts background loops that fetch the activation time and limits from IWebApi and retry until
 * they succeed. Logging out wipes the cached limits and reset times, and so does each
 * SubscriptionStateChangedEvent while the user counts as premium. Subclasses supply product
 * fetching, purchase, restore and Sync, and call OnInitialized once ready. MainThreadService is a
 * separate abstract contract whose subclasses decide how delegates are run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.WebApi;

namespace Zalvidor.Services
{
    public abstract class SubscriptionService
    {
        /// <summary>
        /// Store key for the server-given moment from which limits apply. Until then
        /// IsServiceActive is false and CanDoPremiumAction treats every user as premium.
        /// </summary>
        const string SubscriptionsActivationTimeKey = "SubscriptionsActivationTime";

// MARK: CURRENT SUBSCRIPTION STATE

        static DateTime NoSubscriptionExpirationTime = DateTime.MinValue;
        /// <summary>
        /// The expiration is stored as a DateTime, with NoSubscriptionExpirationTime
        /// (DateTime.MinValue) written in place of null.
        /// </summary>
        const string SubscriptionExpirationTimeKey = "SubscriptionExpirationTime";

        const string SubscriptionWillRenewKey = "SubscriptionWillRenew";
        
        /// <summary>
        /// Cache keys for the serialized WebItemLimitsInfo and the local time it was written.
        /// GetLimitationInfo and ClearCache keep the two in step.
        /// </summary>
        const string LimitsInfoKey = "limitation-limitInfo";
        const string LimitsInfoUpdatedAtKey = "limitation-lasteUpdateTime";


// MARK: INTERFACE
        public enum PremiumAction {
            /// <summary>
            /// Only Like, Reject and Superlike are metered by reset times. The other values go
            /// through the plain premium check in CanDoPremiumAction.
            /// </summary>
            Superlike,
            Like,
            Reject,
            HeroFilter,
            LikedFilter,
            SuperlikeMessage,
            Unknown
        }

        public enum CanDoPremiumActionResult {
            Yes,
            NoBecauseItIsPremium,
            NoBecauseOfFreeUserLimitation,
            NoBecauseOfPaidUserLimitation,
            Unknown
        }
        /// <summary>
        /// The constructor always adds OnSubscriptionStateChangedEvent here, so each firing also
        /// clears the limit cache when the user counts as premium.
        /// </summary>
        public event Action SubscriptionStateChangedEvent;
        WebItemLimitsInfo _limits;

        /// <summary>
        /// Needs UserController to be registered in ServiceLocator before any subclass is built,
        /// since it subscribes to login changes at once.
        /// </summary>
        protected SubscriptionService()
        {
            ServiceLocator.Locate<UserController>().IsLoggedInChangedEvent += OnIsLoggedInChanged;
            SubscriptionStateChangedEvent += OnSubscriptionStateChangedEvent;
        }

        /// <summary>
        /// UpdateActivationTime and GetLimitationInfo are async void, so they start in the
        /// background and Sync is called without waiting for them.
        /// </summary>
        protected void OnInitialized()
        {

            if (ServiceLocator.Locate<UserController>().IsLoggedIn)
            {
                UpdateActivationTime();
                GetLimitationInfo();
                Sync();
            }
        }

        public DateTime ActivationTime {
            get
            {
                return ServiceLocator.Locate<IDB>().GetDateTime(SubscriptionsActivationTimeKey, DateTime.MinValue);
            }
            protected set
            {
                ServiceLocator.Locate<IDB>().PutDateTime(SubscriptionsActivationTimeKey, value);
            }
        }

        public bool IsServiceActive
        {
            get
            {
                // With nothing stored, the DateTime.MinValue default makes this true, so limits
                // apply.
                return DateTime.UtcNow >= ActivationTime;
            }
        }

        public bool HasActiveSubscription
        {
            get
            {
                var expires = SubscriptionExpirationTime;
                // A stored sentinel becomes null and counts as no subscription. A past time also
                // counts as none.
                return expires != null && expires > DateTime.UtcNow;
            }
        }


        public DateTime? SubscriptionExpirationTime
        {
            get {
                var t = ServiceLocator.Locate<IDB>().GetDateTime(SubscriptionExpirationTimeKey, NoSubscriptionExpirationTime);
                if (t == NoSubscriptionExpirationTime)
                {
                    return null;
                }
                else
                {
                    return t;
                }
            }
            set
            {
                if (value == null)
                {
                    ServiceLocator.Locate<IDB>().PutDateTime(SubscriptionExpirationTimeKey, NoSubscriptionExpirationTime);
                }
                else {
                    ServiceLocator.Locate<IDB>().PutDateTime(SubscriptionExpirationTimeKey, value.Value);
                }
                // Firing here runs OnSubscriptionStateChangedEvent, which clears the cached limits
                // if the new state is premium.
                FireSubscriptionStateChangedEvent();
            }
        }

        public bool SubscriptionWillRenew
        {
            get
            {
                return ServiceLocator.Locate<IDB>().GetBool(SubscriptionWillRenewKey, false);
            }
            // Unlike SubscriptionExpirationTime, this setter raises no event.
            set
            {
                ServiceLocator.Locate<IDB>().PutBool(SubscriptionWillRenewKey, value);
            }
        }

        public CanDoPremiumActionResult CanDoPremiumAction(PremiumAction action, bool unlimited = false)
        {
            // Premium means either a live subscription or a service that is not yet active.
            bool isPremiumObject = HasActiveSubscription || !IsServiceActive;
            bool isLimitedAction = action == PremiumAction.Like || action == PremiumAction.Reject || action == PremiumAction.Superlike;
            // With unlimited set, metering is skipped and only the premium check counts.
            if (unlimited)
            {
                return isPremiumObject ? CanDoPremiumActionResult.Yes : CanDoPremiumActionResult.NoBecauseItIsPremium;
            }

            if (isLimitedAction)
            {
                // With no current user loaded, metered actions report Unknown rather than
                // guessing.
                if (ServiceLocator.Locate<UserController>().CurrentUser == null)
                {
                    return CanDoPremiumActionResult.Unknown;
                }

                if (action == PremiumAction.Reject)
                {
                    return CanDoPremiumActionResult.Yes;
                }
                else if (action == PremiumAction.Superlike)
                {
                    if (HasResetTime(PremiumAction.Superlike))
                    {
                        // A reset time still ahead of now means the limit was hit. The reason
                        // returned depends on premium status: for example, a subscriber blocked
                        // until a later hour gets NoBecauseOfPaidUserLimitation.
                        if (ResetTime(PremiumAction.Superlike) > DateTime.Now.ToUniversalTime())
                        {
                            return isPremiumObject ? CanDoPremiumActionResult.NoBecauseOfPaidUserLimitation : CanDoPremiumActionResult.NoBecauseOfFreeUserLimitation;
                        }
                        else {
                            // The reset time has passed, so it is erased and later checks skip the
                            // date comparison.
                            UpdateActionsLimitationState(PremiumAction.Superlike, null);
                            return CanDoPremiumActionResult.Yes;
                        }
                    }
                    else
                    {
                        return CanDoPremiumActionResult.Yes;
                    }
                }
                else if (action == PremiumAction.Like)
                {
                    if (HasResetTime(PremiumAction.Like))
                    {
                        if (ResetTime(PremiumAction.Like) > DateTime.Now.ToUniversalTime())
                        {
                            return isPremiumObject ? CanDoPremiumActionResult.NoBecauseOfPaidUserLimitation : CanDoPremiumActionResult.NoBecauseOfFreeUserLimitation;
                        }
                        else
                        {
                            // Like and Reject share the key like_or_reject, so this erases the
                            // Reject reset time too.
                            UpdateActionsLimitationState(PremiumAction.Like, null);
                            return CanDoPremiumActionResult.Yes;
                        }
                    }
                    else
                    {
                        return CanDoPremiumActionResult.Yes;
                    }
                }
            }
            else
            {
              // HeroFilter, LikedFilter, SuperlikeMessage and Unknown are allowed only for premium
              // users.
              return isPremiumObject ? CanDoPremiumActionResult.Yes : CanDoPremiumActionResult.NoBecauseItIsPremium;
            }

            return CanDoPremiumActionResult.Unknown;
        }

        public void DidPremiumAction(PremiumAction action)
        {
            
        }

        public bool HasResetTime(PremiumAction action)
        {
            // Returns true when any stored value other than NoTime is found. SuperlikeMessage and
            // Unknown throw in PremiumActionToKey.
            return ServiceLocator.Locate<IDB>().GetDateTime(KeyNameOfPremiumActionResetTime(action)) != NoTime;
        }

        public DateTime ResetTime(PremiumAction action)
        {
            return ServiceLocator.Locate<IDB>().GetDateTime(KeyNameOfPremiumActionResetTime(action));
        }

        /// <summary>
        /// A null info erases the reset time by writing NoTime. Otherwise it stores the server's
        /// ResetAt, which CanDoPremiumAction compares with UTC now.
        /// </summary>
        public void UpdateActionsLimitationState(PremiumAction action, WebLimitReachedInfo info)
        {
            if (info == null)
            {
                ServiceLocator.Locate<IDB>().PutDateTime(KeyNameOfPremiumActionResetTime(action), NoTime);
            }
            else {
                ServiceLocator.Locate<IDB>().PutDateTime(KeyNameOfPremiumActionResetTime(action), info.ResetAt);
            }
            
        }

        public WebItemLimitsInfo LimitsInfo
        {
            get
            {
                // Until GetLimitationInfo succeeds, callers get a new all-zero object on each
                // read, never null.
                if (_limits == null)
                {
                    return new WebItemLimitsInfo
                    {
                        Subscribers = new WebUserLimitsInfo
                        {
                            Like = 0,
                            Superlike = 0
                        },
                        NonSubscribers = new WebUserLimitsInfo
                        {
                            Like = 0,
                            Superlike = 0
                        }
                    };
                }
                else {
                    return _limits;
                }
            }
        }

        public abstract Task<List<Zalvidor.Model.SubscriptionProduct>> FetchProducts();

        public abstract Task<bool> Purchase(Zalvidor.Model.SubscriptionProduct product);

        public abstract Task<bool> RestorePurchases();

        public abstract void Sync();

// MARK: INNERNAL

        protected void FireSubscriptionStateChangedEvent()
        {
            // The null check lets the event be raised when it has no handlers.
            if (SubscriptionStateChangedEvent != null)
            {
                SubscriptionStateChangedEvent();
            }
        }

        /// <summary>
        /// Login refetches activation and limits. Logout erases cached limits and reset times, so
        /// the next user starts clean.
        /// </summary>
        protected virtual void OnIsLoggedInChanged(bool loggedIn)
        {
            if (loggedIn)
            {
                UpdateActivationTime();
                GetLimitationInfo();
            }
            else
            {
                ClearCache();
            }
        }

        async void UpdateActivationTime()
        {
            WebSubscriptionActivation activation = null;

            // Each attempt that throws is swallowed and retried after 30 seconds. The first call
            // that returns ends the loop. After that, the activation time is stored and listeners
            // are told.
            while (activation == null)
            {
                try
                {
                    activation = await ServiceLocator.Locate<IWebApi>().GetSubscriptionsActivationTime();
                    break;
                }
                catch (Exception)
                {
                }
                await Task.Delay(TimeSpan.FromSeconds(30));
            }
            ActivationTime = activation.EffectiveAt;
            FireSubscriptionStateChangedEvent();
        }


        /// <summary>
        /// Maps actions to store key prefixes. Like and Reject map to the same prefix, so they
        /// share one reset time.
        /// </summary>
        string PremiumActionToKey(PremiumAction action)
        {
            switch (action) {
                case PremiumAction.Superlike:
                    return "super_like";
                case PremiumAction.Like:
                case PremiumAction.Reject:
                    return "like_or_reject";

                case PremiumAction.HeroFilter:
                    return "paid_hero_filter";

                case PremiumAction.LikedFilter:
                    return "paid_liked_filter";

                default:
                    throw new ArgumentException("Unknown action: " + action);
            }
        }

        static DateTime NoTime = DateTime.MinValue;
        string KeyNameOfPremiumActionResetTime(PremiumAction action) {
            // For example, Superlike gives the key super_likeRESET_AT.
            return PremiumActionToKey(action) + "RESET_AT";
        }

        async void GetLimitationInfo()
        {
            // Resetting first makes LimitsInfo return zeros until this load finishes.
            _limits = null;
            while (_limits == null)
            {
                try {
                    var s = ServiceLocator.Locate<IDB>().GetString(LimitsInfoKey, null);
                    var limitsTime = ServiceLocator.Locate<IDB>().GetDateTime(LimitsInfoUpdatedAtKey);

                    // With no cached string and a stored NoTime, limitsTime minus now is hugely
                    // negative, so this holds and the server is asked.
                    if (s == null && (limitsTime - DateTime.Now).TotalHours <= 1)
                    {
                        var productsResult = await ServiceLocator.Locate<IWebApi>().GetSubscriptionProducts();
                        // A missing result or missing LimitsInfo leaves _limits null, so the loop
                        // waits 10 seconds and asks again.
                        if (productsResult != null && productsResult.LimitsInfo != null)
                        {
                            _limits = productsResult.LimitsInfo;
                            ServiceLocator.Locate<IDB>().PutString(LimitsInfoKey, _limits.Serialize());
                            ServiceLocator.Locate<IDB>().PutDateTime(LimitsInfoUpdatedAtKey, DateTime.Now);
                            return;
                        }
                    }
                    else
                    {
                        // A cached string is used as is, whatever its stored age.
                        _limits = WebItemLimitsInfo.Deserialize(s);
                        return;
                    }
                }
                catch (Exception)
                {
                    // Any failure wipes both cache entries, so the next pass goes back to the
                    // server.
                    ServiceLocator.Locate<IDB>().PutString(LimitsInfoKey, null);
                    ServiceLocator.Locate<IDB>().PutDateTime(LimitsInfoUpdatedAtKey, NoTime);
                }

                await Task.Delay(TimeSpan.FromSeconds(10));
            }
            
        }

        void ClearCache()
        {
            ServiceLocator.Locate<IDB>().PutString(LimitsInfoKey, null);
            ServiceLocator.Locate<IDB>().PutDateTime(LimitsInfoUpdatedAtKey, NoTime);
            ServiceLocator.Locate<IDB>().PutDateTime(KeyNameOfPremiumActionResetTime(PremiumAction.Like), NoTime);
            ServiceLocator.Locate<IDB>().PutDateTime(KeyNameOfPremiumActionResetTime(PremiumAction.Superlike), NoTime);
            ServiceLocator.Locate<IDB>().PutDateTime(KeyNameOfPremiumActionResetTime(PremiumAction.Reject), NoTime);
        }

        void OnSubscriptionStateChangedEvent()
        {
            if (HasActiveSubscription || !IsServiceActive)
            {
                ClearCache();
            }
        }
    }

    /// <summary>
    /// Subclasses decide where and when each block runs. The generic ExecuteSync returns the
    /// block's result.
    /// </summary>
    public abstract class MainThreadService
    {
        protected MainThreadService()
        {
        }

        public abstract void ExecuteSync(Action block);
        public abstract T ExecuteSync<T>(Func<T> block);
        public abstract void ExecuteAsync(Action block);
    }
}
