/*
 * Value type pairing a skeleton point with the joint it belongs to and how well that joint is
 * tracked.
 */
using DalteTor.Net.ExtremeMotion.Interop.Types;

namespace DalteTor.Net.ExtremeMotion.Data
{
    public struct Joint
    {
        public Point skeletonPoint;
        public JointType jointType;
        public JointTrackingState jointTrackingState;

        /// <summary>
        /// Chains to this() so every field starts zeroed before it is assigned.
        /// </summary>
        public Joint(JointType jointType, Point point, JointTrackingState jointTrackingState)
            : this()
        {
            this.skeletonPoint = point;
            this.jointType = jointType;
            this.jointTrackingState = jointTrackingState;
        }
    }
}
