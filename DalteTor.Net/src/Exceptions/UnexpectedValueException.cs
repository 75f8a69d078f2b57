using System;

namespace DalteTor.Net.Exceptions
{

    /// <summary>
    /// Exceptions that occur from C++ code will indicate meaningless result type in the compared value, we didn't want to include all the known errors.
    /// </summary>
    public class UnexpectedValueException : Exception
    {
        public UnexpectedValueException(string msg) : 
            base("UnexpectedValueException:" + msg)
        {
        }
        
    }
}
