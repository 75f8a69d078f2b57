using DalteTor.Net.BaseTypes;

namespace DalteTor.Net
{
    /// <summary>
    /// The SDK control object.  Initializes the SDK and its components, and starts and stops color and/or depth data processing.
    /// </summary>
    public interface IGenerator
    {
        /// <summary>
        /// Initialize SDK.
        /// </summary>
        /// <param name="platform">
        /// reference to PlatformType to know which platform the application is running.
        /// </param>
        void Initialize(PlatformType platform);

        /// <summary>
        /// Shutdown Service which should shutdown all worker threads of services and shuts down sensor.
        /// It is applicable to shutdown this instance after this operation.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Start data collection.
        /// </summary>
        void Start();

        /// <summary>
        /// Stop data collection.
        /// </summary>
        void Stop();

        /// <summary>
        /// Reset SDK.
        /// </summary>
        void Reset();

        /// <summary>
        /// Gets a value indicating whether the generator is initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets the client ID.
        /// </summary>
        int ClientID { get; }
    }
}
