namespace Zalvidor.Services
{
    /// <summary>
    /// Platform image operations.
    /// </summary>
    public interface IImageService
    {
        /// <summary>
        /// Writes the input image as a JPEG of the given quality (0 to 1), resized to the box as
        /// the mode says.
        /// </summary>
        void ResizeImage(string inputPath, string outputPath, int width, int height, ImageResizeMode mode, float quality);
    }
}
