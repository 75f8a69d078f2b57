namespace DalteTor.Net.ExtremeMotion.Exercise
{
    /// <summary>
    /// The state of the shoulders and head during an exercise.
    /// </summary>
    [System.Flags]
    public enum ExerciseWarnings
    {
        None = 0,
        LeftShrug = 0x1,
        RightShrug = 0x2,
        HeadTilt = 0x4
    }
}
