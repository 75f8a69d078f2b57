/*
 * Holds one mode of a ReaderWriterLockSlim and leaves it on Dispose, so that a using block
 * releases the lock however it ends. UpgradeToWrite enters write mode from an upgradeable read.
 */
using System;
using System.Threading;

namespace DalteTor.Net.Patterns
{
    /// <summary>
    /// Each instance stands for exactly one entry into the lock, and the constructor blocks until
    /// that entry succeeds.
    /// </summary>
    public class AutoLock : IDisposable
    {
        internal enum Mode
        {
            Read,
            UpgradeableRead,
            Write
        }

        private readonly ReaderWriterLockSlim _lock;
        private readonly Mode _mode;
        /// <summary>
        /// Stays 0 until the first Dispose sets it to 1; Interlocked.Exchange lets only that first
        /// call exit the lock, even if Dispose runs again or on several threads.
        /// </summary>
        private int _isDisposed;

        internal AutoLock(ReaderWriterLockSlim rwLock, Mode mode)
        {
            _lock = rwLock;
            _mode = mode;
            switch (mode)
            {
                case Mode.Read:
                    rwLock.EnterReadLock();
                    break;
                case Mode.UpgradeableRead:
                    rwLock.EnterUpgradeableReadLock();
                    break;
                // Mode.Write and any other value both enter write mode.
                default:
                    rwLock.EnterWriteLock();
                    break;
            }
        }

        /// <summary>
        /// Returns a separate lock object while this one keeps its upgradeable read, so the write
        /// lock has to be disposed before this one. Called on a plain Read lock, a
        /// ReaderWriterLockSlim without recursion support throws.
        /// </summary>
        public AutoLock UpgradeToWrite()
        {
            return new AutoLock(_lock, Mode.Write);
        }

        public void Dispose()
        {
            // ReaderWriterLockSlim requires the exit to happen on the thread that entered.
            if (Interlocked.Exchange(ref _isDisposed, 1) != 0)
            {
                return;
            }
            switch (_mode)
            {
                case Mode.Read:
                    _lock.ExitReadLock();
                    break;
                case Mode.UpgradeableRead:
                    _lock.ExitUpgradeableReadLock();
                    break;
                default:
                    _lock.ExitWriteLock();
                    break;
            }
        }
    }

    public static class AutoLockExtensions
    {
        public static AutoLock EnterReadLockAuto(this ReaderWriterLockSlim rwLock)
        {
            return new AutoLock(rwLock, AutoLock.Mode.Read);
        }

        public static AutoLock EnterUpgradeableReadLockAuto(this ReaderWriterLockSlim rwLock)
        {
            return new AutoLock(rwLock, AutoLock.Mode.UpgradeableRead);
        }

        public static AutoLock EnterWriteLockAuto(this ReaderWriterLockSlim rwLock)
        {
            return new AutoLock(rwLock, AutoLock.Mode.Write);
        }
    }
}
