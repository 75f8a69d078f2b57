/*
 * Event args for a captured color frame. Create marks them valid, and CreateInvalid builds an
 * empty, invalid instance. OpenFrame returns null when the args are invalid; when the pool no
 * longer holds a lockable entry for the key, it also sets IsValid to false so later calls skip the
 * lookup.
 */
using System;
using DalteTor.Net.BaseTypes;

namespace DalteTor.Net.ColorImage
{
    public sealed class ColorImageFrameReadyEventArgs : FrameReadyEventArgsBase<ColorImageStream, FrameKey, ColorImage>
    {
        internal ColorImageFrameReadyEventArgs(ColorImageStream stream, FrameKey frameKey, Int64 timestamp, bool isValid)
            : base(stream, frameKey, timestamp, isValid)
        {

        }

        internal static ColorImageFrameReadyEventArgs Create(ColorImageStream stream, FrameKey frameKey, long timestamp)
        {
            return new ColorImageFrameReadyEventArgs(stream, frameKey, timestamp, true);
        }

        internal static ColorImageFrameReadyEventArgs CreateInvalid()
        {
            return new ColorImageFrameReadyEventArgs(null, FrameKey.Invalid, 0L, false);
        }

        public override IFrame<FrameKey, ColorImage> OpenFrame()
        {
            if (!IsValid) { return null; }

            var frame = ColorImageFrame.Create(Stream, FrameKey, Timestamp);

            if (frame == null)
            {
                IsValid = false;
            }

            return frame;
        }
    }
}
