/*
 * Pulls skeleton frames from the native client into a DataStream. FetchFrame drives each step:
 * TryGetNextFrameInternalNoThrow fills the reused _frame struct through GetSkeletonFrame, reads
 * its timestamp, remaining count and frame id, derives edge flags from the client's latest
 * warnings, and stores the skeletons in the stream's pool under that key. Only after the data is
 * stored does FetchFrame publish ready-event args naming the key. The native frame buffer, its
 * marshaled size and the warning buffer are fields reused by every call rather than allocated per
 * frame.
 */
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Interop;
using DalteTor.Net.Exceptions;
using DalteTor.Net.Patterns;
using System.Runtime.InteropServices;

namespace DalteTor.Net.ExtremeMotion.Data
{
    internal class DataStreamer : StreamerBase<DataStream, Skeleton[], DataFrameReadyEventArgs>
    {
        #region Fields

        private readonly GeneratorBase _generator;
        private readonly FrameStateHelper<DataStream, Skeleton[], DataFrameReadyEventArgs> _helper;
        private readonly DataStream _stream;
        private FrameEdges _edges;
        /// <summary>
        /// Native frame buffer passed by ref to GetSkeletonFrame; its contents remain from the last
        /// call that filled it.
        /// </summary>
        private NativeSkeletonFrame _frame;
        /// <summary>
        /// Unmanaged byte size of _frame, computed once with Marshal.SizeOf and sent with every
        /// GetSkeletonFrame call.
        /// </summary>
        private uint _frameSize;
        /// <summary>
        /// Receives warning codes from GetLatestWarnings; its length is the capacity passed in as
        /// the initial count.
        /// </summary>
        private readonly long[] _clientWarnings = new long[Constants.WARNINGS_MAX_COUNT];

        #endregion

        #region C'tor

        public DataStreamer(GeneratorBase generator)
            : base(new DataStream(generator), new ContextEventHandler<DataFrameReadyEventArgs>())
        {
            _generator = generator;
            // The as cast yields null if the base helper is of another type; FetchFrame then
            // returns false without fetching anything.
            _helper = FrameHelper as FrameStateHelper<DataStream, Skeleton[], DataFrameReadyEventArgs>;
            _stream = Stream as DataStream;
            _frameSize = (uint)Marshal.SizeOf(_frame);
        }

        #endregion

        #region StreamerBase Overrides

        public override bool FetchFrame()
        {
            if (_stream == null || _helper == null)
            {
                return false;
            }

            FrameKey key;
            long frameTimstamp;
            bool res = TryGetNextFrameInternalNoThrow(out key, out frameTimstamp);
            if (res)
            {
                // Args are created only after the skeletons are in the pool, so OpenFrame on them
                // can lock the entry stored under key.
                _helper.SetArgs(DataFrameReadyEventArgs.Create(_stream, key, frameTimstamp));
            }

            return res;
        }

        private bool TryGetNextFrameInternalNoThrow(out FrameKey key, out long timestamp)
        {
            key = FrameKey.Invalid;
            timestamp = 0;
            // Cleared first so a failed fetch leaves no edge flags from an earlier frame.
            _edges = FrameEdges.None;
            // Only UnexpectedValueException is handled below; any other exception from the native
            // calls or the error handler reaches the caller of FetchFrame.
            try
            {
                uint remainingFrames = 0; 

                // Retrieve FrameKey and Skeleton data from the client via the native plugin
                // FrameKey - is used to synchronize several streams to produce a single frames set
                //   with sensor like Kinect (can be left unused with standalone streams)

                // This calls may throw exceptions
                EngineErrorHandler.Handle(DalteTor.Net.Interop.Manager.Client.GetSkeletonFrame(_generator.ClientID, ref _frame, _frameSize, ref remainingFrames), "Failed calling GetSkeletonFrame");

                timestamp = _frame.header.timestamp;
                RemainingFrames = remainingFrames;
                // Edges come from warnings queried right after the frame and are copied into every
                // Skeleton built for this frame.
                _edges = FetchFrameEdges();
                key.FrameNumberKey = (int)_frame.header.frameId;
            }
            catch (UnexpectedValueException ex)
            {
                // This exception is thrown with status of DALTETOR_WARNING_NO_DATA_AVAIALBLE from the native plugin
                // by GetSkeletonFrame. If the frame is corrupt then reset the event and return false
                if (RuntimeProperties.StreamingPolicy == StreamingPolicy.POLL)
                {
                    // Under the POLL policy the next-frame event is also reset; IsSignaled is
                    // cleared in every policy, and the outs keep FrameKey.Invalid and 0.
                    _stream.NextFrameEvent.Reset();
                }

                _stream.IsSignaled = false;
                return false;
            }

            // While IgnoreTrackedFrames is set, frames are dropped until one whose first skeleton
            // is Calibrating; that frame clears the flag and is stored. A dropped frame returns
            // false with nothing stored and IsSignaled untouched.
            if (_generator.IgnoreTrackedFrames)
            {
                if (_frame.skeletonData[0].state == TrackingState.Calibrating)
                    _generator.IgnoreTrackedFrames = false;
                else
                    return false;
            }

            //Store the data into our local storage
            _stream.StoreSkeletonData(key, timestamp, _frame.skeletonData, _edges);

            return true;
        }

        private FrameEdges FetchFrameEdges()
        {
            // count goes in as the buffer capacity and comes back as the number of warnings
            // written, so only that many entries are read.
            int count = Constants.WARNINGS_MAX_COUNT;
            _clientWarnings.Initialize();
            EngineErrorHandler.Handle(DalteTor.Net.Interop.Manager.Client.GetLatestWarnings(_clientWarnings, ref count), "Failed calling GetLatestWarning");
            FrameEdges edges = FrameEdges.None;
            // Each recognized warning ORs in one flag; unknown codes are ignored and repeats are
            // harmless. Example: TOO_FAR_FROM_CAMERA plus CLOSE_TO_EDGE_LEFT gives Far | Left.
            for (int k = 0; k < count; ++k)
            {
                var wrn = (DALTETOR_WARNING_e)_clientWarnings[k];
                switch (wrn)
                {
                    case DALTETOR_WARNING_e.TOO_FAR_FROM_CAMERA:
                        edges |= FrameEdges.Far;
                        break;
                    case DALTETOR_WARNING_e.TOO_CLOSE_TO_CAMERA:
                        edges |= FrameEdges.Near;
                        break;
                    case DALTETOR_WARNING_e.CLOSE_TO_EDGE_LEFT:
                        edges |= FrameEdges.Left;
                        break;
                    case DALTETOR_WARNING_e.CLOSE_TO_EDGE_RIGHT:
                        edges |= FrameEdges.Right;
                        break;
                    default:
                        break;
                }
            }
            return edges;
        }

        #endregion
    }

}
