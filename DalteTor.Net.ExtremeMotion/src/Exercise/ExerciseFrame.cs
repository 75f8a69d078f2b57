using DalteTor.Net.Patterns;
using DalteTor.Net.BaseTypes;
using System;

namespace DalteTor.Net.ExtremeMotion.Exercise
{
    /// <summary>
    /// Frame class that contains <see cref="ExerciseData"/> object.
    /// </summary>
    public class ExerciseFrame : FrameBase<FrameKey, ExerciseData>, IDisposable
    {
        /// <summary>
        /// Constructor must be used.
        /// </summary>
        /// <param name="stream">The stream the generated the frame.</param>
        /// <param name="frameKey">The frame number.</param>
        /// <param name="timestamp">Timestamp of the frame creation in milliseconds</param>
        /// <param name="data"></param>
        private ExerciseFrame(ExerciseStream stream, FrameKey frameKey, long timestamp, DataPool<FrameKey,ExerciseData>.Entry data)
            : base(stream, frameKey, timestamp, data)
        { }

        /// <summary>
        /// Used internally by <see cref="ExerciseStream"/> as a second stage of the public
        /// constructor. Handles locking of the pooled objects.
        /// </summary>
        /// <param name="stream">The stream the generated the frame.</param>
        /// <param name="frameKey">The frame number.</param>
        /// <param name="timestamp">Timestamp of the frame creation in milliseconds</param>
        internal static ExerciseFrame Create(ExerciseStream exerciseStream, FrameKey frameKey, long timestamp)
        {
            ExerciseFrame frame = null;
            DataPool<FrameKey, ExerciseData>.Entry eData = exerciseStream.LockEntry(frameKey);
            if(eData != null)
                frame = new ExerciseFrame(exerciseStream, frameKey, timestamp, eData);               
            return frame;
        }

        /// <summary>
        /// The data associated with the current frame.
        /// </summary>
        public ExerciseData ExerciseData
        {
            get { return DataEntry.Value; }
        }
    }
}
