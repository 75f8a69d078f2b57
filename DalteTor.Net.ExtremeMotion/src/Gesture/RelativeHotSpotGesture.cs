/*
 * Gesture of kind RELATIVE_HOT_SPOT; it carries only the id and description decoded by
 * GesturesStreamer.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
      
{
    public class RelativeHotSpotGesture : BaseGesture
    {

        public RelativeHotSpotGesture(int id , string description)
            : base(GestureType.RELATIVE_HOT_SPOT, id , description)
        {
        }
    }
}
