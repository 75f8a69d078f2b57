namespace DalteTor.Net.ExtremeMotion.Interop.Types
{
	/// <summary>
	/// Describes the joint tracking state.
	/// </summary>
	public enum JointTrackingState
	{
		/// <summary>
		/// The joint's position has not been determined.
		/// </summary>
		NotTracked,

		/// <summary>
		/// The joint's position has been determined, but it is inferred.
		/// </summary>
		Inferred,

		/// <summary>
		/// The joint's position has been determined and is known.
		/// </summary>
		Tracked
	}
}
