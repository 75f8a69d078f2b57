using System;

namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Indicates an unacceptable <see cref="DalteTor.Net.BaseTypes.ProductLicense"/>;
    /// </summary>
    public class InvalidLicenseException : Exception
    {        
        public InvalidLicenseException(string msg) :
            base("InvalidLicenseException: " + msg)
        {
            
        }
    }
}
