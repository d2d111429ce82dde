/*
 * Holds the settings for a text editing screen: titles, starting text, placeholder, length limit,
 * optional header image and text, a closing confirmation and a Save callback. Two static factories
 * preset these values from a WebProfile. One is for a super-like message, which starts empty,
 * allows 140 characters and asks for confirmation before closing. The other is for the profile
 * biography, which starts with the current text and allows 280 characters. With
 * MemberSerialization.OptOut, Newtonsoft.Json serializes public fields and properties unless they
 * are excluded.
 */
using Zalvidor.WebApi;
using Zalvidor.Resources;
using System;
using Zalvidor.Services;
using System.Threading.Tasks;
using Newtonsoft.Json;
using GalviLor.ServiceLocator;

namespace Zalvidor.ViewModel
{
    [JsonObject(MemberSerialization.OptOut)]
    public class TextEditorViewModel : BaseViewModel
    {
        #region public props

        public string Title { get; set; }
        public string TextInputText { get; set; }
        public string SaveButtonTitle { get; set; }
        public string TextInputPlaceHolder { get; set; }

        public int TextInputMaxLength { get; set; }

        public string TextInputTitleImageURL { get; set; }
        public string TextInputTitleText { get; set; }

        #endregion public props

        #region ClosingConfirmation

        /// <summary>
        /// Only the super-like factory turns this on; ClosingConfirmationTitle carries the text to
        /// show.
        /// </summary>
        public bool ClosingConfirmationIsNeeded = false;
        public string ClosingConfirmationTitle;

        #endregion ClosingConfirmation

        #region save functionality

        /// <summary>
        /// Stays null unless a caller assigns it; neither factory sets it.
        /// </summary>
        public Func<bool, string, Task> Save = null;

        #endregion save functionality

        public TextEditorViewModel()
        {
            
        }

        #region factories

        /// <summary>
        /// The profile's first name appears both as the title and inside the placeholder through
        /// string.Format.
        /// </summary>
        static public TextEditorViewModel CreateInstanceForSuperLikeMessage(WebProfile profile)
        {
            return new TextEditorViewModel()
            {
                TextInputMaxLength = 140,
                SaveButtonTitle = Strings.SuperLikeTextPageButton,
                Title = profile.FirstName,
                ClosingConfirmationIsNeeded = true,
                ClosingConfirmationTitle = Strings.SuperLikeCustomeMessageDiscardAlertText,
                TextInputPlaceHolder = string.Format(Strings.SuperLikeTextPagePlaceholder, profile.FirstName),
                TextInputTitleImageURL = profile.MainPictureThumbnailUrl,
                TextInputTitleText = Strings.SuperLikeName,
                TextInputText = ""
            };
        }

        static public TextEditorViewModel CreateInstanceForProfileText(WebProfile profile)
        {
            // The text starts with the profile's current biography, and the closing confirmation
            // stays off.
            return new TextEditorViewModel()
            {
                TextInputMaxLength = 280,
                SaveButtonTitle = Strings.ProfileTextPageButton,
                Title = Strings.ProfileTextPageTitle,
                TextInputText = profile.Biography,
                TextInputPlaceHolder = Strings.ProfileTextPagePlaceholder
            };
        }

        #endregion factories

    }
}
