using DalteTor.Net.BaseTypes;

namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary>
    /// Used in 'Pull' streaming scenario to specify the data of the new frame.
    /// </summary> 
    public sealed class DataFrameReadyEventArgs : FrameReadyEventArgsBase<DataStream, FrameKey, Skeleton[]>
    {
        /// <summary>
        /// Create an args object.
        /// </summary>
        internal static DataFrameReadyEventArgs Create(DataStream stream, FrameKey frameKey, long timestamp)
        {
            return new DataFrameReadyEventArgs(stream, frameKey, timestamp, true);
        }
        
        /// <summary>
        /// Constructor must be used.
        /// </summary>
        /// <param name="stream">The stream the generated the frame.</param>
        /// <param name="frameKey">The frame number.</param>
        /// <param name="timestamp">Timestamp of the frame creation in milliseconds</param>
        internal DataFrameReadyEventArgs(DataStream stream, FrameKey frameKey, long timestamp, bool isValid)
            : base(stream, frameKey, timestamp, isValid)
        {
        }

        /// <summary>
        /// Returns the frame associated with the event raised (if the frame is valid).
        /// </summary>
        /// <returns>An instance of an <see cref="DataFrame"/>,
        /// or null if the associated frame is no longer available.</returns>
        public override IFrame<FrameKey, Skeleton[]> OpenFrame()
        {
            DataFrame frame = null;
            if (!IsValid)
                return frame;
            frame = DataFrame.Create(Stream, FrameKey, Timestamp);
            if (frame == null)
                IsValid = false;
            return frame;
        }
    }
}
