using DalteTor.Net.BaseTypes;
using System;
using DalteTor.Net.Patterns;
using DalteTor.Net.ExtremeMotion.Data;
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.ExtremeMotion.Exercise
{
    public sealed class ExerciseStream : StreamBase<FrameKey, ExerciseData>
    {
        #region Private members(s)
        /// <summary>
        /// Depth of the pool used to handle multiple frames and 'borrowing'.
        /// This is the max number of frames from a single stream that can be processed
        /// simultanously.
        /// </summary>
        private const int EXERCISE_POOL_DEPTH = 2;

        #endregion Private members(s)

        #region Constructor

        /// <summary>
        /// Constructor. Should only be used by a <see cref="ExerciseStreamer"/>
        /// </summary> 
        internal ExerciseStream(IGenerator generator)
            : base(generator, EXERCISE_POOL_DEPTH)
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
            {
                return;
            }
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
        /// <param name="frameKey">FrameKey to attach to the entry</param>
        /// <param name="timestamp">A timestamp in units of milliseconds, Captured 
        /// according to a clock that is compatible with the system clock.</param>
        /// <param name="exerciseType">Type of the exercise</param>
        /// <param name="exerciseId">Exercise id</param>
        /// <param name="exerciseState">State of the current exercise</param>
        /// <param name="exerciseDetections">Number of exercise detections</param>
        /// <param name="description">Exercise description</param>
        /// <param name="exerciseWarnings">Warnings holding current state of the shoulders/head</param>
        internal void StoreExerciseData(FrameKey frameKey, long timestamp, ExerciseType exerciseType, uint exerciseId,
            ExerciseState exerciseState, uint exerciseDetections, string description, string jsonParams, ExerciseWarnings exerciseWarnings)
        {
            DataPool<FrameKey, ExerciseData>.Entry e = DataPool.CheckOutFreeEntryForUpdate();
            if (e.Value == null)
                e.Value = new ExerciseData();
            e.Key = frameKey;
            e.Value.exerciseType = exerciseType;
            e.Value.exerciseId = exerciseId;
            e.Value.exerciseState = exerciseState;
            e.Value.exerciseDetections = exerciseDetections;
            e.Value.description = description;
            e.Value.jsonParams = jsonParams;
            e.Value.exerciseWarnings = exerciseWarnings;
            DataPool.CheckInEntryForUpdate(e);
        }



        #endregion Internal methods
    }
}
