using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Thrown when the device is busy, for example in another process.
    /// </summary>
    public class CameraBusyException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CameraBusyException"/> class.
        /// </summary>
        public CameraBusyException(string msg)
        : base("CameraBusyException:" + msg)
        {
        }
    }
	
}
