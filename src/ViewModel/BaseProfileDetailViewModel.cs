/*
 * View model over a single WebProfile that derives display text from it. Profile must be set
 * before any getter runs, because the parameterless constructor leaves it null.
 */
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Util;
using Zalvidor.WebApi;

namespace Zalvidor.ViewModel {
    public class BaseProfileDetailViewModel : BaseTimelineViewModel {
        public WebProfile Profile { get; set; }
        /// <summary>
        /// Yields an empty array rather than null when the profile has no pictures.
        /// </summary>
        public WebImage[] ProfileImages { get { return Profile.Pictures ?? new WebImage[0]; } }
        public string Title { get { return Profile.FirstName; } }
        public string Description {
            get {
                var localizedOccupation = ProfileUtils.GetLocalizedOccupation(Profile);

                // Shows the age alone when there is no localized occupation; an age of 29 with an
                // occupation gives "29, <occupation>".
                return localizedOccupation == null ?
                    $"{Profile.Age}" :
                    $"{Profile.Age}, {localizedOccupation}";
            }
        }

        public BaseProfileDetailViewModel() {
        }

        public BaseProfileDetailViewModel(WebProfile profile) {
            Profile = profile;
        }
    }
}
