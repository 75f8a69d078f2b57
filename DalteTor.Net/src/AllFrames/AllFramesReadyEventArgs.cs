/*
 * Event args announcing a combined frame, carrying the stream, key and timestamp needed to open it
 * later. OpenFrame returns null for invalid args. If the pool entry for the key can no longer be
 * locked, it also marks the args invalid, so later OpenFrame calls return null without looking
 * again.
 */
using System;
using System.Collections.Generic;
using DalteTor.Net.BaseTypes;

namespace DalteTor.Net.AllFrames
{
    public sealed class AllFramesReadyEventArgs : FrameReadyEventArgsBase<AllFramesStream, FrameKey, HashSet<EventArgs>>
    {
        internal AllFramesReadyEventArgs(AllFramesStream stream, FrameKey frameKey, long timestamp, bool isValid)
            : base(stream, frameKey, timestamp, isValid)
        {

        }

        internal static AllFramesReadyEventArgs CreateInvalid()
        {
            return new AllFramesReadyEventArgs(null, FrameKey.Invalid, 0L, false);
        }

        internal static AllFramesReadyEventArgs Create(AllFramesStream stream, FrameKey frameKey, long timestamp)
        {
            return new AllFramesReadyEventArgs(stream, frameKey, timestamp, true);
        }

        public override IFrame<FrameKey, HashSet<EventArgs>> OpenFrame()
        {
            if (!IsValid) { return null; }

            var frame = AllFramesFrame.Create(Stream, FrameKey, Timestamp);

            if (frame == null)
            {
                IsValid = false;
            }

            return frame;
        }
    }
}
