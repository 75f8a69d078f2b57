/*
 * Base for frames that each hold a locked entry from their stream's data pool for as long as the
 * frame is alive. Dispose returns the entry to the pool, guarded by an interlocked flag so that
 * repeated or concurrent calls unlock it only once; the finalizer path does not unlock.
 */
using System;
using System.Threading;
using DalteTor.Net.Patterns;

namespace DalteTor.Net.BaseTypes
{
    public abstract class FrameBase<K, V> : IFrame<K, V>, IDisposable
    {

        protected IStream<K, V> _stream;

        protected DataPool<K, V>.Entry DataEntry { get; private set; }

        private readonly object _dataAccessLock = new object();

        public IStream<K, V> Stream
        {
            get { return _stream; }
        }

        public K FrameKey { get; private set; }

        public long Timestamp { get; private set; }

        protected FrameBase(StreamBase<K, V> stream, K frameKey, long timestamp, DataPool<K, V>.Entry data)
        {
            _stream = stream;
            FrameKey = frameKey;
            Timestamp = timestamp;
            DataEntry = data;
        }

        private int _isDisposed;

        public void Dispose()
        {
            if (Interlocked.Exchange(ref _isDisposed, 1) == 0)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        ~FrameBase()
        {
            Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (_dataAccessLock)
                {
                    // Unlocking lets the pool reuse the entry. After this, DataEntry is null, so
                    // reading the frame's data after disposal fails.
                    Stream.UnlockEntry(DataEntry);
                    DataEntry = null;
                }
            }
        }
    }
}
