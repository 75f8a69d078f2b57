using System;


namespace DalteTor.Net.Exceptions
{
    /// <summary>
    /// Indicates an expired <see cref="DalteTor.Net.BaseTypes.ProductLicense"/>.
    /// </summary>
    public class ExpiredLicenseException : Exception
    {

        public ExpiredLicenseException(string msg) :
            base("ExpiredLicenseException: " + msg)
        {
            
        }

    }
}
