using System;
using DalteTor.Net.BaseTypes;

namespace DalteTor.Net
{
    /// <summary>
    /// Argument object for generator's FrameReady events.  Specifies the type of frame that is ready and provides access to the actual frame.
    /// </summary>
    /// <typeparam name="K">The key type for the frames.</typeparam>
    /// <typeparam name="V">The value type for the frames.</typeparam>
    public interface IFrameReadyEventArgs<K, V>
    {
        /// <summary>
        /// Checks whether the source frame is ready to open.  Throws a LifetimeFrameUnavailableException if the source frame is not ready to open.
        /// </summary>
        /// <returns>A reference to the frame.</returns>
        IFrame<K, V> OpenFrame();

        /// <summary>
        /// Determines whether the current condition is valid.
        /// </summary>
        bool IsValid { get; }
    }

    /// <summary>
    /// Interface used for accessing frames in memory pools.
    /// </summary>
    /// <typeparam name="K">The key type for the frames.</typeparam>
    /// <typeparam name="V">The value type for the frames.</typeparam>
    public interface IFrame<K, V>
    {
        /// <summary>
        /// Gets the frame key.
        /// </summary>
        K FrameKey { get; }

        /// <summary>
        /// Gets the timestamp.
        /// </summary>
        long Timestamp { get; }

        /// <summary>
        /// Gets the stream.
        /// </summary>
        IStream<K, V> Stream { get; }
    }

    /// <summary>
    /// Used internally by Generators to manage frame event states.
    /// </summary>
    /// <typeparam name="K">The key type for the frames.</typeparam>
    internal interface IFrameStateHelper<K>
    {
        /// <summary>
        /// Gets a value indicating whether there are any listeners or if frameArgs is not ready to set.
        /// </summary>
        bool HasListeners { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has args.
        /// </summary>
        bool HasArgs { get; }

        /// <summary>
        /// Gets a value indicating whether is ready for SetArgs.
        /// </summary>
        bool IsReadyForSetArgs { get; }

        /// <summary>
        /// Gets the most recent timestamp.
        /// </summary>
        long MostRecentTimestamp { get; }

        /// <summary>
        /// Gets the most recent FrameKey.
        /// </summary>
        K MostRecentFrameKey { get; }

        /// <summary>
        /// Resets to returnArgs.
        /// </summary>
        /// <returns>A frame ready event args.</returns>
        EventArgs ResetAndReturnArgs();

        /// <summary>
        /// Determines whether is candidate for invoke the specified earliest timestamp so far.
        /// </summary>
        /// <param name="earliestTimestampSoFar">The earliest timestamp so far.</param>
        /// <param name="earliestFrameKeySoFar">The earliest frame key so far.</param>
        /// <returns>True or false depending on whether is candidate for invoke.</returns>
        bool IsCandidateForInvoke(long earliestTimestampSoFar, K earliestFrameKeySoFar);

        /// <summary>
        /// Invokes the specified generator.
        /// </summary>
        /// <param name="generator">An instance of the generator.</param>
        void Invoke(IGenerator generator);
    }
}
