namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary>
	/// Description state of the tracked skeleton.
    /// </summary>
    public enum TrackingState
    {
		/// <summary>
		/// The tracked skeleton is initializing.
		/// </summary>
		Initializing = 0,
        /// <summary>
        /// We do not see the skeleton.
        /// </summary>
        NotTracked = 1,

        /// <summary>
        /// The tracked skeleton is calibrating.
        /// </summary>
        Calibrating = 2,

        /// <summary>
        /// The tracked skeleton is locked and actively analyzing.
        /// </summary>
        Tracked = 3
		

    }
}
