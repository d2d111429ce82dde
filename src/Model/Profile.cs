namespace Zalvidor.Model
{
    /// <summary>
    /// Stored profile of a user, found by UserUUID. The list fields hold ProfileUtils.JoinStrings
    /// text and Interests holds JSON.
    /// </summary>
    [global::SQLite.TableAttribute("Profile")]
    public class Profile : DBObject
    {

        [global::SQLite.IndexedAttribute]
        public string UserUUID { get; set; }
        public string FirstName { get; set; }
        public string Gender { get; set; }
        public string Bio { get; set; }
        public int Age { get; set; }
        public string Interests { get; set; }
        public string ThumbnailPictureURLsString { get; set; }
        public string FullscreenPictureURLsString { get; set; }
        public string OriginalPictureURLsString { get; set; }
        public string FacebookPictureIDsString { get; set; }
        public string WorkEmployer { get; set; }
        public string WorkLocation { get; set; }
        public string WorkPosition { get; set; }
        public string EducationType { get; set; }
        public string EducationSchool { get; set; }
        public string EducationConcentration { get; set; }

        /// <summary>
        /// The current user's rating of this profile; null when not rated.
        /// </summary>
        public bool? Rating { get; set; }
        public bool? RatingIsMutual { get; set; }

    }
}
