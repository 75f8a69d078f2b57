/*
 * Smooths joint positions with weights computed from each stored frame's age in milliseconds, so
 * uneven frame timing shapes the result. Every call adds the input and its timestamp to the head
 * of _history, trims the oldest entry when it is more than 561 ms old, builds normalized weights
 * from the selected Filter, and sums the weighted joints. Joints with a negative normalized image
 * coordinate count as invalid: an invalid current joint passes through unchanged, and invalid
 * stored joints are overwritten in history by the current one. LostTracking clears the history.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DalteTor.Net.ExtremeMotion.Data
{
    internal class TimeVariantFIRSmoother : SmootherBase
    {
        protected class Entry
        {
            public Point[] points;
            public Int64 timestamp;
        }

        protected LinkedList<Entry> _history = null;
        protected Filter _filter = null;                    

        /// <summary>
        /// A joint is valid only when both normalized image coordinates are zero or greater.
        /// </summary>
        protected bool IsJointValid(Point point)
        {
            return ((point.ImgCoordNormHorizontal >= 0.0f) && (point.ImgCoordNormVertical >= 0.0f));
        }

        public TimeVariantFIRSmoother(int numOfJoints = 6)
            : base(numOfJoints)
        {
            _filter = new UniformFilter();
            Reset();
        }

        protected void Reset()
        {
            _history = new LinkedList<Entry>();
        }

        #region IFilter<Point[]> Members
        public override void SetParameters(TransformSmoothParameters parameters)
        {

        }

        public override void LostTracking()
        {
            Reset();
        }

        protected class UniformFilter : Filter
        {
            /// <summary>
            /// 990 / 3 is integer division giving 330 ms; frames younger than that get weight 1,
            /// older ones 0.
            /// </summary>
            private const int elapsedTimeThreshold = 990 / 3; //in milliseconds

            public override float SampleAtElapsedTime(long elapsedTime)
            {
                return elapsedTime < elapsedTimeThreshold ? 1.0f : 0.0f;
            } 
        }

        protected class GaussianFilter : Filter
        {
            //following numbers are based on a frame rate of 30fps with most significant frame in 5th position
            private const int estimatedFrameDiffMs = 33;
            private const int estimatedSignificantFrame = 5;
            double _sigma;
            double _mu;

            public GaussianFilter()
            {
                // With mu = 33 * 5 = 165 ms, sigma holds (2/165)^2 / 2, so at elapsed 0 the
                // exponent is 165^2 * sigma = 2 and the weight is e^-2, about 0.135; the peak
                // weight of 1 falls at 165 ms.
                _sigma = Math.Pow((2.0/(estimatedFrameDiffMs * estimatedSignificantFrame)), 2.0) / 2;
                _mu = estimatedFrameDiffMs * estimatedSignificantFrame;
            }

            public override float SampleAtElapsedTime(long elapsedTime)
            {
                return (float)Math.Exp(-Math.Pow(elapsedTime - _mu, 2.0) * _sigma);
            }
        }

        protected abstract class Filter
        {
            public abstract float SampleAtElapsedTime(long elapsedTime);
        }

        protected float[] CreateFilterResponse(long currentTimestamp)
        {
            // Weights follow history order, newest first, and are divided by their sum so they add
            // to 1. With the uniform filter the newest entry has elapsed 0 and weight 1, so the
            // sum is at least 1. Example: entries 0, 200, 300 and 400 ms old give 1, 1, 1, 0,
            // normalized to 1/3, 1/3, 1/3, 0.
            float[] filter = new float[_history.Count];
            int count = 0;
            float filterSum = 0.0f;
            foreach (var entry in _history)
            {
                long elapsedTime = (currentTimestamp - entry.timestamp);
                float filterSample = _filter.SampleAtElapsedTime(elapsedTime);
                filter[count] = filterSample;
                filterSum += filterSample;

                ++count;
            }

            for (int i = 0; i < filter.Count(); ++i)
            {
                filter[i] /= filterSum;
            }

            return filter;
        }

        public override bool SmoothAndRemoveOutliers(Point[] input, out Point[] output, Int64 frameNum, Int64 timestamp)
        {
            Entry entry = new Entry { points = input, timestamp = timestamp };
            _history.AddFirst(entry);
            // Removes at most one entry per call, and only when the oldest timestamp is more than
            // 561 ms behind the new one.
            if ((timestamp - _history.Last().timestamp) > 561)
            {
                _history.RemoveLast();
            }
            var filter = CreateFilterResponse(timestamp);

            Point[] interm_output = new Point[_numOfSmoothedJoints];
            int count = 0;
            foreach (var h in _history)
            {
                Point[] points = h.points;
                float f = filter[count];
                for (int joint = 0; joint < _numOfSmoothedJoints; ++joint)
                {
                    // For an invalid current joint the output is reset to the input on every pass,
                    // so it ends equal to input[joint].
                    if (IsJointValid(input[joint]) == false)
                    {
                        interm_output[joint] = input[joint];
                    }
                    else
                    {
                        if (IsJointValid(points[joint]) == false)
                        {
                            // Writes into the stored array, so the replacement persists for later
                            // calls that reuse this history entry.
                            points[joint] = input[joint];
                        }
                        interm_output[joint].ImgCoordNormHorizontal += f * points[joint].ImgCoordNormHorizontal;
                        interm_output[joint].ImgCoordNormVertical += f * points[joint].ImgCoordNormVertical;
                        interm_output[joint].X += f * points[joint].X;
                        interm_output[joint].Y += f * points[joint].Y;
                        interm_output[joint].Z += f * points[joint].Z;
                    }
                }
                ++count;
            }

            output = interm_output;
            return true;
        }
        #endregion

    }
}
