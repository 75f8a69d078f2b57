/*
 * The generator callers create: the colour stream of GeneratorBase plus the skeleton, gesture and
 * exercise streams, added in the order GeneratorBase reads them (indices 1, 2 and 3).
 */
using System;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.ColorImage;
using DalteTor.Net.ExtremeMotion.Data;
using DalteTor.Net.ExtremeMotion.Exercise;
using DalteTor.Net.ExtremeMotion.Gesture;
using DalteTor.Net.Interop.Manager;
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.ExtremeMotion
{
    /// <summary>
    /// Each stream property below casts its streamer's Stream to the concrete stream type; the
    /// casts hold because every streamer is created in this constructor with this generator as its
    /// owner.
    /// </summary>
    public class Generator : GeneratorBase
    {
        private readonly DataStreamer _dataStreamer;
        private readonly GesturesStreamer _gesturesStreamer;
        private readonly ExerciseStreamer _exerciseStreamer;

        public Generator()
        {
            _dataStreamer = new DataStreamer(this);
            _gesturesStreamer = new GesturesStreamer(this);
            _exerciseStreamer = new ExerciseStreamer(this);
            // The order of these three Add calls fixes which streamer sits at each later position
            // in Streamers, so inserting or reordering them shifts what GeneratorBase finds at
            // each index.
            Streamers.Add(_dataStreamer);
            Streamers.Add(_gesturesStreamer);
            Streamers.Add(_exerciseStreamer);
        }

        public ColorImageStream ColorImageStream { get { return (ColorImageStream)ColorImageStreamer.Stream; } }
        public DataStream DataStream { get { return (DataStream)_dataStreamer.Stream; } }
        public GesturesStream GesturesStream { get { return (GesturesStream)_gesturesStreamer.Stream; } }
        public ExerciseStream ExerciseStream { get { return (ExerciseStream)_exerciseStreamer.Stream; } }

        /// <summary>
        /// Each accessor passes the handler to the streamer's own handler list and then recomputes
        /// the internal-invocation flags, so the flags always follow the subscriptions as they
        /// stand after the change.
        /// </summary>
        public event EventHandler<DataFrameReadyEventArgs> DataFrameReady
        {
            add
            {
                _dataStreamer.Handler.AddHandler(value);
                UpdateStreamerInternalInvocations();
            }
            remove
            {
                _dataStreamer.Handler.RemoveHandler(value);
                UpdateStreamerInternalInvocations();
            }
        }

        public event EventHandler<GesturesFrameReadyEventArgs> GesturesFrameReady
        {
            add
            {
                _gesturesStreamer.Handler.AddHandler(value);
                UpdateStreamerInternalInvocations();
            }
            remove
            {
                _gesturesStreamer.Handler.RemoveHandler(value);
                UpdateStreamerInternalInvocations();
            }
        }

        public event EventHandler<ExerciseFrameReadyEventArgs> ExerciseFrameReady
        {
            add
            {
                _exerciseStreamer.Handler.AddHandler(value);
                UpdateStreamerInternalInvocations();
            }
            remove
            {
                _exerciseStreamer.Handler.RemoveHandler(value);
                UpdateStreamerInternalInvocations();
            }
        }

        /// <summary>
        /// While AllFramesReady has handlers, every stream's frames are consumed by it even when
        /// nobody listens to that stream directly.
        /// </summary>
        protected override void UpdateStreamerInternalInvocations()
        {
            // Only whether AllFramesReady has handlers decides the flag; the per-stream handlers
            // play no part, so with one AllFramesReady handler and no DataFrameReady handler every
            // streamer still gets true.
            bool allFramesListened = _allFramesStreamer.Handler.HasHandlers;
            foreach (IStreamer<FrameKey> streamer in Streamers)
            {
                // All streamers receive the same value, including the colour streamer added by the
                // base class.
                streamer.HasInternalInvocations = allFramesListened;
            }
        }

        public void SetGestureRecognitionFile(string filePath)
        {
            // The service's result and the message go to RecognitionErrorHandler, which decides
            // what counts as a failure and how it is reported.
            RecognitionErrorHandler.Handle(Service.SetGestureRecognitionFile(filePath), "Setting the gesture recognition file failed.");
        }

        public void SetExercise(ExerciseType exerciseType)
        {
            // The exercise is passed as the enum's uint value, so ExerciseType's numbers must be
            // the ones the service understands.
            ExerciseErrorHandler.Handle(Service.SetExercise((uint)exerciseType), "Setting the exercise failed.");
        }
    }
}
