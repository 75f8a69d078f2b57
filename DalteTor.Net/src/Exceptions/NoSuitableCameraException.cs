using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Represents errors resulting from using an unsupported camera.
    /// </summary>
    public class NoSuitableCameraException : Exception
    {   
        public NoSuitableCameraException(string msg):
            base("NoSuitableCameraException:" + msg)
        {
        }        
    }
}
