/*
 * Describes a camera image's size and pixel layout from a resolution preset and a pixel format,
 * deriving width, height, stride, bits per pixel, a FourCC code and total byte size. The
 * constructors chain down to one that resolves the preset, sets the format values, then computes
 * stride, so _bytesPerPixel must be set before Stride and ImageSize use it.
 */
namespace DalteTor.Net
{
    public class ImageInfo
    {
        public enum ImageFormat
        {
            RGB888,
            RGBA8888
        };
        public enum DeviceRotation
        {
            LandscapeLeft,
            Portrait,
            LandscapeRight,
            PortraitUpsideDown,
            RotationUnknown
        };

        //
        // Wrap normal interface with conveniences
        //

        public ImageFormat Format { get; private set; }
        /// <summary>
        /// Zero for RGB888; for RGBA8888, the four characters packed low byte first.
        /// </summary>
        public uint FourCC { get; private set; }

        public int Height { get; private set; }
        public int Width { get; private set; }
        public int RotationCode { get; private set; }
        public int Stride { get; private set; }

        public int BitsPerPixel { get; private set; }

        private int _bytesPerPixel;

        /// <summary>
        /// Tightly packed size that ignores stride: 640x480 RGB888 gives 640 * 480 * 3 = 921600
        /// bytes.
        /// </summary>
        public int ImageSize
        {
            get
            {
                return Height * Width * _bytesPerPixel;
            }
        }

        //
        // Constructors helpers
        //
        public ImageInfo() : this(ImageResolution.Resolution640x480, ImageFormat.RGB888)
        {
        }

        /// <summary>
        /// Uses rotation code RotationUnknown (4) when none is given; the parameterless
        /// constructor adds 640x480 RGB888 on top.
        /// </summary>
        public ImageInfo(ImageResolution resolution, ImageFormat format)
            : this(resolution, format, (int)DeviceRotation.RotationUnknown)
        {
        }

        public ImageInfo(ImageResolution resolution, ImageFormat format, int rotationCode)
        {
            int width, height;

            ResolutionToWidthHeight(resolution, out width, out height);
            Width = width;
            Height = height;

            SetFormatParams(format);

            // Row length with no padding, e.g. 640 * 3 = 1920 bytes for RGB888 and 640 * 4 = 2560
            // for RGBA8888.
            Stride = width * _bytesPerPixel;

            RotationCode = rotationCode;
        }

        private void SetFormatParams(ImageFormat format)
        {
            // The format is stored before switching, so an undefined format keeps its value in
            // Format while getting RGB888 parameters.
            switch (Format = format)
            {
                case ImageFormat.RGBA8888:
                    FourCC = CharsToFourCC('R', 'G', 'B', 'A');
                    BitsPerPixel = 32;
                    _bytesPerPixel = 4;
                    break;
                
                case ImageFormat.RGB888:
                default:
                    FourCC = 0;
                    BitsPerPixel = 24;
                    _bytesPerPixel = 3;
                    break;
            }
        }

        private uint CharsToFourCC(char ch0, char ch1, char ch2, char ch3)
        {
            // Packs ch0 into the lowest byte, so 'R','G','B','A' gives 0x41424752.
            return (uint)(ch0 | (ch1 << 8) |
                          (ch2 << 16) | (ch3 << 24));
        }

        public static void ResolutionToWidthHeight(ImageResolution resolution, out int width, out int height)
        {
            switch (resolution)
            {
                case ImageResolution.Resolution640x480:
                    width = 640;
                    height = 480;
                    break;
                case ImageResolution.Resolution480x640:
                    width = 480;
                    height = 640;
                    break;

                case ImageResolution.Resolution1920x1080:
                    width = 1920;
                    height = 1080;
                    break;
                // Any preset not listed throws InvalidOperationException, which also aborts the
                // constructor.
                default:
                    throw new System.InvalidOperationException();
            }
        }
    }
}
