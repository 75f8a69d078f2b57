namespace DalteTor.Net.Interop.Types
{
    /*
    *	Warnings.  True/False indicator
    */
    internal enum DALTETOR_WARNING_e
    {
        CLOSE_TO_EDGE_UP = 0,       // Any part of the figure is close to the Kinect field of view edge
        CLOSE_TO_EDGE_DOWN,
        CLOSE_TO_EDGE_LEFT,
        CLOSE_TO_EDGE_RIGHT,

        LIGHT_LOW = 10,                 // Working conditions do not meet requirements (too low or too high light)
        LIGHT_SATURATION,
        STRONG_BACKLIGHTING,

        TOO_CLOSE_TO_CAMERA = 20,   // The subject is too close to the camera.
        TOO_FAR_FROM_CAMERA,        // The subject is too far from the camera.

        TOO_CLOSE_TO_CAMERA_HOR_FOV,    //figure has been caught by hFOV constraints. Clear the area inside (!!!) the fields of view
        LEFT_ARM_OUT_OF_CAMERA_HOR_FOV, //left arm is outside of the horizontal field of view
        RIGHT_ARM_OUT_OF_CAMERA_HOR_FOV,// right arm is outside of the horizontal field of view

        LOW_FRAME_RATE = 30,        // The detector or tacker can not work properly due to too low frame rate
        ENVIRONMENT_CHANGED,        // The scene is not like it was when ACL was performed
        TOO_MANY_PEOPLE,            // There are too many people in the camera field of view and thus detection quality is decreased significantly

        CPU_OVERLOADED,             // The processor CPU is overloaded, aim and control detection will not be working quite correctly


// Below are deprecated and will not be reported anymore
        LEFT_SHRUG = 40,           // "Left Shrug"  gesture or wave: the left hand was already raised up during the start of the swipe gesture (the "wave" data field of the used CONTROL object will not contain any warnings )
        RIGHT_SHRUG,               // "Right Shrug" gesture or wave: the right hand was already raised up during the start of the swipe gesture (the "wave" data field of the used CONTROL object will not contain any warnings )
        HEAD_TILT,                 // "Head Tilt"  gesture : the user's head was tilted
    };
}
