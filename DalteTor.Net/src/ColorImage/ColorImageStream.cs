/*
 * Pool-backed color stream of depth 17 whose Enable and Disable only toggle IsEnabled.
 * StoreColorImageData writes captured pixels and warnings into a free pool entry under the frame
 * key.
 */
using System;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Interop;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Patterns;

namespace DalteTor.Net.ColorImage
{
    public class ColorImageStream : ImageStreamBase<FrameKey, ColorImage>
    {
        internal const int COLOR_POOL_DEPTH = 17;

        internal ColorImageStream(IGenerator generator)
            : base(generator, COLOR_POOL_DEPTH)
        {
        }

        #region IStreamMethods

        public override void Enable()
        {
            if (IsEnabled) { return; }

            IsEnabled = true;
        }

        public override void Disable()
        {
            if (!IsEnabled) { return; }

            IsEnabled = false;
        }

        #endregion

        internal void StoreColorImageData(
            FrameKey frameKey,
            long timeStamp,
            Patterns.Tuple<Byte[], ImageWarnings> colorImageData)
        {
            if (colorImageData == null) { return; }

            var entry = DataPool.CheckOutFreeEntryForUpdate();

            entry.Key = frameKey;

            // The pooled buffer is reused when its size matches and reallocated otherwise, for
            // example after a resolution change. The bytes are copied, so the next capture can
            // overwrite the caller's buffer.
            if (entry.Value == null || entry.Value.Image.Length != colorImageData.Item1.Length)
            {
                entry.Value = new ColorImage(colorImageData.Item1.Length);
            }

            colorImageData.Item1.CopyTo(entry.Value.Image, 0);
            entry.Value.Warnings = colorImageData.Item2;
            DataPool.CheckInEntryForUpdate(entry);
        }

    }
}
