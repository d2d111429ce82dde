/*
 * Full-screen dialog for editing one piece of text, set up wholly from a TextEditorViewModel that
 * the caller assigns to the public ViewModel field before the view is created. It fills the box,
 * hint, button title and an optional header of text and image from the view model. On every edit
 * it recounts the characters left and disables saving once the limit is passed. Save hands the
 * text to the view model's Save callback, waits for it and then dismisses; close may ask for
 * confirmation first.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Zalvidor.ViewModel;
using Com.Lilarcor.Cheeseknife;
using Square.Picasso;
using Zalvidor.Droid.Views;
using Zalvidor.Droid.Utils;
using Zalvidor.Resources;
using GalviLor.Droid.Fonts;

namespace Zalvidor.Droid.Fragments
{
    public class TextEditorDialogFragment : BaseDialogFragment
    {

        /// <summary>
        /// Must be set before the view is created, since Title and ConfigureElements read it
        /// without a null check.
        /// </summary>
        public TextEditorViewModel ViewModel;

        [InjectView(Resource.Id.edittext)]
        private EditText _textEditText;

        [InjectView(Resource.Id.edittext_save_btn_container)]
        private PressedOffsetRelativeLayout _saveButton;

        [InjectView(Resource.Id.edittext_save_btn)]
        private FontTextView _saveButtonText;

        [InjectView(Resource.Id.edittext_text_field_characters)]
        private TextView _textCounter;

        [InjectView(Resource.Id.edittext_text_field_title)]
        private TextView _textInputTitleText; //text header above the box

        [InjectView(Resource.Id.edittext_text_field_image_title)]
        private OvalImageView _textInputTitleImage; //image header above the box

        [InjectView(Resource.Id.edittext_text_field_header)]
        private ViewGroup _textInputHeader; //image wrapper

        [InjectView(Resource.Id.edittext_text_field_margin_top)]
        private View _editBoxTopSpace; //space above the edittext box

        public override string Title => ViewModel.Title;

        public override int LayoutRes => Resource.Layout.dialog_fragment_edittext;

        /// <summary>
        /// The returned dialog has no ViewModel yet; the caller has to set one before showing it.
        /// </summary>
        public static TextEditorDialogFragment NewInstance()
        {
            TextEditorDialogFragment f = new TextEditorDialogFragment();
            f.Cancelable = false; //back button won't close this dialog, only the x button will
            return f;
        }

        #region Lifecycle Event Handling

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // StyleNoFrame with the full-screen style lets the dialog fill the screen without a
            // frame.
            SetStyle(StyleNoFrame, Resource.Style.FullScreenNoActionBarDialog);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            ConfigureElements();
            // Subscribed after ConfigureElements has set the starting text, and removed in
            // OnDestroyView so a new view doesn't add a second handler.
            _textEditText.TextChanged += OnTextChanged;
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _textEditText.TextChanged -= OnTextChanged;
        }

        #endregion

        #region Event Handling

        private void ConfigureElements()
        {
            _textEditText.Text = ViewModel.TextInputText;
            _textEditText.Hint = ViewModel.TextInputPlaceHolder;

            //style save button
            _saveButton.SetOffsetsDp(0, 2);
            _saveButtonText.Text = ViewModel.SaveButtonTitle;

            // The header shows when either a title text or an image address is present; otherwise
            // a spacer stands above the box in its place.
            if (string.IsNullOrEmpty(ViewModel.TextInputTitleText) && string.IsNullOrEmpty(ViewModel.TextInputTitleImageURL))
            {
                _textInputHeader.Visibility = ViewStates.Gone;
                _editBoxTopSpace.Visibility = ViewStates.Visible;
            }
            else
            {
                _textInputHeader.Visibility = ViewStates.Visible;
                _editBoxTopSpace.Visibility = ViewStates.Gone;

                //configure text input header image
                //NOTE: this artificially cut-off this image instead of being rounded at the corners like the other ones, but it did allow us
                //to avoid creating 3x more 9-patch assets just to cover the edittext header
                Picasso picasso = Picasso.With(_textInputTitleImage.Context);
                // Cancels any earlier load aimed at this image view, so a late result cannot
                // overwrite the new one. Without an address the placeholder shows.
                picasso.CancelRequest(_textInputTitleImage);
                picasso.Load(string.IsNullOrWhiteSpace(ViewModel.TextInputTitleImageURL) ? null : ViewModel.TextInputTitleImageURL)
                    .Placeholder(Resource.Drawable.picture_empty_state_repeated)
                    .Error(Resource.Drawable.picture_empty_state_repeated)
                    .Into(_textInputTitleImage);

                //config text input header text
                _textInputTitleText.Text = ViewModel.TextInputTitleText;
            }

            updateCounter();
        }

        private void OnTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            _textCounter.Text = "" + (ViewModel.TextInputMaxLength - _textEditText.Text.Length);

            updateCounter();
        }

        /// <summary>
        /// charactersLeft can go below zero. Example: a maximum of 10 with 12 typed gives -2, red
        /// text, save disabled and the plural exceeded string; exactly 0 left still allows saving.
        /// At 1 and -1 the singular strings are used.
        /// </summary>
        private void updateCounter()
        {
            int charactersLeft = ViewModel.TextInputMaxLength - _textEditText.Text.Length;

            if (charactersLeft >= 0) //countdown
            {
                _textCounter.SetTextColor(Resources.GetColor(Resource.Color.white));
                _saveButton.Enabled = true;

                string pluralString = (charactersLeft == 1) ? Strings.ProfileTextPageCounterSingular : Strings.ProfileTextPageCounterPlural;
                _textCounter.Text = string.Format(Strings.Culture, pluralString, charactersLeft);
            }
            else //exceeded characters
            {
                _textCounter.SetTextColor(Resources.GetColor(Resource.Color.red));
                _saveButton.Enabled = false;

                string pluralString = (charactersLeft == -1) ? Strings.ProfileTextPageCounterExceededSingular : Strings.ProfileTextPageCounterExceededPlural;
                _textCounter.Text = string.Format(Strings.Culture, pluralString, charactersLeft);
            }
        }

        [InjectOnClick(Resource.Id.edittext_save_btn_container)]
        protected async void OnClickSaveButton(object sender, EventArgs e)
        {
            _saveButton.Enabled = false;

            _progressBar.Visibility = ViewStates.Visible;
            ViewUtils.HideKeyboard(_parentActivity);

            if (ViewModel.Save != null)
            {
                await ViewModel.Save(false, _textEditText.Text);
            }

            _progressBar.Visibility = ViewStates.Gone;
            _saveButton.Enabled = true;
            Dismiss();
        }

        [InjectOnClick(Resource.Id.close_button)]
        protected void OnCloseButtonClicked(object sender, EventArgs args)
        {

            // With confirmation, No closes only the alert, while Yes closes the alert and then
            // this dialog; without it the dialog closes at once.
            if (ViewModel.ClosingConfirmationIsNeeded)
            {
                ViewUtils.ShowAlert(_parentActivity, "", ViewModel.ClosingConfirmationTitle, Strings.GenericNo,
                    delegate (IDialogInterface dialog, int which)
                    {
                        dialog.Dismiss();
                    },
                    Strings.GenericYes,
                    delegate (IDialogInterface dialog, int which)
                    {
                        dialog.Dismiss();
                        Dismiss();
                    },
                    null, null, null
                );
            }
            else
            {
                Dismiss();
            }
        }

        #endregion
    }
}
