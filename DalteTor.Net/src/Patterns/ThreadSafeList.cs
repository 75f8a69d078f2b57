/*
 * A list whose adds, indexed reads and enumeration run under one lock; foreach walks a snapshot,
 * so the list may change while it is being walked.
 */
using System.Collections;
using System.Collections.Generic;

namespace DalteTor.Net.Patterns
{
    public class ThreadSafeList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public void Add(T item)
        {
            lock (_items)
            {
                _items.Add(item);
            }
        }

        public T this[int index]
        {
            get { lock (_items) { return _items[index]; } }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (_items)
            {
                return ((IEnumerable<T>)_items.ToArray()).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
