namespace DalteTor.Net.BaseTypes
{
    /// <summary>
    /// Used to specify the type of platform
    /// </summary>
    public enum PlatformType
    {
        /// <summary>
        /// iOS
        /// </summary>
        IOS,
        /// <summary>
        /// Android
        /// </summary>
        ANDROID,
        /// <summary>
        /// Windows
        /// </summary>
        WINDOWS,
        /// <summary>
        /// Windows Store
        /// </summary>
        WINDOWS_STORE,
        /// <summary>
        /// Mac
        /// </summary>
        MAC
    };
}
