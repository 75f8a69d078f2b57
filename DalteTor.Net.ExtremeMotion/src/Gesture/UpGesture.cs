/*
 * Gesture of kind UP, holding only the shared id and description.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
{
    public class UpGesture : BaseGesture
    {
        public UpGesture(int id , string description) :
            base(GestureType.UP, id , description)
        {
        }
    }
}
