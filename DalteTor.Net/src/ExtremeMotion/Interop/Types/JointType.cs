namespace DalteTor.Net.ExtremeMotion.Interop.Types
{
    /// <summary>
    /// Describes the joint type.
    /// </summary>
    public enum JointType
    {
        /// <summary>
        /// Hip center joint.
        /// </summary>
        HipCenter,

        /// <summary>
        /// Spine joint.
        /// </summary>
        Spine,

        /// <summary>
        /// Shoulder center joint.
        /// </summary>
        ShoulderCenter,

        /// <summary>
        /// Head joint.
        /// </summary>
        Head,

        /// <summary>
        /// Left shoulder joint.
        /// </summary>
        ShoulderLeft,

        /// <summary>
        /// Left elbow joint.
        /// </summary>
        ElbowLeft,

        /// <summary>
        /// Left wrist joint.
        /// </summary>
        WristLeft,

        /// <summary>
        /// Left hand joint.
        /// </summary>
        HandLeft,

        /// <summary>
        /// Right shoulder joint.
        /// </summary>
        ShoulderRight,

        /// <summary>
        /// Right elbow joint.
        /// </summary>
        ElbowRight,

        /// <summary>
        /// Right wrist joint.
        /// </summary>
        WristRight,

        /// <summary>
        /// Right hand joint.
        /// </summary>
        HandRight,

        /// <summary>
        /// Left hip joint.
        /// </summary>
        HipLeft,

        /// <summary>
        /// Left knee joint.
        /// </summary>
        KneeLeft,

        /// <summary>
        /// Left ankle joint.
        /// </summary> 
        AnkleLeft,

        /// <summary>
        /// Left foot joint.
        /// </summary>
        FootLeft,

        /// <summary>
        /// Right hip joint.
        /// </summary>
        HipRight,

        /// <summary>
        /// Right knee joint.
        /// </summary> 
        KneeRight,

        /// <summary>
        /// Right ankle joint.
        /// </summary> 
        AnkleRight,

        /// <summary>
        /// Right foot joint.
        /// </summary> 
        FootRight,

    }
}
