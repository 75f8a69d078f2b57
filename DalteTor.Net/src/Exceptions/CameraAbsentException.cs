using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// The exception that is thrown when a camera is absent (probably it has been
    /// removed since it was acquired by the system)
    /// </summary>
    public class CameraAbsentException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraAbsentException"/> class.
        /// </summary>
        public CameraAbsentException(string msg)
            : base("CameraAbsentException:" + msg)
        {
        }
    }
}
