/*
 * Enumerations shared with the native engine. ExerciseType and ExerciseState are embedded in
 * NativeExerciseFrame, so their explicit values must keep matching the native numbering.
 */
namespace DalteTor.Net.Interop.Types
{
    /// <summary>
    /// Uses the same numeric order as TrackingState but is a distinct type, so converting between
    /// the two needs an explicit cast.
    /// </summary>
    public enum ExerciseState
    {
        Initializing = 0,
        NotAnalyzing = 1,
        Calibrating = 2,
        Analyzing = 3
    };

    /// <summary>
    /// The values 0, 1 and 2 stand for off, 50 Hz and 60 Hz; they are codes, not frequencies.
    /// </summary>
    public enum EPowerLineFrequency
    {
        PLF_OFF = 0,
        PLF_50HZ = 1,
        PLF_60HZ = 2
    };

    /// <summary>
    /// Value 0, Skeleton, comes before the exercise ids; the continuous variants start at 21 and
    /// run to 28.
    /// </summary>
    public enum ExerciseType
    {
        Skeleton = 0,
        ElbowFlexionFront = 1,
        ElbowExtensionOverHeadTwoHands = 2,
        ElbowFlexionAndExtensionwithSelf = 3,
        ElbowBicepsCurls = 4,
        ElbowExtensiontoSide = 5,
        ElbowExtensionPressDown = 6,
        ElbowFlexionOverhead = 7,
        ShoulderWideGripPullDown = 8,
        ShoulderAbductionFingersWalking = 9,
        ShoulderAbduction = 10,
        ShoulderAbductionLateralRaise = 11,
        ShoulderAbductionStretchSitting = 12,
        ElbowOverheadExtension = 13,
        ShoulderRotationFullStanding = 14,
        ShoulderOverHeadPress = 15,
        ShoulderIsometricHandsUp = 16,
        ShoulderLateralExternalRotation = 17,
        ShoulderLateralRotationTwoHands = 18,
        ElbowExtensionOverHeadTwoSeparateHands = 19,
        ShoulderExternalRotationTwoHandsWithBand = 20,


        ElbowFlexionContinuous = 21,                                // Elbow Contunuous
        ShoulderRotationContinuous = 22,                            // Shoulder Internal/External Rotation Continuous
        UlnarNerveGlides = 23,                                      // Elbow Ulnar Nerve Glides

        ElbowFlexionInAbductionContinuous = 24,                     // Elbow Flex IN Abduction Continuous
      ShoulderAbductionContinuous = 25,                           // Shoulder Abduction Continuous
      ShoulderRotationInAbductionContinuous = 26,                  // Shoulder Rotation In Abduction Continuous
      KneeFlexionContinuous = 27,                                 // Knee Flexion Continuous
        HipAbductionContinuous = 28,                                // Hip Abduction Continuous

    };
}
