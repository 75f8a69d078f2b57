/*
 * Internal exception whose message is prefixed with its own type name.
 */
using System;

namespace DalteTor.Net.Exceptions
{
    internal class ExerciseIdInvalidException : Exception
    {        
        public ExerciseIdInvalidException(string msg)
            : base("ExerciseIdInvalidException: " + msg)
        {
            
        }
    }
}
