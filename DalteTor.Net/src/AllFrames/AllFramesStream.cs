/*
 * Pool-backed stream that holds the combined per-frame sets of event args; Enable and Disable do
 * nothing here. StoreAllFramesData is the write path, filling a free pool entry with a copy of the
 * caller's set.
 */
using System;
using System.Collections.Generic;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Interop;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Patterns;

namespace DalteTor.Net.AllFrames
{
    public class AllFramesStream : StreamBase<FrameKey, HashSet<EventArgs>>
    {
        private const int ALL_FRAME_POOL_DEPTH = 2; //One is the usable frame, the other is the next, which is always pre-queued.

        internal AllFramesStream(IGenerator generator)
            : base(generator, ALL_FRAME_POOL_DEPTH)
        {
        }

        #region IStreamMethods

        public override void Enable()
        {
            // Not implemented
        }

        public override void Disable()
        {
            // Not implemented
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// A null set is ignored. The entry's existing HashSet is cleared and refilled rather than
        /// replaced, and UnionWith copies the items, so the caller may clear its own set
        /// afterwards.
        /// </summary>
        internal void StoreAllFramesData(FrameKey frameKey, long timeStamp, HashSet<EventArgs> data)
        {
            if (data == null) { return; }

            var entry = DataPool.CheckOutFreeEntryForUpdate();

            entry.Key = frameKey;

            if (entry.Value == null)
            {
                entry.Value = new HashSet<EventArgs>();
            }
            else
            {
                entry.Value.Clear();
            }

            entry.Value.UnionWith(data);

            DataPool.CheckInEntryForUpdate(entry);
        }

        #endregion

    }
}
