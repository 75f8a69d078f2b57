/*
 * Gesture of kind DOWN, carrying only the id and description shared by all gestures.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
{
    public class DownGesture : BaseGesture
    {
        public DownGesture(int id , string description) :
            base(GestureType.DOWN, id , description)
        {
        }
    }
}
