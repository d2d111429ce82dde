/*
 * The three sizes in which a check-in photo can be asked for.
 */
namespace Zalvidor.Model
{
    public enum CheckInPhotoSize
    {
        Thumbnail,
        Fullscreen,
        Original
    }
}
