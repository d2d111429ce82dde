namespace Zalvidor.Services
{
    public enum ImageResizeMode
    {
        /// <summary>Fits inside the box, keeping the aspect ratio.</summary>
        Max,
        /// <summary>Fills the box, cutting off what sticks out.</summary>
        Crop,
        /// <summary>Stretches each side to the box.</summary>
        Fit
    }
}
