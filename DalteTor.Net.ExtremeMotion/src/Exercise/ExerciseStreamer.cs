/*
 * Pulls exercise frames from the native client into an ExerciseStream. FetchFrame calls
 * TryGetNextFrameInternalNoThrow, which fills the reused _frame through GetExerciseFrame, reads
 * timestamp, remaining count and frame id, and turns the latest warnings into ExerciseWarnings
 * flags. It then copies the exercise fields into the stream's pool under that key. Only then does
 * FetchFrame publish ready-event args. The native frame, its marshaled size and the warning buffer
 * are fields reused across calls.
 */
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Patterns;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Interop;
using DalteTor.Net.Exceptions;
using DalteTor.Net.ExtremeMotion.Exercise;
using DalteTor.Net.ExtremeMotion.Data;
using System.Runtime.InteropServices;

namespace DalteTor.Net.ExtremeMotion.Exercise
{
    internal class ExerciseStreamer : StreamerBase<ExerciseStream, ExerciseData, ExerciseFrameReadyEventArgs>
    {
        #region Fields

        private readonly ExerciseStream _stream;
        private readonly GeneratorBase _generator;
        /// <summary>
        /// Native exercise frame passed by ref to GetExerciseFrame and read after each successful
        /// call.
        /// </summary>
        private NativeExerciseFrame _frame;    
        /// <summary>
        /// Unmanaged byte size of _frame from Marshal.SizeOf, computed once and sent with every
        /// GetExerciseFrame call.
        /// </summary>
        private uint _frameSize;
        private readonly long[] _clientWarnings = new long[Constants.WARNINGS_MAX_COUNT];
        private FrameStateHelper<ExerciseStream, ExerciseData, ExerciseFrameReadyEventArgs> _helper;

        #endregion

        #region C'tor

        public ExerciseStreamer(GeneratorBase generator)
            : base(new ExerciseStream(generator), new ContextEventHandler<ExerciseFrameReadyEventArgs>())
        {
            _generator = generator;

            _stream = Stream as ExerciseStream;
            // The as cast yields null if the base helper is of another type, and FetchFrame then
            // returns false.
            _helper = FrameHelper as FrameStateHelper<ExerciseStream, ExerciseData, ExerciseFrameReadyEventArgs>;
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
                _helper.SetArgs(ExerciseFrameReadyEventArgs.Create(_stream, key, frameTimstamp));
            }

            return res;
        }

        private bool TryGetNextFrameInternalNoThrow(out FrameKey key, out long timestamp)
        {
            key = FrameKey.Invalid;
            timestamp = 0;
            ExerciseWarnings exerciseWarnings;
            // Only UnexpectedValueException is handled; other exceptions reach FetchFrame's
            // caller. Warnings are fetched inside the try, so that exception from
            // GetLatestWarnings also ends the fetch with false.
            try
            {
                uint remainingFrames = 0;                

                // Retrieve FrameKey and exercise data from the client via the native plugin
                // FrameKey - is used to synchronize several streams to produce a single frames set
                //   with sensor like Kinect (can be left unused with standalone streams)

                // This calls may throw exceptions
                EngineErrorHandler.Handle(DalteTor.Net.Interop.Manager.Client.GetExerciseFrame(_generator.ClientID, ref _frame, _frameSize, ref remainingFrames), "Failed calling GetExerciseFrame");

                timestamp = _frame.header.timestamp;
                RemainingFrames = remainingFrames;
                key.FrameNumberKey = (int)_frame.header.frameId;

                exerciseWarnings = FetchExerciseWarnings();
            }
            catch (UnexpectedValueException ex)
            {
                // This exception is thrown with status of DALTETOR_WARNING_NO_DATA_AVAIALBLE from the native plugin
                // by GetExerciseFrame. If the frame is corrupt then reset the event and return false
                if (RuntimeProperties.StreamingPolicy == StreamingPolicy.POLL)
                {
                    // Under the POLL policy the next-frame event is also reset; IsSignaled is
                    // cleared in every policy, and the outs keep FrameKey.Invalid and 0.
                    _stream.NextFrameEvent.Reset();
                }

                _stream.IsSignaled = false;
                return false;
            }                       
            
            //Store the data into our local storage
            _stream.StoreExerciseData(key, timestamp, _frame.exerciseType, _frame.exerciseId, _frame.exerciseState, _frame.exerciseDetections,
                _frame.description, _frame.jsonParams, exerciseWarnings);                        

            // The pool entry is filled before true is returned, so the args FetchFrame creates
            // refer to stored data.
            return true;
        }

        private ExerciseWarnings FetchExerciseWarnings()
        {
            ExerciseWarnings exerciseWarnings = ExerciseWarnings.None;
            // count is passed in as the buffer capacity and returns as the number of warnings
            // actually written.
            int count = Constants.WARNINGS_MAX_COUNT;
            _clientWarnings.Initialize();
            EngineErrorHandler.Handle(DalteTor.Net.Interop.Manager.Client.GetLatestWarnings(_clientWarnings, ref count), "Failed calling GetLatestWarning");
            // Each recognized code ORs in one flag, and other codes are ignored. Example:
            // LEFT_SHRUG plus HEAD_TILT gives LeftShrug | HeadTilt.
            for (int k = 0; k < count; ++k)
            {
                var wrn = (DALTETOR_WARNING_e)_clientWarnings[k];
                switch (wrn)
                {
                    case DALTETOR_WARNING_e.LEFT_SHRUG:
                        exerciseWarnings |= ExerciseWarnings.LeftShrug;
                        break;
                    case DALTETOR_WARNING_e.RIGHT_SHRUG:
                        exerciseWarnings |= ExerciseWarnings.RightShrug;
                        break;
                    case DALTETOR_WARNING_e.HEAD_TILT:
                        exerciseWarnings |= ExerciseWarnings.HeadTilt;
                        break;
                    default:
                        break;
                }
            }
            return exerciseWarnings;
        }

        #endregion

    }

}
