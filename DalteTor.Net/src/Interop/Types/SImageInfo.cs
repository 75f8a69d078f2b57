/*
 * Native-layout copy of ImageInfo that the engine's init call takes by ref; sequential layout
 * fixes the field order, so fields must not be reordered.
 */
using System.Runtime.InteropServices;

namespace DalteTor.Net.Interop.Types
{
    [StructLayout(LayoutKind.Sequential)]
    struct SImageInfo
    {
        public ushort width;		    // Width
        public ushort height;		    // Height
        public int stride;		    // Stride
        public ushort bitsPerPixel;	    // Bits per pixel
        public uint format;            // Image format
        public ushort rotationCode;     // Image rotation

        public SImageInfo(ImageInfo imageInfo)
        {
            // The ushort casts keep only the low 16 bits, so width, height, bits per pixel and
            // rotation code must stay below 65536.
            width = (ushort)imageInfo.Width;
            height = (ushort)imageInfo.Height;
            bitsPerPixel = (ushort)imageInfo.BitsPerPixel;
            format = imageInfo.FourCC;
            stride = imageInfo.Stride;
            rotationCode = (ushort) imageInfo.RotationCode;
        }
    }
}
