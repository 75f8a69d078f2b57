/*
 * Common stream state: a fixed-depth data pool keyed by frame key, an enabled flag, a signaled
 * flag and a manual-reset event for the next frame. Producers write into the pool through
 * subclasses, while frames lock and unlock individual entries through LockEntry and UnlockEntry.
 */
using DalteTor.Net.Patterns;
using System.Threading;

namespace DalteTor.Net.BaseTypes
{
    public abstract class StreamBase<K, V> : InteropSyncBase, IStream<K,V>, IPollableStream, IPushingStream, IStream
    {
        private bool _isEnabled;

        private IGenerator _engine;

        private readonly DataPool<K, V> _dataPool;

        private readonly ManualResetEvent _nextFrameEvent;

        public abstract void Enable();
        public abstract void Disable();
        
        protected DataPool<K, V> DataPool { get { return _dataPool; } }
        
        public ManualResetEvent NextFrameEvent { get { return _nextFrameEvent; } }
        
        public bool IsEnabled 
        { 
            get{return _isEnabled;}
            protected set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                }
            }
        }

        public bool IsSignaled { get; set; }

        public StreamBase(IGenerator main, int poolDepth )
        {
            _engine = main;
            _dataPool = new DataPool<K,V>(poolDepth);
            _isEnabled = false;
            _nextFrameEvent = new ManualResetEvent(false);
        }

        /// <summary>
        /// Returns whatever TryLockEntry places in its out value and ignores the success flag;
        /// callers in these files treat null as meaning there is no lockable entry for that key.
        /// </summary>
        public DataPool<K, V>.Entry LockEntry(K frameKey)
        {
            DataPool<K, V>.Entry entry;
            DataPool.TryLockEntry(frameKey, out entry);
            return entry;
        }

        public void UnlockEntry(DataPool<K,V>.Entry entry)
        {
            DataPool.UnlockEntry(entry);
        }

        internal void Dispose()
        {
            if (NextFrameEvent != null)
            {
                NextFrameEvent.Close();
            }
        }

        /// <summary>
        /// Read from the generator on each access.
        /// </summary>
        internal int ClientID { get { return _engine.ClientID; } }
    }
}
