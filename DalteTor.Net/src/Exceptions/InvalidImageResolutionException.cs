using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Used to indicate that an image is being vectored in an unsupported resolution.
    /// </summary>
    public class InvalidImageResolutionException : Exception
    {        
        public InvalidImageResolutionException(string msg) :
            base("InvalidImageResolutionException: " + msg)
        {
            
        }
    }
}
