/*
 * Gives derived objects guarded access to one reader-writer lock shared by every instance of every
 * subclass, since both locks are static. Each Enter method refuses to proceed once the object is
 * marked disposed, and otherwise returns an AutoLock obtained from the shared lock.
 */
using DalteTor.Net.Patterns;
using System;
using System.Threading;

namespace DalteTor.Net.BaseTypes
{
    public abstract class InteropSyncBase
    {
        protected bool IsDisposed { get; set; }

        private static readonly ReaderWriterLockSlim _commonInitializeLock = new ReaderWriterLockSlim();
        private static readonly object _commonDisposeLock = new object();

        protected static ReaderWriterLockSlim CommonInitializeLock { get { return _commonInitializeLock; } }
        internal static object CommonDisposeLock { get { return _commonDisposeLock; } }

        protected AutoLock EnterReadLock()
        {
            AutoLock readLock;

            // The disposed check and the lock acquisition happen together under the shared dispose
            // lock, so no other code holding that lock can run between them.
            lock (CommonDisposeLock)
            {

                // Throws ObjectDisposedException naming the runtime type.
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().ToString());
                }

                readLock = CommonInitializeLock.EnterReadLockAuto();
            }

            return readLock;
        }

        protected AutoLock EnterUpgradeableReadLock()
        {
            AutoLock readLock;

            lock (CommonDisposeLock)
            {

                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().ToString());
                }

                readLock = CommonInitializeLock.EnterUpgradeableReadLockAuto();
            }

            return readLock;
        }

        protected AutoLock EnterWriteLock()
        {
            AutoLock writeLock;

            lock (CommonDisposeLock)
            {

                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().ToString());
                }

                writeLock = CommonInitializeLock.EnterWriteLockAuto();
            }

            return writeLock;
        }
    }
}
