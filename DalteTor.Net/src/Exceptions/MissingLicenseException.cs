using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Exception for missing license.
    /// </summary>
    public class MissingLicenseException : Exception
    {        
        public MissingLicenseException(string msg) :
            base("MissingLicenseException: " + msg)
        {
        }
    }
}
