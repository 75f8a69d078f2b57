namespace DalteTor.Net.ExtremeMotion.Gesture
{
    using System;
    using System.Collections.Generic;

    using DalteTor.Net.BaseTypes;
    using DalteTor.Net.ExtremeMotion.Data;
    using DalteTor.Net.Interop.Types;
    using DalteTor.Net.Patterns;

    /// <summary>
    /// Represents a single frame holding head_position information of all the current tracked skeletons.
    /// Instances of this class are created by the RecognitionEngine, in response to the RecognitionStreamFrameReady event.
    /// Remember to call Dispose() after you're finished using an instance of this class to give other consumers of the RecognitionStream a chance to use the frame, and to avoid memory leaks
    /// </summary>
    public class GesturesFrame : FrameBase<FrameKey, Dictionary<int, BaseGesture[]>>, IDisposable
    {
        // The number of the skeleton that is reserved for the tracked player in XtremeMotion NUI
        public static readonly int FIRST_SKELETON_ID = 0;
        ////////////////////////////////////////////////////////////////////////////
        //////////////////////// Constructor ///////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        private GesturesFrame(GesturesStream stream, FrameKey frameKey, long timestamp, DataPool<FrameKey, Dictionary<int, BaseGesture[]>>.Entry data)
            : base(stream, frameKey, timestamp, data) { }


        internal static GesturesFrame Create(GesturesStream recognitionStream, FrameKey frameKey, long timestamp)
        {
            GesturesFrame gesturesFrame = null;
            var dataEntry = recognitionStream.LockEntry(frameKey);

            if (dataEntry != null)
            {
                gesturesFrame = new GesturesFrame(recognitionStream, frameKey, timestamp, dataEntry);
            }

            return gesturesFrame;
        }


        ////////////////////////////////////////////////////////////////////////////
        ////////////////////////          Members         //////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// A mapping from the skeleton id to its associated gestures.
        /// 
        /// NOTE: The tracked player will be mapped to id 0
        /// </summary>
        public Dictionary<int, BaseGesture[]> SkeletonIDToGestureMap { get { return this.DataEntry.Value; } }

        
        /// <summary>
        /// A shortcut way to retrieve the gestures of the tracked player skeleton
        /// </summary>
        /// <returns></returns>
        public BaseGesture[] FirstSkeletonGestures()
        {
            return this.DataEntry.Value[FIRST_SKELETON_ID];
        }
    }
}
