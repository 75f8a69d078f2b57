/*
 * Holds the current platform in a single shared Properties object and derives the streaming policy
 * from it.
 */
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Patterns;

namespace DalteTor.Net
{
    internal class Properties
    {
        public PlatformType Platform { get; set; }

        private Properties() {}
    }
    
    internal sealed class RuntimeProperties : SingletonBase<Properties>
    {
        private RuntimeProperties() {}

        public static StreamingPolicy StreamingPolicy
        {
            get
            {
                // iOS, Android and Mac poll; Windows, Windows Store and any other value fall
                // through to PUSH.
                if (Instance.Platform == PlatformType.IOS ||
                    Instance.Platform == PlatformType.ANDROID ||
                    Instance.Platform == PlatformType.MAC)
                {
                    return StreamingPolicy.POLL;
                }
                else
                {
                    return StreamingPolicy.PUSH;
                }
            }
        }
    }
}
