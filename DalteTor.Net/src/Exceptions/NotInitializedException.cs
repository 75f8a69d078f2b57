using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Used to indicate an invalid state or call.
    /// </summary>
    public class NotInitializedException : Exception
    {

        public NotInitializedException(string msg)
            : base("NotInitializedException:" + msg)
        {
            
        }
        
    }
}
