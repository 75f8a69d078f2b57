/*
 * One tracked body as a skeleton frame delivers it: its joints (indexed by JointType), head angle,
 * id, tracking state, the frame edges it is close to, and its proximity to the camera.
 */
namespace DalteTor.Net.ExtremeMotion.Data
{
    public class Skeleton
    {
        public Joint[] Joints { get; private set; }
        public HeadAngle HeadAngle { get; private set; }
        public int ID { get; private set; }
        public TrackingState TrackingState { get; private set; }
        public FrameEdges FrameEdges { get; private set; }
        public Proximity Proximity { get; private set; }

        internal Skeleton(Joint[] joints, HeadAngle headAngle, int id, TrackingState trackingState, FrameEdges frameEdges, Proximity proximity)
        {
            Joints = joints;
            HeadAngle = headAngle;
            ID = id;
            TrackingState = trackingState;
            FrameEdges = frameEdges;
            Proximity = proximity;
        }
    }
}
