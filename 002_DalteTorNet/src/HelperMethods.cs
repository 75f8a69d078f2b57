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
                Version version = assembly.GetName().Version;
                return version;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error getting assembly version:\n{0}", ex.ToString());
                return null;
            }
        }
    }
}
