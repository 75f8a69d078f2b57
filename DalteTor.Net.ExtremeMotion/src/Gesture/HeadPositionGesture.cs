/*
 * Defines a HEAD_POSITION gesture that adds the index of the region where the head was detected to
 * the id and description that BaseGesture holds.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
{
    using DalteTor.Net.ExtremeMotion.Data;
    using DalteTor.Net.Interop.Types;
    using DalteTor.Net.BaseTypes;

    public class HeadPositionGesture: BaseGesture
    {
        ////////////////////////////////////////////////////////////////////////////
        ////////////////////////          Fields          //////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The number of the region that the user's head is detected in
        /// </summary>
        public readonly int RegionIndex;

        ////////////////////////////////////////////////////////////////////////////
        //////////////////////// Constructor ///////////////////////////////////////
        ////////////////////////////////////////////////////////////////////////////
        public HeadPositionGesture(int id, string description, int regionIndex)
            : base(BaseGesture.GestureType.HEAD_POSITION, id, description)
        {
            // RegionIndex is readonly, so it is fixed here. The constructor supplies the type tag
            // to the base, so callers pass only the id, the description and the region.
            this.RegionIndex = regionIndex;
        }
    }
}
