/*
 * Adds image dimensions and warnings to a pooled frame. Width and Height are copied from the
 * ImageInfo at construction, so later changes to the stream's info do not alter an existing frame.
 */
using System;
using DalteTor.Net.Patterns;


namespace DalteTor.Net.BaseTypes
{
    public abstract class ImageFrameBase<K,V> : FrameBase<K,V> , IImageFrame
    {
        public int Width { get; private set; }
        public int Height{ get; private set; }
        public ImageWarnings Warnings { get; protected set; }

        public abstract Int32 BitsPerPixel { get; }
        public abstract Int32 PixelDataLength { get; }

        public ImageFrameBase(ImageInfo imageInfo, StreamBase<K, V> stream, K frameKey, long timestamp, DataPool<K, V>.Entry data, ImageWarnings warnings)
            : base(stream, frameKey, timestamp, data)
        {
            Height = imageInfo.Height;
            Width = imageInfo.Width;
            Warnings = warnings;
        }
    }
}
