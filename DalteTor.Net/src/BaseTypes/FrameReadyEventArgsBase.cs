/*
 * Base for frame-ready event args: a fixed stream, key and timestamp that identify pooled data,
 * plus a validity flag that subclasses clear when OpenFrame can no longer lock that data.
 */
using System;

namespace DalteTor.Net.BaseTypes
{
    public abstract class FrameReadyEventArgsBase<S, K, V> : EventArgs, IFrameReadyEventArgs<K, V> where S : IStream<K, V>
    {
        public abstract IFrame<K, V> OpenFrame();

        public S Stream { get; private set; }

        public K FrameKey { get; private set; }

        public long Timestamp { get; private set; }

        public bool IsValid { get; protected set; }

        protected FrameReadyEventArgsBase(S stream, K frameKey, long timestamp, bool isValid)
        {
            Stream = stream;
            FrameKey = frameKey;
            Timestamp = timestamp;
            IsValid = isValid;
        }
    }
}
