/*
 * Reports the version of the executing assembly. Any failure is written to the console and null is
 * returned, so callers must handle a missing version.
 */
using System;
using System.Reflection;

namespace DalteTor.Net
{
    public class HelperMethods
    {
        public static Version GetAssemblyVersion()
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                return assembly.GetName().Version;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error getting assembly version:\n{0}", ex.ToString());
                return null;
            }
        }
    }
}
