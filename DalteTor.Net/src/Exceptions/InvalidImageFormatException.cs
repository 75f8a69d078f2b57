using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Used to indicate that image format is not supported by the library.
    /// </summary>
    public class InvalidImageFormatException : Exception
    {        
        public InvalidImageFormatException(string msg) :
            base("InvalidImageFormatException : " + msg)
        {
            
        }
    }
}
