/*
 * Supplies the shared base for the app's activities: it tracks whether the activity is in the
 * foreground, hosts fragments in a single container view, and routes launches and results between
 * activities. ShowFragment names each back stack entry and default fragment tag after the
 * fragment's simple class name, and PopBackStack relies on that to find the fragments to notify
 * before they are popped. Profile and chat screens are opened for a result, tagged with the
 * launcher's class name in REQUEST_SOURCE_EXTRA, and their results come back through events that
 * any listener can subscribe to. Finish always hands FinishResult and ResultIntent back to the
 * caller.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Zalvidor.Droid.Fragments;
using Zalvidor.Services;
using Zalvidor.WebApi;
using Zalvidor.Droid.Services;
using Zalvidor.ViewModel;
using Plugin.CurrentActivity;
using Plugin.Permissions;

namespace Zalvidor.Droid.Activities
{
    public abstract class BaseActivity : AppCompatActivity
    {
        /// <summary>
        /// Intent extra holding the launching activity's simple class name, which ChatActivity and
        /// ProfileDetailActivity compare so they can finish back to the caller instead of opening
        /// another copy of it.
        /// </summary>
        public const string REQUEST_SOURCE_EXTRA = "request_source_extra";

        /// <summary>
        /// Request codes for StartActivityForResult; only ProfileDetailRequest and ChatRequest get
        /// their own handling in OnActivityResult.
        /// </summary>
        public const int CheckinRequest = 0;
        public const int ProfileDetailRequest = 1;
        public const int EditUserPicturesRequest = 2;
        public const int ChatRequest = 3;

        private string _logDescription;
        /// <summary>
        /// True from OnResume until OnPause, which decides how ShowFragment commits its
        /// transaction.
        /// </summary>
        private bool _active;
        private Intent _resultIntent;

        public event Action<Result, Intent> OnProfileDetailReturn;
        public event Action<Result, Intent> OnChatReturn;

        public bool IsActive => _active;
        /// <summary>
        /// Result passed to SetResult in Finish; unless a subclass sets it, it keeps
        /// default(Result), which is Canceled.
        /// </summary>
        public Result FinishResult
        {
            get;
            set;
        }

        public Intent ResultIntent
        {
            // Created lazily on first access, so Finish never passes a null intent and callers can
            // add extras before finishing.
            get
            {
                if (_resultIntent == null)
                {
                    _resultIntent = new Intent();
                }

                return _resultIntent;
            }
        }

        public BaseActivity()
        {
            _logDescription = ToString();
        }

        ~BaseActivity()
        {
           
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Registers this activity with the current-activity plugin, so subclasses must call
            // base.OnCreate before relying on that plugin.
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            _active = true;

            var userController = global::GalviLor.ServiceLocator.ServiceLocator.Locate<UserController>();
            userController.UpdateCurrentUserIfNecessary();

            GC.Collect();
        }

	
        protected override void OnPause()
        {
            base.OnPause();

            _active = false;
            
            GC.Collect();
        }
		
        public override void Finish()
        {
            SetResult(FinishResult, ResultIntent);

            base.Finish();
        }

        /// <summary>
        /// Forwards the grant results to the permissions plugin and then starts the location
        /// service, but only when both arrays are non-empty; a cancelled request with empty arrays
        /// does neither.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if ((permissions != null && permissions.Length != 0) && (grantResults != null && grantResults.Length != 0))
            {
                PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
                GeolocationHelper.StartLocationService();
            }
        }

        public bool HasFragmentContainer()
        {
            return FindViewById(Resource.Id.FragmentContainer) != null;
        }

        /// <summary>
        /// Does nothing when the layout has no FragmentContainer view, so the caller must set a
        /// content view containing it first. The back stack name is always the class's simple name,
        /// even when a custom tag is given.
        /// </summary>
        public void ShowFragment(BaseFragment fragment, bool overlay = false, bool addToBackStack = false, string tag = null)
        {
            if (!HasFragmentContainer())
                return;
            
            var fragmentTransaction = SupportFragmentManager.BeginTransaction();

            if (addToBackStack)
            {
                fragmentTransaction.AddToBackStack(fragment.Class.SimpleName);
            }
            
            if (overlay)
            {
                fragmentTransaction.Add(Resource.Id.FragmentContainer, fragment, tag ?? fragment.Class.SimpleName);
            }
            else
            {
                fragmentTransaction.Replace(Resource.Id.FragmentContainer, fragment, tag ?? fragment.Class.SimpleName);
            }

            // Committing after the activity's state has been saved throws, so while paused the
            // transaction is committed allowing state loss instead.
            if (IsActive)
            {
                fragmentTransaction.Commit();
            }
            else
            {
                fragmentTransaction.CommitAllowingStateLoss();
            }
               
        }

        /// <summary>
        /// The visible fragment is notified first, then one back stack entry is popped; the
        /// activity itself only handles back when the back stack is empty.
        /// </summary>
        public override void OnBackPressed()
        {
            var visibleFragment = SupportFragmentManager.FindFragmentById(Resource.Id.FragmentContainer) as BaseFragment;
            if (visibleFragment != null)
            {
                visibleFragment.OnBackPressed();
            }

            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                PopBackStack();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        /// <summary>
        /// Calls OnPop on every fragment about to be removed, walking from the top entry down and
        /// finding each fragment by the entry name used as its tag. With no name and not inclusive,
        /// only the top entry is visited; with a name, the walk stops after the matching entry. For
        /// example, with stack A, B, C and PopBackStack("B", true), C and B are notified and both
        /// are popped.
        /// </summary>
        public void PopBackStack(string transactionName = null, bool popInclusive = false)
        {
            int entryCount = SupportFragmentManager.BackStackEntryCount;

            int i = 0;            
            while ((entryCount > i) && (popInclusive || transactionName != null || i < 1))
            {
                var backStackEntry = SupportFragmentManager.GetBackStackEntryAt(SupportFragmentManager.BackStackEntryCount - (1 + i));

                var listenerFragment = SupportFragmentManager.FindFragmentByTag(backStackEntry.Name) as Zalvidor.Droid.Interfaces.PopListener;

                if (listenerFragment != null)
                {
                    listenerFragment.OnPop();
                }

                ++i;
                if (transactionName != null)
                {
                    if (backStackEntry.Name == transactionName)
                    {
                        i = entryCount;
                    }
                }
            }

            // With a name, this pops down to that entry and, when inclusive, removes that entry
            // too; with no name and inclusive, it clears the whole stack.
            SupportFragmentManager.PopBackStack(transactionName, popInclusive ? (int) Android.App.PopBackStackFlags.Inclusive : 0);
        }

        /// <summary>
        /// The profile and the optional timeline travel as serialized strings, which
        /// ProfileDetailActivity deserializes.
        /// </summary>
        public virtual void ShowProfileDetail(WebProfile webProfile, TimelineViewModel sourceTimeline, int requestCode = ProfileDetailRequest)
        {
            var intent = new Intent(this, typeof(ProfileDetailActivity));
            intent.PutExtra(ProfileDetailActivity.PROFILE_EXTRA, webProfile.Serialize());
            intent.PutExtra(BaseActivity.REQUEST_SOURCE_EXTRA, Class.SimpleName);

            if (sourceTimeline != null)
            {
                intent.PutExtra(ProfileDetailActivity.TIMELINE_EXTRA, sourceTimeline.Serialize());
            }   

            this.StartActivityForResult(intent, requestCode);
        }

        public virtual void ShowChat(string profileUUID, int requestCode = ChatRequest)
        {
            var intent = new Intent(this, typeof(ChatActivity));
            intent.PutExtra(ChatActivity.UUID_EXTRA, profileUUID);
            intent.PutExtra(BaseActivity.REQUEST_SOURCE_EXTRA, Class.SimpleName);

            this.StartActivityForResult(intent, requestCode);
        }

        /// <summary>
        /// Also passes the first name, which ChatFragment receives along with the UUID.
        /// </summary>
        public virtual void ShowChat(WebProfile webProfile, int requestCode = ChatRequest)
        {
            var intent = new Intent(this, typeof(ChatActivity));
            intent.PutExtra(ChatActivity.UUID_EXTRA, webProfile.UserUUID);
            intent.PutExtra(ChatActivity.FIRST_NAME_EXTRA, webProfile.FirstName);
            intent.PutExtra(BaseActivity.REQUEST_SOURCE_EXTRA, Class.SimpleName);

            this.StartActivityForResult(intent, requestCode);
        }

        /// <summary>
        /// Raises the matching event for profile and chat returns only when it has subscribers;
        /// every other request code goes to the base implementation.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            switch (requestCode)
            {
                case ProfileDetailRequest:
                    if (OnProfileDetailReturn != null)
                    {
                        OnProfileDetailReturn(resultCode, data);
                    }
                break;
                case ChatRequest:
                    if (OnChatReturn != null)
                    {
                        OnChatReturn(resultCode, data);
                    }
                break;
                default:
                    base.OnActivityResult(requestCode, resultCode, data);
                break;
            }
        }
    }
}
