using DalteTor.Net.BaseTypes;
using DalteTor.Net.ExtremeMotion.Exercise;
using DalteTor.Net.ExtremeMotion.Data;

namespace DalteTor.Net.ExtremeMotion.Exercise
{
    /// <summary>
    /// Used in 'Pull' streaming scenario to specify the data of the new frame.
    /// </summary> 
    public sealed class ExerciseFrameReadyEventArgs : FrameReadyEventArgsBase<ExerciseStream, FrameKey, ExerciseData>
    {
        /// <summary>
        /// Create an args object.
        /// </summary>
        internal static ExerciseFrameReadyEventArgs Create(ExerciseStream stream, FrameKey frameKey, long timestamp)
        {
            return new ExerciseFrameReadyEventArgs(stream, frameKey, timestamp, true);
        }

        /// <summary>
        /// Constructor must be used.
        /// </summary>
        /// <param name="stream">The stream the generated the frame.</param>
        /// <param name="frameKey">The frame number.</param>
        /// <param name="timestamp">Timestamp of the frame creation in milliseconds</param>
        internal ExerciseFrameReadyEventArgs(ExerciseStream stream, FrameKey frameKey, long timestamp, bool isValid)
            : base(stream, frameKey, timestamp, isValid)
        {            
        }

        /// <summary>
        /// Returns the frame associated with the event raised (if the frame is valid).
        /// </summary>
        /// <returns>An instance of an <see cref="ExerciseFrame"/>,
        /// or null if the associated frame is no longer available.</returns>
        public override IFrame<FrameKey, ExerciseData> OpenFrame()
        {
            ExerciseFrame eFrame = null;
            if (!IsValid)
                return eFrame;
            eFrame = ExerciseFrame.Create(Stream, FrameKey, Timestamp);
            if (eFrame == null)
                IsValid = false;
            return eFrame;
        }
    }
}
