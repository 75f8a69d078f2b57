/*
 * Gesture of kind WINGS that adds ArmsAngle, taken from the extra int that follows the description
 * in the native gesture record.
 */
using DalteTor.Net.Patterns;

namespace DalteTor.Net.ExtremeMotion.Gesture
      
{
    public class WingsGesture : BaseGesture
    {
        public readonly int ArmsAngle;

        public WingsGesture(int id , string description , int armsAngle) : 
            base(GestureType.WINGS, id , description)
        {
            ArmsAngle = armsAngle;
        }
    }
}
