/*
 * Keeps recognized gestures per skeleton id in a data pool of depth two inherited from StreamBase.
 * StoreRecognitionData checks out a free pool entry, sets its key to the frame key and its value
 * to the given gestures, then checks it back in. Enable and Disable only toggle the enabled flag.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
{
    using DalteTor.Net.BaseTypes;
    using DalteTor.Net.ExtremeMotion.Data;
    using System.Collections.Generic;
    using DalteTor.Net.Exceptions;
    using DalteTor.Net.Interop.Types;
    using DalteTor.Net.Patterns;

    /// <summary>
    /// A stream holding a buffer of recognition data bytes for all the tracked skeletons
    /// </summary>
    public sealed class GesturesStream : StreamBase<FrameKey, Dictionary<int, BaseGesture[]>>
    {
        ////////////////////////////////////////////////////////////////////////////
        //////////////////////// Constants /////////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        private const int ID_TO_POSE_FITNESS_POOL_DEPTH = 2;


        ////////////////////////////////////////////////////////////////////////////
        //////////////////////// Constructor ///////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        internal GesturesStream(IGenerator generator): base(generator, ID_TO_POSE_FITNESS_POOL_DEPTH) {}


        /// <summary>
        /// Once you have opened a stream you need to Enable it
        /// </summary>
        public override void Enable()
        {
            // Returning early when the stream is already enabled means the write lock is taken
            // only when the flag may change.
            if (IsEnabled)
            {
                return;
            }

            // The flag is set while the lock returned by EnterWriteLock is held, and the lock is
            // released when the using block disposes it.
            using (var autoLock = EnterWriteLock())
            {
                IsEnabled = true;
            }
        }


        /// <summary>
        /// Close an already-enabled stream
        /// </summary>
        public override void Disable()
        {
            IsEnabled = false;
        }


        internal void StoreRecognitionData(FrameKey frameKey, Dictionary<int, BaseGesture[]> gestures)
        {
            // Each check-out is paired with the check-in at the end of this method.
            var entry = DataPool.CheckOutFreeEntryForUpdate();
            if (entry.Value == null)
            {
                entry.Value = new Dictionary<int, ExtremeMotion.Gesture.BaseGesture[]>();
            }
            else
            {
                entry.Value.Clear();
            }
            entry.Key = frameKey;
            // The entry ends up holding the caller's dictionary itself as its value, under the
            // given key.
            entry.Value = gestures;

            DataPool.CheckInEntryForUpdate(entry);
        }
    }
}
