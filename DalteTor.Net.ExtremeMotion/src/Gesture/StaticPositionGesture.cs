/*
 * A gesture whose type is always STATIC_POSITION, built from an id and description.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
{
    public class StaticPositionGesture : BaseGesture
    {
        public StaticPositionGesture(int id , string description) :
            base(GestureType.STATIC_POSITION, id , description)
        {
        }
    }
}
