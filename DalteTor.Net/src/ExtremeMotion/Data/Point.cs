/*
 * Holds one tracked body point as a 3D position centered on the sensor plus its horizontal and
 * vertical position scaled to the camera image. Points compare by value across all five floats,
 * the operators defer to Equals, and the hash draws on every field so equal points hash alike.
 * ToString shows only the image coordinates.
 */
using System;

namespace DalteTor.Net.ExtremeMotion.Data
{
    /// <summary>
    /// Skeleton space point. Skeleton space is a 3D coordinate space with the Skeleton sensor at the origin.
    /// X is positive towards depth sensor's right, Y is positive up and Z is positive towards a tracked user.
    /// </summary>
    [Serializable]
    public struct Point
    {
        
        /// <summary>
        /// X coordinate value, in skeleton space, of this position.
        /// </summary> 
        public float X;

        /// <summary>
        /// Y coordinate value, in skeleton space, of this position.
        /// </summary>
        public float Y;

        /// <summary>
        /// Z coordinate value, in skeleton space, of this position.
        /// </summary>
        public float Z;

        /// <summary>
        /// Horizontal corrdinate, normilezed to image size
        /// </summary>
        public float ImgCoordNormHorizontal;

        /// <summary>
        /// Vartical coordinate, normilezed to image size
        /// </summary>
        public float ImgCoordNormVertical;

        /// <summary>
        /// Checks if an instance is equal to this instance.
        /// </summary>
        /// <param name="obj">The instance to check.</param>
        /// <returns>Returns true if an instance cast to point is equal to this instance.</returns>
        public override bool Equals(object obj)
        {
            // Null or a boxed value of another type fails the is test and gives false; a boxed
            // Point is unboxed and compared field by field.
            return (obj is Point) && this.Equals((Point)obj);
        }

        /// <summary>
        /// Checks if a specified point is equal to this instance.
        /// </summary>
        /// <param name="skeletonPoint">The SkeletonPoint to check.</param>
        /// <returns>Returns true if the specified point is equal to this instance.</returns>
        public bool Equals(Point skeletonPoint)
        {
            // All five fields must match, so the same 3D spot with different image coordinates is
            // unequal. float.Equals, unlike ==, treats NaN as equal to NaN, so a point holding NaN
            // still equals itself.
            return (this.X.Equals(skeletonPoint.X)) &&
                    (this.Y.Equals(skeletonPoint.Y)) &&
                    (this.Z.Equals(skeletonPoint.Z))&&
                    (this.ImgCoordNormHorizontal.Equals(skeletonPoint.ImgCoordNormHorizontal))&&
                    (this.ImgCoordNormVertical.Equals(skeletonPoint.ImgCoordNormVertical));
        }

        /// <summary>
        /// Returns a hash code for the current point.
        /// </summary>
        /// <returns>Returns the hash code for the current point.</returns>
        public override int GetHashCode()
        {
            // Adds the five field hashes, so equal points always hash alike; the sum ignores which
            // field holds which value, e.g. X=1,Y=2 and X=2,Y=1 hash the same, yet Equals
            // separates them.
            return X.GetHashCode() + Y.GetHashCode() + Z.GetHashCode() + ImgCoordNormHorizontal.GetHashCode() +ImgCoordNormVertical.GetHashCode();
        }

        /// <summary>
        /// Gets a string representation.
        /// </summary>
        /// <returns>Returns a string representation of the normalized image coordinates as (horizontal,vertical).</returns>
        public override string ToString()
        {
            // Prints the image coordinates with two decimals in the current culture, e.g. 0.5 and
            // 0.25 give (0.50,0.25); points differing only in X, Y or Z print the same.
            return string.Format("({0:F2},{1:F2})", ImgCoordNormHorizontal, ImgCoordNormVertical);
        }

        /// <summary>
        /// Checks if two SkeletonPoint instances are equal.
        /// </summary>
        /// <param name="skeletonPoint1">First instance to check.</param>
        /// <param name="skeletonPoint2">Second instance to check.</param>
        /// <returns>Returns true if the specified instances are equal.</returns>
        public static bool operator ==(Point skeletonPoint1, Point skeletonPoint2)
        {
            // Delegates to Equals, so == follows the same five-field, NaN-equal comparison.
            return skeletonPoint1.Equals(skeletonPoint2);
        }

        /// <summary>
        /// Checks if two SkeletonPoint instances are unequal.
        /// </summary>
        /// <param name="skeletonPoint1">First instance to check.</param>
        /// <param name="skeletonPoint2">Second instance to check.</param>
        /// <returns>Returns true if the specified instances are unequal.</returns>
        public static bool operator !=(Point skeletonPoint1, Point skeletonPoint2)
        {
            // Negates Equals, so exactly one of == and != holds for any pair.
            return !skeletonPoint1.Equals(skeletonPoint2);
        }
    }
}
