/*
 * Identifies a sensor frame by one long value and gives it value semantics. Equality, hashing,
 * both operators and ToString read only FrameNumberKey, so two separately built keys with the same
 * number can be used interchangeably, for example as dictionary keys. Number 0 marks the shared
 * invalid key, and because struct fields start at 0, a default FrameKey already equals Invalid.
 */
namespace DalteTor.Net
{
    /// <summary>
    /// FrameKey uniquely identifies a frame of sensor data (e.g. RGB).
    /// </summary>
    public struct FrameKey
    {
        /// <summary>
        /// Gets or sets the unique key of the frame.
        /// </summary>
        public long FrameNumberKey { get; set; }

        /// <summary>
        /// Gets an invalid FrameKey.
        /// </summary>
        public static FrameKey Invalid
        {
            get
            {
                // MemberwiseClone boxes the stored key and the cast unboxes a copy, so the result
                // always has number 0 and changing it never alters the stored invalid key.
                return (FrameKey)_invalid.MemberwiseClone();
            }
        }

        /// <summary>
        /// Checks if an instance is equal to this instance.
        /// </summary>
        /// <param name="obj">The instance to check.</param>
        /// <returns>Returns true if an instance cast to FrameKey is equal to this instance.</returns>
        public override bool Equals(object obj)
        {
            // Null or a boxed value of another type fails the is test and returns false; a boxed
            // FrameKey is unboxed and compared by number.
            return (obj is FrameKey) && Equals((FrameKey)obj);
        }

        /// <summary>
        /// Checks if a specified FrameKey instance is equal to this instance.
        /// </summary>
        /// <param name="frameKey">The FrameKey instance to check.</param>
        /// <returns>Returns true if the specified instance is equal to this instance.</returns>
        public bool Equals(FrameKey frameKey)
        {
            // Keys are equal exactly when their numbers match, e.g. 42 equals 42 but not 43.
            return this.FrameNumberKey.Equals(frameKey.FrameNumberKey);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>Returns the hash code of this key</returns>
        public override int GetHashCode()
        {
            // Hashes the same single field Equals compares, so equal keys always hash alike.
            return this.FrameNumberKey.GetHashCode();
        }

        /// <summary>
        /// Checks if two FrameKey instances are equal.
        /// </summary>
        /// <param name="frameKey1">First instance to check.</param>
        /// <param name="frameKey2">Second instance to check.</param>
        /// <returns>Returns true if the specified instances are equal.</returns>
        public static bool operator ==(FrameKey frameKey1, FrameKey frameKey2)
        {
            return frameKey1.Equals(frameKey2);
        }

        /// <summary>
        /// Checks if two FrameKey instances are unequal.
        /// </summary>
        /// <param name="frameKey1">First instance to check.</param>
        /// <param name="frameKey2">Second instance to check.</param>
        /// <returns>Returns true if the specified instances are unequal.</returns>
        public static bool operator !=(FrameKey frameKey1, FrameKey frameKey2)
        {
            return !frameKey1.Equals(frameKey2);
        }

        /// <summary>
        /// Gets a string representation.
        /// </summary>
        /// <returns>Returns a string representation of the key as used internally.</returns>
        public override string ToString()
        {
            // Prints the bare number in the current culture, e.g. 42 gives "42" and Invalid gives
            // "0".
            return this.FrameNumberKey.ToString();
        }

        /// <summary>
        /// Keeps a single instance of an invalid FrameKey.
        /// </summary>
        private static FrameKey _invalid = new FrameKey { FrameNumberKey = 0 };
    }
}
