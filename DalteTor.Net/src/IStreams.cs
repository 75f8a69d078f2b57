using System.Threading;
using DalteTor.Net.Patterns;

namespace DalteTor.Net
{
    /// <summary>
    /// Interface for image streams
    /// </summary>
    public interface IImageStream
    {
        /// <summary>
        /// Gets the image stream warnings.
        /// </summary>
        ImageStreamWarnings Warnings { get; }

        /// <summary>
        /// Gets or sets the image info of the stream.
        /// </summary>
        ImageInfo StreamImageInfo { get; set; }
    }

    /// <summary>
    /// Signaling interface for pollable streams
    /// </summary>
    public interface IPollableStream
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is signaled.
        /// </summary>
        bool IsSignaled { get; set; }
    }

    /// <summary>
    /// Signaling interface for push-type streams
    /// </summary>
    public interface IPushingStream
    {
        /// <summary>
        /// Gets the next frame event.
        /// </summary>
        ManualResetEvent NextFrameEvent { get; }
    }

    /// <summary>
    /// Generic interface for a stream type
    /// </summary>
    /// <typeparam name="K">The key type for the stream data access pool.</typeparam>
    /// <typeparam name="V">The value type for the stream data access pool.</typeparam>
    public interface IStream<K, V>
    {
        /// <summary>
        /// Locks an entry, and increments the stream's active frame count
        /// </summary>
        /// <param name="frameKey">The unique frame key to lock for this stream</param>
        /// <returns>The acquired entry</returns>
        DataPool<K, V>.Entry LockEntry(K frameKey);

        /// <summary>
        /// Unlock an entry, and decrements the active frame count
        /// </summary>
        /// <param name="entry">The entry to unlock</param>
        void UnlockEntry(DataPool<K, V>.Entry entry);
    }

    /// <summary>
    /// Internal interface for broad Stream types
    /// </summary>
    internal interface IStream : IPollableStream, IPushingStream
    {
        /// <summary>
        /// Disables invocation of this stream.
        /// </summary>
        void Disable();

        /// <summary>
        /// Enables invocation of this stream.
        /// </summary>
        void Enable();

        /// <summary>
        /// Gets a value indicating whether this instance is enabled.
        /// </summary>
        bool IsEnabled { get; }
    }
}
