namespace DalteTor.Net.BaseTypes
{
    /// <summary>
    /// Interface for all raw image data retrieved from an image source.
    /// </summary>
    public interface IImageFrame
    {
        /// <summary>
        /// Gets the bits per pixel.
        /// </summary>
        int BitsPerPixel { get; }

        /// <summary>
        /// Gets the height.
        /// </summary>
        int Height { get; }

        /// <summary>
        /// Gets the length of the pixel data.
        /// </summary>
        int PixelDataLength { get; }

        /// <summary>
        /// Gets the width.
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Gets the image warnings.
        /// </summary>
        ImageWarnings Warnings { get; }
    }
}
