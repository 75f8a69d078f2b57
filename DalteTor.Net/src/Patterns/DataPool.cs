/*
 * A fixed number of reusable entries shared between the thread that writes frames and the threads
 * that open and dispose them. The writer checks out the oldest entry that no open frame holds,
 * fills it, and checks it back in under its key as the newest. Readers lock a published entry by
 * key, which counts one more holder until they unlock it.
 */
using System.Collections.Generic;
using System.Threading;

namespace DalteTor.Net.Patterns
{
    public class DataPool<K, V>
    {
        public class Entry
        {
            public K Key { get; set; }
            public V Value { get; set; }

            internal int Holders;
            internal bool Published;
            internal bool Writing;
            internal long Age;
        }

        private readonly Entry[] _entries;
        private readonly object _sync = new object();
        private long _age;

        public DataPool(int poolDepth)
        {
            _entries = new Entry[poolDepth];
            for (int i = 0; i < poolDepth; i++)
            {
                _entries[i] = new Entry();
            }
        }

        /// <summary>
        /// Waits while every entry is held by an open frame or being written.
        /// </summary>
        public Entry CheckOutFreeEntryForUpdate()
        {
            lock (_sync)
            {
                while (true)
                {
                    Entry oldest = null;
                    foreach (Entry entry in _entries)
                    {
                        if (entry.Holders == 0 && !entry.Writing && (oldest == null || entry.Age < oldest.Age))
                        {
                            oldest = entry;
                        }
                    }

                    if (oldest != null)
                    {
                        oldest.Published = false;
                        oldest.Writing = true;
                        return oldest;
                    }

                    Monitor.Wait(_sync);
                }
            }
        }

        public void CheckInEntryForUpdate(Entry entry)
        {
            lock (_sync)
            {
                entry.Age = ++_age;
                entry.Writing = false;
                entry.Published = true;
                Monitor.PulseAll(_sync);
            }
        }

        public bool TryLockEntry(K key, out Entry entry)
        {
            lock (_sync)
            {
                entry = null;
                foreach (Entry candidate in _entries)
                {
                    if (candidate.Published && EqualityComparer<K>.Default.Equals(candidate.Key, key) &&
                        (entry == null || candidate.Age > entry.Age))
                    {
                        entry = candidate;
                    }
                }

                if (entry == null)
                {
                    return false;
                }

                entry.Holders++;
                return true;
            }
        }

        public void UnlockEntry(Entry entry)
        {
            if (entry == null)
            {
                return;
            }

            lock (_sync)
            {
                if (entry.Holders > 0)
                {
                    entry.Holders--;
                }
                Monitor.PulseAll(_sync);
            }
        }
    }
}
