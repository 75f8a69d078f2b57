/*
 * Gesture of kind SEQUENCE, holding only the id and description from the native record.
 */
namespace DalteTor.Net.ExtremeMotion.Gesture
      
{
    public class SequenceGesture : BaseGesture
    {

        public SequenceGesture(int id , string description) : 
            base(GestureType.SEQUENCE, id , description)
        {
        }
    }
}
