using DalteTor.Net.BaseTypes;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Patterns;
using DalteTor.Net.Exceptions;
using DalteTor.Net.Interop;

namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary>
    /// A skeleton stream, which would hold skeleton frames.
    /// </summary>
    public sealed class DataStream : StreamBase<FrameKey, Skeleton[]>
    {
        #region Private members(s)
        /// <summary>
        /// Depth of the pool used to handle multiple frames and 'borrowing'.
        /// This is the max number of frames from a single stream that can be processed
        /// simultanously.
        /// </summary>
        private const int SKELETON_POOL_DEPTH = 3;
        #endregion Private members(s)

        #region Constructor

        /// <summary>
        /// Constructor. Should only be used by a <see cref="DataStreamer"/>
        /// </summary> 
        internal DataStream(IGenerator generator)
            : base(generator, SKELETON_POOL_DEPTH)
        {
        }

        #endregion Constructor

        #region Override members(s)

        /// <summary>
        /// Enable the stream.
        /// </summary>
        public override void Enable()
        {
            // avoid duplications.
            if (IsEnabled)
                return;

            using (AutoLock autoLock = EnterWriteLock())
            {
                IsEnabled = true;
                
            }
        }

        public override void Disable()
        {
            IsEnabled = false;            
        }
        #endregion Override members(s)

        #region Internal methods

        /// <summary>
        /// Update the frame pool with new data.
        /// </summary>
        /// <param name="frameKey">FrameKey of the frames to attach to the entry</param>
        /// <param name="timestamp">A timestamp in units of milliseconds, Captured
        /// according to a clock that is compatible with the system clock.</param>
        /// <param name="skeletonsData">The skeleton data array to store</param>
        /// <param name="edges">The edges data to store</param>
        internal void StoreSkeletonData(FrameKey frameKey, long timestamp, NativeSkeleton[] skeletonsData, FrameEdges edges)
        {
            DataPool<FrameKey, Skeleton[]>.Entry e = DataPool.CheckOutFreeEntryForUpdate();
            if (e.Value == null)
            {
                e.Value = new Skeleton[skeletonsData.Length];
            }

            // Initiate a Skeleton array from a NativeSkeleton array
            int i = 0;
            
            do
            {
                NativeSkeleton s = skeletonsData[i];
                e.Value[i] = new Skeleton(s.joints, new HeadAngle(s.headAngle),
                    s.skeletonId, s.state, edges, new Proximity(s.skeletonProximity));
            } while (++i < skeletonsData.Length);

            e.Key = frameKey;
            DataPool.CheckInEntryForUpdate(e);
        }
        #endregion Internal methods
    }
}
