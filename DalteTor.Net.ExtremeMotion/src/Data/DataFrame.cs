using DalteTor.Net.Patterns;
using System;
using DalteTor.Net.BaseTypes;

namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary>
    /// Frame class that contains array of <see cref="Skeleton"/> objects.
    /// </summary>
    public sealed class DataFrame : FrameBase<FrameKey, Skeleton[]>, IDisposable
    {
        /// <summary>
        /// Constructor must be used.
        /// </summary>
        /// <param name="stream">The stream the generated the frame.</param>
        /// <param name="frameKey">The frame number.</param>
        /// <param name="timestamp">Timestamp of the frame creation in milliseconds</param>
        /// <param name="data">Pool entry</param>
        private DataFrame(DataStream stream, FrameKey frameKey, long timestamp, DataPool<FrameKey, Skeleton[]>.Entry data)
            : base(stream, frameKey, timestamp, data)
        {
        }

        /// <summary>
        /// Used internally by <see cref="DataStream"/> as a second stage of the public
        /// constructor. Handles locking of the pooled objects.
        /// </summary>
        /// <param name="stream">The stream the generated the frame.</param>
        /// <param name="frameKey">The frame number.</param>
        /// <param name="timestamp">Timestamp of the frame creation in milliseconds</param>
        internal static DataFrame Create(DataStream skeletonStream, FrameKey frameKey, long timestamp)
        {
            DataFrame frame = null;
            DataPool<FrameKey, Skeleton[]>.Entry skeletonData = skeletonStream.LockEntry(frameKey);
            if (skeletonData != null)
            {
                frame = new DataFrame(skeletonStream, frameKey, timestamp, skeletonData);
            }

            return frame;
        }

        /// <summary>
        /// The array of skeletons.
        /// </summary>
        public Skeleton[] Skeletons
        {
            get { return DataEntry.Value; }
        }
    }
}
