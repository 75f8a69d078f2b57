/*
 * Abstract contract for per-frame joint smoothers: each call takes the current joint points and
 * yields smoothed ones, and LostTracking drops accumulated history.
 */
using System;

namespace DalteTor.Net.ExtremeMotion.Data
{
    internal abstract class SmootherBase
    {
        /// <summary>
        /// Number of leading joints in each input array that get smoothed; 2 by default here, while
        /// both subclasses default to 6.
        /// </summary>
        protected int _numOfSmoothedJoints;

        public abstract bool SmoothAndRemoveOutliers(Point[] input, out Point[] output, Int64 frameNum, Int64 timestamp);
        public abstract void SetParameters(TransformSmoothParameters parameters);
        public abstract void LostTracking();

        public SmootherBase(int numOfJoints = 2)
        {
            this._numOfSmoothedJoints = numOfJoints;
        }
      
    }
}
