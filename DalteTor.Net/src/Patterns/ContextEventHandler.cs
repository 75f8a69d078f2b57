/*
 * A list of event handlers, each called on the SynchronizationContext that was current when it
 * was added (posted or sent, as chosen), or directly on the invoking thread where there was none.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace DalteTor.Net.Patterns
{
    /// <summary>
    /// Handlers are stored with their captured context in the order they were added, and Invoke
    /// calls them in that order.
    /// </summary>
    public class ContextEventHandler<T> : IDisposable
    {
        public enum ContextSynchronizationMethod
        {
            Send,
            Post
        }

        private readonly ContextSynchronizationMethod _method;
        private readonly List<KeyValuePair<EventHandler<T>, SynchronizationContext>> _handlers =
            new List<KeyValuePair<EventHandler<T>, SynchronizationContext>>();

        /// <summary>
        /// Send is the default, so Invoke waits until each handler that has a context has run
        /// there.
        /// </summary>
        public ContextEventHandler() : this(ContextSynchronizationMethod.Send)
        {
        }

        public ContextEventHandler(ContextSynchronizationMethod method)
        {
            _method = method;
        }

        public bool HasHandlers
        {
            get { lock (_handlers) { return _handlers.Count > 0; } }
        }

        public void AddHandler(EventHandler<T> handler)
        {
            // A null handler is dropped without an error.
            if (handler == null)
            {
                return;
            }
            lock (_handlers)
            {
                // Adding the same handler twice stores two entries, and both run on each Invoke.
                _handlers.Add(new KeyValuePair<EventHandler<T>, SynchronizationContext>(handler, SynchronizationContext.Current));
            }
        }

        public void RemoveHandler(EventHandler<T> handler)
        {
            lock (_handlers)
            {
                // Delegates are compared by equality, so an equal delegate created separately also
                // matches. Only the most recent matching entry is removed: add twice and remove
                // once leaves one. An unknown handler changes nothing.
                int index = _handlers.FindLastIndex(pair => pair.Key == handler);
                if (index >= 0)
                {
                    _handlers.RemoveAt(index);
                }
            }
        }

        public void Invoke(object sender, T args)
        {
            KeyValuePair<EventHandler<T>, SynchronizationContext>[] handlers;
            lock (_handlers)
            {
                // Handlers run on a copy taken under the lock, so they may add or remove handlers
                // without deadlock; such changes apply from the next Invoke.
                handlers = _handlers.ToArray();
            }

            foreach (var pair in handlers)
            {
                EventHandler<T> handler = pair.Key;
                if (pair.Value == null)
                {
                    // No context was captured, so the handler runs on the invoking thread, and an
                    // exception from it skips the handlers after it.
                    handler(sender, args);
                }
                else if (_method == ContextSynchronizationMethod.Post)
                {
                    // Post returns at once and the handler runs later on its context, with sender
                    // and args captured by the lambda.
                    pair.Value.Post(state => handler(sender, args), null);
                }
                else
                {
                    pair.Value.Send(state => handler(sender, args), null);
                }
            }
        }

        public void Dispose()
        {
            lock (_handlers)
            {
                // After Dispose the handler list is empty but still usable, and an Invoke already
                // past its copy still calls the old handlers.
                _handlers.Clear();
            }
        }
    }
}
