namespace Zalvidor.Model
{
    /// <summary>
    /// Photo taken for a check-in; CheckInPhotoService keeps its files by ID.
    /// </summary>
    public class CheckInPhoto
    {

        public CheckInPhoto(string id)
        {
            ID = id;
        }

        public string ID { get; }

        public bool IsUploading { get; set; }

    }
}
