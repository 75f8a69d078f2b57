namespace DalteTor.Net.ColorImage
{
    /// <summary>
    /// This holds the pixel data pointed to by ColorFrame .
    /// </summary>
    public class ColorImage
    {
        internal ImageWarnings Warnings { get; set; }

        public byte[] Image { get; internal set; }

        /// <summary>
        /// Initialize a new instance of the ColorImage class.
        /// </summary>
        /// <param name="lengthInBytes">Total byte count for allocation of color data.</param>
        public ColorImage(int lengthInBytes)
        {
            Image = new byte[(lengthInBytes)];
        }
    }
}
