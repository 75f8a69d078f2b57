/*
 * Smooths joint positions with a fixed-length FIR filter over the most recent frames, ignoring
 * frame numbers and timestamps. The constructor selects a 10-tap uniform filter, and each call
 * pushes the newest input to the head of _history. Once history exceeds the filter length, the
 * oldest frame is dropped and each joint becomes the weighted sum of the stored frames.
 * LostTracking empties the history so smoothing restarts from scratch.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DalteTor.Net.ExtremeMotion.Data
{
    internal class TimeInvariantFIRSmoother : SmootherBase
    {
        /// <summary>
        /// Newest frame first, so the i-th history entry is paired with filter tap i.
        /// </summary>
        protected LinkedList<Point[]> _history;
        protected float[] _filter;

        public TimeInvariantFIRSmoother(int numOfJoints = 6)
            : base(numOfJoints)
        {
            _filter = CreateUniformAverageFilter();
            Reset();
        }

        protected void Reset()
        {
            _history = new LinkedList<Point[]>();
        }

        protected float[] CreateUniformAverageFilter()
        {
            // Ten equal taps of 0.1 each, which makes the output a plain moving average of ten
            // frames.
            float[] filter = new float[10];
            for (int i = 0; i < filter.Count(); ++i)
            {
                filter[i] = 1.0f / filter.Count();
            }
            return filter;
        }

        /// <summary>
        /// 17 taps symmetric about the ninth, with the largest weight at the center.
        /// </summary>
        protected float[] CreateGaussianFilter()
        {
            float[] filter = new float[]
            {
                0.013960f,
                0.022308f,
                0.033489f,
                0.047227f,
                0.062565f,
                0.077864f,
                0.091032f,
                0.099979f,
                0.103153f,
                0.099979f,
                0.091032f,
                0.077864f,
                0.062565f,
                0.047227f,
                0.033489f,
                0.022308f,
                0.013960f
            };

            return filter;
        }

		#region IFilter<Point[]> Members
		/// <summary>
		/// No parameters are applied; the filter chosen in the constructor stays in use.
		/// </summary>
		public override void SetParameters(TransformSmoothParameters parameters)
		{
			
		}

		public override void LostTracking()
		{
			Reset();
		}

		public override bool SmoothAndRemoveOutliers(Point[] input, out Point[] output, Int64 frameNum, Int64 timestamp)
		{
			_history.AddFirst(input);
			// History counts 1 to 10 return the input unchanged, so the first ten calls pass
			// through; the eleventh reaches 11 entries, drops the oldest and smooths over exactly
			// ten.
			if (_history.Count() > _filter.Count())
			{
				_history.RemoveLast();
			}
			else
			{
				output = input;
				return true;
			}

			// Output has only _numOfSmoothedJoints entries; joints beyond that count in the input
			// are not carried into it.
			Point[] interm_output = new Point[_numOfSmoothedJoints];
			int filter_idx = 0;
			int joint;
			foreach (Point[] points in _history)
			{
				for (joint = 0; joint < _numOfSmoothedJoints; ++joint)
				{
					float filter = _filter[filter_idx];

					interm_output[joint].ImgCoordNormHorizontal += filter * points[joint].ImgCoordNormHorizontal;
					interm_output[joint].ImgCoordNormVertical += filter * points[joint].ImgCoordNormVertical;
					interm_output[joint].X += filter * points[joint].X;
					interm_output[joint].Y += filter * points[joint].Y;
					interm_output[joint].Z += filter * points[joint].Z;
				}

				++filter_idx;
			}

			output = interm_output;
			return true;
		}        
		#endregion

    }
}
