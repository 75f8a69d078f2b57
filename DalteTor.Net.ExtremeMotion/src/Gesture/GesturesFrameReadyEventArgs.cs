namespace DalteTor.Net.ExtremeMotion.Gesture
{
    using System.Collections.Generic;

    using DalteTor.Net.BaseTypes;
    using DalteTor.Net.ExtremeMotion.Data;
    using DalteTor.Net.Interop.Types;
    using DalteTor.Net.Patterns;

    
    /// <summary>
    /// Event arguments holding a single GesturesFrame instance. A new instance of this class is send after the GesturesStream's FrameReady event gets called
    /// 
    /// NOTE: Remember to call Dispose() to free the frame buffer that is consumed by the frame after you've finished using the event args for visualization/debugging purposes
    /// </summary>
    public sealed class GesturesFrameReadyEventArgs : FrameReadyEventArgsBase<GesturesStream, FrameKey, Dictionary<int, BaseGesture[]>>
    {
        internal static GesturesFrameReadyEventArgs Create(GesturesStream stream, FrameKey frameKey, long timestamp)
        {
            return new GesturesFrameReadyEventArgs(stream, frameKey, timestamp, true);
        }
        
        internal GesturesFrameReadyEventArgs(GesturesStream stream, FrameKey frameKey, long timestamp, bool isValid)
            : base(stream, frameKey, timestamp, isValid) { }


        /// <summary>
        /// Opens the associated GesturesFrame instance. 
        /// 
        /// If the GesturesFrame instance created successfully, Dispose() should be called to give other consumers the chance to use the frame, and to avoid memory leaks. 
        /// 
        /// NOTE: If the user doesn't dispose the frame, any following calls to the GesturesStream's FrameReady event will not fire.
        /// </summary>
        /// <returns>An instance of GesturesFrame class that contains the gestures buffer, or null if the operation failed</returns>
        public override IFrame<FrameKey, Dictionary<int, BaseGesture[]>> OpenFrame()
        {
            if (!this.IsValid) return null;

            var openedFrame = GesturesFrame.Create(this.Stream, this.FrameKey, this.Timestamp);
            if (openedFrame == null) this.IsValid = false;

            return openedFrame;
        }
    }
}
