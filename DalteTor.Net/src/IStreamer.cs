using DalteTor.Net.Interop.Types;

namespace DalteTor.Net
{
    /// <summary>
    /// Internal interface for broad Streamer types
    /// </summary>
    /// <typeparam name="K">The key type for the frames.</typeparam>
    internal interface IStreamer<K>
    {
        /// <summary>
        /// Gets the stream.
        /// </summary>
        IStream Stream { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has invocations.
        /// </summary>
        bool HasInvocations { get; }

        /// <summary>
        /// Gets the frame helper.
        /// </summary>
        IFrameStateHelper<K> FrameHelper { get; }

        /// <summary>
        /// Fetches the frame.
        /// </summary>
        /// <returns>True if the frame is returned else false.</returns>
        bool FetchFrame();

        /// <summary>
        /// Gets or sets a value indicating whether this instance has internal invocations.
        /// </summary>
        bool HasInternalInvocations { get; set; }

        /// <summary>
        /// Gets or sets the remaining frames.
        /// </summary>
        uint RemainingFrames { get; set; }
    }
}
