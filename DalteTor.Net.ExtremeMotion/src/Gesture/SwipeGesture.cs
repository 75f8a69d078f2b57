/*
 * A gesture whose type is always SWIPE, built from an id and description.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
{
    public class SwipeGesture : BaseGesture
    {
        public SwipeGesture(int id , string description) :
            base(GestureType.SWIPE, id , description)
        {
        }
    }
}
