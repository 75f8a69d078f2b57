/*
 * Base type for recognized gestures: each carries its kind, numeric id and description, set at
 * construction and read-only afterwards.
 */
using System;

namespace DalteTor.Net.ExtremeMotion.Gesture
      
{
    public abstract class BaseGesture
    {
        #region members

        /// <summary>
        /// Values are cast directly from native integers in GesturesStreamer, starting at 0, so
        /// reordering them changes which native value maps to which kind.
        /// </summary>
        public enum GestureType
        {
            STATIC_POSITION = 0,
            HEAD_POSITION,
            SWIPE,
            WINGS,
            SEQUENCE,
            UP,
            DOWN,
            RELATIVE_HOT_SPOT,
        }

		public readonly GestureType Type;
		public readonly int ID;
        public readonly string Description;
		#endregion members

		#region functions
		public BaseGesture(GestureType type, int id , string description)
		{
            Type = type;
            ID = id ;
            Description = description;
		}
		#endregion functions
    }
}
