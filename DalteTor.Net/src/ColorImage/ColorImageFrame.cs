/*
 * A color frame backed by a locked color-image pool entry. Create returns null when the entry for
 * the key cannot be locked. The constructor takes its warnings from the pooled image, or None when
 * the entry has no image yet.
 */
using System;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Patterns;

namespace DalteTor.Net.ColorImage
{
    /// <summary>Represents a single frame of color image data. </summary>
    public class ColorImageFrame : ImageFrameBase<FrameKey, DalteTor.Net.ColorImage.ColorImage>
    {
        private ColorImageFrame(ColorImageStream colorImageStream, FrameKey frameKey, long timestamp, DataPool<FrameKey, DalteTor.Net.ColorImage.ColorImage>.Entry videoData)
            : base(colorImageStream.StreamImageInfo, colorImageStream, frameKey, timestamp, videoData, videoData.Value == null ? ImageWarnings.None : videoData.Value.Warnings) { }

        internal static ColorImageFrame Create(ColorImageStream colorStream, FrameKey frameKey, long timestamp)
        {
            ColorImageFrame frame = null;
            var dataEntry = colorStream.LockEntry(frameKey);

            if (dataEntry != null)
            {
                frame = new ColorImageFrame(colorStream, frameKey, timestamp, dataEntry);
            }

            return frame;
        }

        public override Int32 BitsPerPixel
        {
            get { return this.Stream.StreamImageInfo.BitsPerPixel; }
        }

        /// <summary>
        /// Computed as Height * Width * BitsPerPixel / 8 in int arithmetic; for example, 640 x 480
        /// at 24 bits gives 921600 bytes. BitsPerPixel is read from the stream's current info, not
        /// captured with the frame.
        /// </summary>
        public override Int32 PixelDataLength
        {
            get { return this.Height * this.Width * BitsPerPixel / 8; }
        }

        public ColorImage ColorImage
        {
            get { return DataEntry.Value; }
        }

        public ImageStreamBase<FrameKey, ColorImage> Stream
        {
            get { return _stream as ImageStreamBase<FrameKey, ColorImage>; }
        }
    }
}
