/*
 * Shared Android UI helpers. They build alert and custom dialogs with AlertDialog.Builder, wrap C#
 * delegates in Java listener classes so they can serve as dialog and text callbacks, expose a
 * superlike message editor as a task, and convert units, tint drawables and compute measure specs.
 * The dialog methods inflate a layout, fill its views from a view model or string resources, wire
 * their buttons to dismiss, and show the dialog at once. The density conversions read the Context
 * registered in ServiceLocator, so that registration must exist before they are called.
 */
using System;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Fragments;
using Zalvidor.Droid.GalviLor.AdapterViews;
using Zalvidor.Droid.Interfaces;
using Zalvidor.Droid.Views;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Square.Picasso;
using static Zalvidor.Services.SubscriptionService;


namespace Zalvidor.Droid.Utils
{
    public static class ViewUtils
    {

        /// <summary>
        /// Turns the exception into a localized title and message, then shows an alert with one
        /// button that only closes it, since no click handler is passed.
        /// </summary>
        public static void ShowAlert(AppCompatActivity activity, Exception ex, string prefixMessage = null, string buttonText = null, Action<IDialogInterface> onDismiss = null)
        {
            ExceptionLocalizer.LocalizeAlert(ex, prefixMessage, out string title, out string message);

            ShowAlert(activity,
                title,
                message,
                buttonText ?? Strings.ErrorAlertOK,
                null,
                onDismiss: onDismiss);
        }

        public static void ShowAlert(AppCompatActivity activity, string title, string msg, string positiveButtonText,
            Action<IDialogInterface, int> onPositiveButtonClick = null, string negativeButtonText = null,
            Action<IDialogInterface, int> onNegativeButtonClick = null, string neutralButtonText = null,
            Action<IDialogInterface, int> onNeutralButtonClick = null, Action<IDialogInterface> onDismiss = null)
        {
            // Each callback is wrapped in a Java listener only when it is given; a button with no
            // listener still closes the dialog.
            AlertDialog.Builder builder = new AlertDialog.Builder(activity)
                .SetTitle(title)
                .SetMessage(msg)
                .SetOnDismissListener(onDismiss != null ? new OnDismissListener(onDismiss) : null)
                .SetPositiveButton(positiveButtonText, onPositiveButtonClick != null ? new OnClickListener(onPositiveButtonClick) : null);

            // The negative and neutral buttons appear only when their text is non-null; the
            // positive button is always added.
            if (negativeButtonText != null)
            {
                builder.SetNegativeButton(negativeButtonText, onNegativeButtonClick != null ? new OnClickListener(onNegativeButtonClick) : null);
            }

            if (neutralButtonText != null)
            {
                builder.SetNeutralButton(neutralButtonText, onNeutralButtonClick != null ? new OnClickListener(onNeutralButtonClick) : null);
            }

            builder.Show();
        }

		/// <summary>
		/// Builds a list dialog titled with msg, with one row for each entry in items; a tapped row
		/// reports its index to onItemClick as the int argument.
		/// </summary>
		public static void ShowAlert(AppCompatActivity activity, string msg, string negativeButtonText,
            Action<IDialogInterface, int> onNegativeButtonClick, string[] items, Action<IDialogInterface, int> onItemClick, Action<IDialogInterface> onDismiss = null)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(activity)
                .SetTitle(msg)
                .SetOnDismissListener(onDismiss != null ? new OnDismissListener(onDismiss) : null);

            // Unlike the other overload, this one wraps both callbacks with no null check, so both
            // must be supplied.
            builder.SetNegativeButton(negativeButtonText, new OnClickListener(onNegativeButtonClick));
            builder.SetItems(items, new OnClickListener(onItemClick));
            builder.Show();
        }

        /// <summary>
        /// Shows a match dialog that cannot be cancelled, with both profile pictures, the match
        /// texts, a link back to the timeline, and a chat button.
        /// </summary>
        public static void ShowMatchDialog(BaseActivity parentActivity, MatchViewModel matchViewModel)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(parentActivity, Resource.Style.Dialog_AlertDialog);

            // The layout is inflated with no parent, and SetView makes the dialog its container.
            View view = parentActivity.LayoutInflater.Inflate(Resource.Layout.match_layout, null);
            builder.SetView(view);
            builder.SetCancelable(false);
            AlertDialog matchDialog = builder.Create();

            Picasso picasso = Picasso.With(parentActivity);

            ImageView pictureImageView1 = view.FindViewById<ImageView>(Resource.Id.iv_match_1);
            ImageView pictureImageView2 = view.FindViewById<ImageView>(Resource.Id.iv_match_2);

            // Any pending Picasso load for the image view is cancelled first; a missing or failing
            // picture falls back to the Missing drawable.
            picasso.CancelRequest(pictureImageView1);
            picasso.Load(matchViewModel.MatchProfilePictureURL)
                .Placeholder(Resource.Drawable.Missing)
                .Error(Resource.Drawable.Missing)
                .Into(pictureImageView1);

            picasso.CancelRequest(pictureImageView2);
            picasso.Load(matchViewModel.ProfilePictureURL)
                .Placeholder(Resource.Drawable.Missing)
                .Error(Resource.Drawable.Missing)
                .Into(pictureImageView2);

            view.FindViewById<TextView>(Resource.Id.match_title).Text = Strings.MatchTitle;
            view.FindViewById<TextView>(Resource.Id.match_message).Text = matchViewModel.MatchMessage;
            view.FindViewById<TextView>(Resource.Id.match_chat).Text = Strings.MatchChat;

            TextView backToTimelineButton = view.FindViewById<TextView>(Resource.Id.match_btn_timeline);
            backToTimelineButton.Text = Strings.MatchBackToTimeline;
            // Adds the underline to the existing paint flags instead of replacing them.
            backToTimelineButton.PaintFlags |= PaintFlags.UnderlineText;
            backToTimelineButton.Click += (sender, e) =>
            {
                matchDialog.Dismiss();
            };

            PressedOffsetLinearLayout chatButton = view.FindViewById<PressedOffsetLinearLayout>(Resource.Id.button_chat);
            chatButton.SetOffsetsDp(0, 2);
            chatButton.Click += (sender, e) =>
            {
                // Requests the chat for the matched profile with BaseActivity.ChatRequest, then
                // closes the dialog.
                parentActivity.ShowChat(matchViewModel.MatchProfile, BaseActivity.ChatRequest);
                matchDialog.Dismiss();
            };

            // This call is not awaited, so the dialog shows while the chat list may still be
            // refreshing.
            UpdateChatButton(matchViewModel.MatchProfile.UserUUID, chatButton);

			matchDialog.Show();
		}

        /// <summary>
        /// When no chat exists yet for the user, the chat button is hidden until ChatService
        /// finishes refreshing, then shown again whether or not the refresh found a chat; an
        /// existing chat leaves the button untouched.
        /// </summary>
        private static async void UpdateChatButton(string userUUID, View chatButton)
        {
            ChatService chatService = ServiceLocator.Locate<ChatService>();

            if (chatService.GetChat(userUUID) == null)
            {
                chatButton.Visibility = ViewStates.Invisible;

                await chatService.Refresh();

                chatButton.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Shows an info dialog after the first check-in that cannot be cancelled, with its title,
        /// message and button text taken from the view model; the OK button dismisses it, which
        /// runs the optional action.
        /// </summary>
        public static void ShowFirstCheckinDialog(BaseActivity activity, FirstCheckInViewModel firstCheckInViewModel, Action<IDialogInterface> action = null)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(activity, Resource.Style.Dialog_AlertDialog);

            View view = activity.LayoutInflater.Inflate(Resource.Layout.first_checkin_info_layout_v2, null);
            builder.SetView(view);
            builder.SetCancelable(false);
            builder.SetOnDismissListener(action != null ? new OnDismissListener(action) : null);

            AlertDialog firstCheckInDialog = builder.Create();

            ImageView alertImage = view.FindViewById<ImageView>(Resource.Id.alert_image);
            Picasso picasso = Picasso.With(activity);
            picasso.CancelRequest(alertImage);
            picasso.Load(Resource.Drawable.premiumlimitation).Into(alertImage);

            view.FindViewById<TextView>(Resource.Id.alert_title).Text = firstCheckInViewModel.Title;
            view.FindViewById<TextView>(Resource.Id.alert_subtitle).Text = firstCheckInViewModel.Message;

            view.FindViewById<TextView>(Resource.Id.alert_button_text).Text = firstCheckInViewModel.ButtonTitle;
            PressedOffsetLinearLayout okButton = view.FindViewById<PressedOffsetLinearLayout>(Resource.Id.alert_button);
            okButton.SetOffsetsDp(0, 2);

            okButton.Click += (sender, e) =>
            {
                firstCheckInDialog.Dismiss();
            };

            firstCheckInDialog.Show();
        }

        /// <summary>
        /// Shows a dialog that cannot be cancelled and explains that the like or superlike limit
        /// has been reached; a timer fills in its texts.
        /// </summary>
        public static void ShowFeatureLimitationDialog(AppCompatActivity activity, PremiumAction premiumAction, Action<IDialogInterface> action = null)
        {
            var featuresViewModel = new PremiumFeaturesViewModel();

            AlertDialog.Builder builder = new AlertDialog.Builder(activity, Resource.Style.Dialog_AlertDialog);

            View view = activity.LayoutInflater.Inflate(Resource.Layout.feature_limitation_layout, null);
            builder.SetView(view);
            builder.SetCancelable(false);
            builder.SetOnDismissListener(action != null ? new OnDismissListener(action) : null);

            AlertDialog featureLimitationDialog = builder.Create();
            PressedOffsetLinearLayout okButton = view.FindViewById<PressedOffsetLinearLayout>(Resource.Id.alert_button);
            okButton.SetOffsetsDp(0, 2);

            okButton.Click += (sender, e) =>
            {
                featureLimitationDialog.Dismiss();
            };

            var timeOutCallback = new TimerCallback(state =>
            {
                activity.RunOnUiThread(() =>
                {
                    // Superlike selects the superlike texts; every other action, rejections
                    // included, gets the like texts.
                    view.FindViewById<TextView>(Resource.Id.alert_title).Text = premiumAction == PremiumAction.Superlike ? featuresViewModel.SuperLikeLimitAlertTitle : featuresViewModel.LikeLimitAlertTitle;
                    view.FindViewById<TextView>(Resource.Id.alert_subtitle).Text = premiumAction == PremiumAction.Superlike
                    ? featuresViewModel.SuperLikeLimitAlertMessage : featuresViewModel.LikeLimitAlertMessage;
                    view.FindViewById<TextView>(Resource.Id.alert_button_text).Text = Strings.GenericOK;
                });
            });

            // A due time of 0 fills the texts at once and the 1000 ms period repeats the fill,
            // each time posting to the UI thread because timer callbacks run on a pool thread.
            var timer = new Timer(timeOutCallback, null, 0, 1000);

            // This listener replaces the one set on the builder, so it stops the timer and then
            // calls the optional action itself.
            featureLimitationDialog.SetOnDismissListener(new OnDismissListener(d =>
            {
                timer.Dispose();
                action?.Invoke(d);
            }));
            featureLimitationDialog.Show();
        }

        /// <summary>
        /// Opens the image dialog fragment only while the activity reports itself active; otherwise
        /// the call does nothing.
        /// </summary>
        public static void ShowFullScreenPhotoDialog(string imageUrl, BaseActivity activity)
        {
            if (activity.IsActive)
            {
                var viewImageDialog = ViewImageDialogFragment.NewInstance(imageUrl);
                FragmentManager manager = activity.SupportFragmentManager;
                viewImageDialog.Show(manager, "dialog");
            }
        }

        /// <summary>
        /// Lets a C# delegate act as Android's dialog click listener; which is the button or item
        /// index that the dialog supplies.
        /// </summary>
        public class OnClickListener : Java.Lang.Object, IDialogInterfaceOnClickListener
        {
            private readonly Action<IDialogInterface, int> action;

            public OnClickListener(Action<IDialogInterface, int> action)
            {
                this.action = action;
            }

            public void OnClick(IDialogInterface dialog, int which)
            {
                action(dialog, which);
            }
        }

        /// <summary>
        /// Lets a C# delegate act as a dialog dismiss listener, so a lambda can be passed wherever
        /// a dismiss listener is needed.
        /// </summary>
        public class OnDismissListener : Java.Lang.Object, IDialogInterfaceOnDismissListener
        {
            private readonly Action<IDialogInterface> action;

            public OnDismissListener(Action<IDialogInterface> action)
            {
                this.action = action;
            }

            public void OnDismiss(IDialogInterface dialog)
            {
                action(dialog);
            }
        }

        /// <summary>
        /// Each callback passes only the text to its delegate, drops the position and count
        /// arguments, and does nothing when the delegate is null.
        /// </summary>
        public class SimpleTextWatcher : Java.Lang.Object, ITextWatcher
        {
            private readonly Action<Java.Lang.ICharSequence> _beforeTextChangedAction;
            private readonly Action<Java.Lang.ICharSequence> _onTextChangedAction;
            private readonly Action<IEditable> _afterTextChangedAction;

            /// <summary>
            /// A <seealso cref="ITextWatcher"/> with optional delegates for the text change callbacks
            /// </summary>
            public SimpleTextWatcher(Action<Java.Lang.ICharSequence> beforeTextChangedAction = null, 
                                     Action<Java.Lang.ICharSequence> onTextChangedAction = null,
                                     Action<IEditable> afterTextChangedAction = null)
            {
                this._onTextChangedAction = onTextChangedAction;
                this._beforeTextChangedAction = beforeTextChangedAction;
                this._afterTextChangedAction = afterTextChangedAction;
            }

            public void AfterTextChanged(IEditable s)
            {
                if (_afterTextChangedAction != null)
                {
                    _afterTextChangedAction(s);
                }
            }

            public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
            {
                if (_beforeTextChangedAction != null)
                {
                    _beforeTextChangedAction(s);
                }
            }

            public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
            {
                if (_onTextChangedAction != null)
                {
                    _onTextChangedAction(s);
                }
            }
 
		}

        /// <summary>
        /// Shows the superlike message editor on the UI thread and returns a task that completes
        /// with the saved text, or with null if the dialog is dismissed first. Task.Run unwraps the
        /// inner task, so awaiting the result waits for the user.
        /// </summary>
        public static System.Threading.Tasks.Task<string> ShowSuperlikeMessageEditor(AppCompatActivity activity, WebProfile profile)
        {
            return System.Threading.Tasks.Task.Run<string>(() =>
            {
                var tc = new System.Threading.Tasks.TaskCompletionSource<string>();

                activity.RunOnUiThread(() =>
                {
                    var viewModel = TextEditorViewModel.CreateInstanceForSuperLikeMessage(profile);
                    var messageDialog = TextEditorDialogFragment.NewInstance();
                    messageDialog.ViewModel = viewModel;

                    // TrySetResult lets only the first of Save and dismissal set the result, so a
                    // dismissal that follows a save is ignored.
                    viewModel.Save += (canceled, text) =>
                    {
                        tc.TrySetResult(text);
                        return System.Threading.Tasks.Task.CompletedTask;
                    };

                    messageDialog.IsDismissed += () => tc.TrySetResult(null);

                    FragmentManager manager = activity.SupportFragmentManager;
                    messageDialog.Show(manager, "messageDialogFragment");
                });

                return tc.Task;
            });
        }

        /// <summary>
        /// Hidden views use Gone, so they also give up their layout space; a null view is ignored.
        /// </summary>
        public static void ShowView(View view, bool enabled)
        {
            if (view != null)
            {
                view.Visibility = enabled ? ViewStates.Visible : ViewStates.Gone;
			}
        }

        /// <summary>
        /// Hides the soft keyboard through the focused view's window token; with nothing focused it
        /// does nothing.
        /// </summary>
        public static void HideKeyboard(BaseActivity activity)
        {
            InputMethodManager manager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            View view = activity.CurrentFocus;

            if (view != null)
            {
                manager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// Divides by the display density, so 100 px at density 2 gives 50 dp.
        /// </summary>
        public static float PxToDp(float px)
        {
            float density = ServiceLocator.Locate<Context>().Resources.DisplayMetrics.Density;
            return px / density;
        }

        public static float DpToPx(float dp)
        {
            float density = ServiceLocator.Locate<Context>().Resources.DisplayMetrics.Density;
            return dp * density;
        }

        /// <summary>
        /// Rounds half away from zero, so 1 dp at density 2.5, which is 2.5 px, becomes 3 rather
        /// than 2.
        /// </summary>
        public static int DpToPxInt(float dp)
        {
            float density = ServiceLocator.Locate<Context>().Resources.DisplayMetrics.Density;
            return (int)Math.Round(dp * density, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Wraps the drawable with DrawableCompat before tinting it; callers must use the returned
        /// drawable, which may not be the one passed in.
        /// </summary>
        public static Drawable SetTintList(Drawable drawable, ColorStateList tint)
        {
            Drawable drawableCompat = DrawableCompat.Wrap(drawable);
            DrawableCompat.SetTintList(drawableCompat, tint);
            return drawableCompat;
        }

        public static Drawable SetTintMode(Drawable drawable, PorterDuff.Mode tintMode)
        {
            Drawable drawableCompat = DrawableCompat.Wrap(drawable);
            DrawableCompat.SetTintMode(drawableCompat, tintMode);
            return drawableCompat;
        }

        /**
	     * Determines a width or height measure spec to be passed to a child of a layout.
	     * If preferredSize is provided and there is space to accommodate it, it will be used.
	     *
	     * @param measureSpec The current measure spec to be imposed on the child.
	     * @param preferredSize The child's preferred size (height for vertical layouts,
	     *                      width for horizontal layouts)
	     */
		public static int MeasureWithPreferredSize(int measureSpec, int preferredSize) {

			// With an AtMost spec of 300 and a preferred size of 400 the result is 300; Exactly
			// always returns the spec size, and the remaining mode, Unspecified, returns the
			// preferred size unchanged.
			MeasureSpecMode specMode = View.MeasureSpec.GetMode(measureSpec);
			int specSize = View.MeasureSpec.GetSize(measureSpec);

			if (specMode == MeasureSpecMode.AtMost) {
				return Math.Min(preferredSize, specSize);
			} else if (specMode == MeasureSpecMode.Exactly) {
				return specSize;
			} else {
				return preferredSize;
			}
		}
    }
}
