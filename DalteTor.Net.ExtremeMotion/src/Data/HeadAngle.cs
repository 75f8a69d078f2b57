using System.Diagnostics;

namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary> 
    /// This structure contains information of head angle in a <see cref="Skeleton"/>
    /// </summary>
    [DebuggerDisplay("nativeSkeletonHeadAngle = {this._skeletonHeadAngle}")]
    public struct HeadAngle
    {
        private int _skeletonHeadAngle;
        /// <summary>
        /// identifies the head angle of a skeleton
        /// </summary>
        public int SkeletonHeadAngle
        {
            get { return this._skeletonHeadAngle; }
            set { _skeletonHeadAngle = value; }
        }


        /// <summary> 
        /// Creates a skeleton head angle structure
        /// </summary>
        /// <param name="nativeSkeletonHeadAngle">skeleton head angle</param>
        internal HeadAngle(int nativeSkeletonHeadAngle)
        {
            _skeletonHeadAngle = nativeSkeletonHeadAngle;
        }
    }
}
