/*
 * Wraps one pooled entry that holds the set of per-stream frame-ready args gathered for a single
 * frame key. Create locks the stream's pool entry for that key and returns null when no entry can
 * be locked; the base class unlocks it on dispose.
 */
using System;
using System.Collections.Generic;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Patterns;

namespace DalteTor.Net.AllFrames
{
    public class AllFramesFrame : FrameBase<FrameKey, HashSet<EventArgs>>
    {
        private AllFramesFrame(AllFramesStream stream, FrameKey key, long timestamp, DataPool<FrameKey, HashSet<EventArgs>>.Entry data)
            : base(stream, key, timestamp, data)
        {

        }

        internal static AllFramesFrame Create(AllFramesStream stream, FrameKey key, long timestamp)
        {
            AllFramesFrame frame = null;
            var dataEntry = stream.LockEntry(key);

            if (dataEntry != null)
            {
                frame = new AllFramesFrame(stream, key, timestamp, dataEntry);
            }

            return frame;
        }

        public HashSet<EventArgs> FramesReadyEventArgs
        {
            get { return DataEntry.Value; }
            internal set { DataEntry.Value = value; }
        }
    }
}
