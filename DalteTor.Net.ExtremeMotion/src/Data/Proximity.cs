/*
 * Holds one skeleton proximity float in a mutable struct; the internal constructor sets it from
 * the native value, and the DebuggerDisplay attribute shows that field.
 */
using System.Diagnostics;
using DalteTor.Net.ExtremeMotion;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Interop.Types;


namespace DalteTor.Net.ExtremeMotion.Data
{
    [DebuggerDisplay("nativeSkeletonProximity = {this._skeletonProximity}")]
    public struct Proximity
    {
        private float _skeletonProximity;

        /// <summary>
        /// Gets or sets the proximity of the skeleton.
        /// </summary>
        public float SkeletonProximity
        {
            get { return _skeletonProximity; }
            set { _skeletonProximity = value; }
        }


        /// <summary>
        /// A default-constructed Proximity leaves the value at 0.
        /// </summary>
        internal Proximity(float nativeSkeletonProximity) { _skeletonProximity = nativeSkeletonProximity; }
    }
}
