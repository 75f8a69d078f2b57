namespace DalteTor.Net
{
    /// <summary>
    /// Used to specify the stream's type of image data resolution.
    /// </summary>
    public enum ImageResolution
    {
        /// <summary>
        /// Invalid image resolution
        /// </summary>
        Invalid = -1,

        /// <summary>
        /// Image with resolution 640x480.
        /// </summary>
        Resolution640x480 = 0,

        /// <summary>
        /// Image with resolution 480x640.
        /// </summary>
        Resolution480x640 = 1,

        /// <summary>
        /// Image with resolution 1920x1080.
        /// </summary>
        Resolution1920x1080 = 2,
    }

    /// <summary>
    /// Image stream engine warnings that are cloned to each image raw
    /// </summary>
    [System.Flags]
    public enum ImageStreamWarnings
    {
        /// <summary> A normal valid warning </summary>
        None = 0,
        /// <summary> calculated image frame rate is low</summary>
        LowFrameRate = 0x1,
        /// <summary> the environment has changed</summary>
        EnvironmentChanged = 0x2
    }

    /// <summary>
    /// Used to specify image warnings that are sent along with image data.
    /// </summary>
    [System.Flags]
    public enum ImageWarnings
    {
        /// <summary>
        /// Indicates there are no image warnings.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates warning that there is low light.
        /// </summary>
        LightLow = 0x1,

        /// <summary>
        /// Indicates warning that is is strongly back lit.
        /// </summary>
        StrongBacklighting = 0x2,

        /// <summary>
        /// Indicates warning that there are too many people in the camera's view.
        /// </summary>
        TooManyPeople = 0x4,
    }

    /// <summary>
    /// Enumerated type for streaming policies
    /// </summary>
    public enum StreamingPolicy
    {
        /// <summary> Push type - use event handler to be notified of frames </summary>
        PUSH,
        /// <summary> Poll type - use the polling loop model to handle all frames </summary>
        POLL
    }
}
