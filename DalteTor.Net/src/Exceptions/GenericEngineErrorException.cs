using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Generic engine error exception
    /// </summary>
    public class GenericEngineErrorException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericEngineErrorException"/> class.
        /// </summary>
        /// <param name="msg"></param>
        public GenericEngineErrorException(string msg)
            : base(msg)
        {
        }
    }
}
