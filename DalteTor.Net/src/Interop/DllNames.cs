/*
 * Native library names that every DllImport declaration in the interop classes binds to.
 */
namespace DalteTor.Net.Interop
{
    internal class DllNames
    {
        public const string MANAGER_DLL_NAME = "DaltetorManager";
        public const string INTERNAL_DLL_NAME = "__Internal";
    }
}
