using System;
using DalteTor.Net.Exceptions;
using DalteTor.Net.Interop;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Patterns;

namespace DalteTor.Net.BaseTypes
{
    internal abstract class StreamerBase<S, V, T> : IStreamer<FrameKey>
         where S : IStream<FrameKey, V> //S - raw stream
         where T : FrameReadyEventArgsBase<S, FrameKey, V>
    {
        private readonly StreamBase<FrameKey, V> _stream;
        private readonly ContextEventHandler<T> _handler;
        private readonly FrameStateHelper<S, V, T> _frameHelper;
        public bool HasInternalInvocations { get; set; }

        public bool HasInvocations { get { return _handler.HasHandlers || HasInternalInvocations; } }
        public IStream Stream { get { return _stream; } }

        public ContextEventHandler<T> Handler { get { return _handler; } }

        public IFrameStateHelper<FrameKey> FrameHelper { get { return _frameHelper; } }

        public uint RemainingFrames { get; set; }

        public StreamerBase(StreamBase<FrameKey, V> stream, ContextEventHandler<T> contextHandler)
        {
            _stream = stream;
            _handler = contextHandler;
            _frameHelper = new FrameStateHelper<S, V, T>(contextHandler, this);
        }

        public abstract bool FetchFrame();

        protected abstract class FrameStateHelper<TS, TV>
            : IFrameStateHelper<FrameKey> where TS : IStream<FrameKey, TV>
        {
            /// <summary>
            /// Gets a value which indicates the most recent timestamp used by FrameStateHelper internally.
            /// </summary>
            public long MostRecentTimestamp { get; protected set; }

            /// <summary>
            /// Gets the most recent frame key used by this FrameStateHelper. 
            /// </summary>
            public FrameKey MostRecentFrameKey { get; protected set; }

            /// <summary>
            /// Gets a value indicating whether this instance has args.
            /// </summary>
            public abstract bool HasArgs { get; }

            /// <summary>
            /// Gets a value indicating whether this instance has listeners.
            /// </summary>
            public abstract bool HasListeners { get; }

            /// <summary>
            /// Gets a value indicaitng if this object is ready to accept SetArgs.
            /// </summary>
            public bool IsReadyForSetArgs
            {
                get { return !HasArgs || HaveDispatchedEvent; }
            }

            /// <summary>
            /// Gets a value indicating whether an event was dispatched since the last time SetArgs was called.
            /// Resets whenever SetArgs is called.
            /// </summary>
            public bool HaveDispatchedEvent { get; protected set; }

            /// <summary>
            /// Sets the args for the event instance.
            /// </summary>
            /// <param name="args">The args to set.</param>
            public abstract void SetArgs(FrameReadyEventArgsBase<TS, FrameKey, TV> args);

            /// <summary>
            /// Zeros out the internal arg instance and returns it in a single operation.
            /// Use this to clean up all resources and references associated with this object.
            /// (If there is still a living reference to the args outside this object, this method won't help).
            /// </summary>
            /// <returns> The EventArgs contained in internal to this helper OR null if args were not already set.</returns>
            public abstract System.EventArgs ResetAndReturnArgs();

            /// <summary>
            /// Decides if the object wrapped by this helper is a candidate for Invoke().
            /// </summary>
            /// <param name="earliestTimestampSoFar">The timestamp to test against us.</param>
            /// <param name="earliestFrameKeySoFar">The framekey to test against us.</param>
            /// <returns>True if this IFriendlyStreamer is a candidate for dispatching its event when we call Invoke(). False otherwise.</returns>
            public bool IsCandidateForInvoke(long earliestTimestampSoFar, FrameKey earliestFrameKeySoFar)
            {
                return HasArgs && HaveDispatchedEvent == false &&
                        (MostRecentTimestamp == earliestTimestampSoFar // if timestamp is equal...
                            && MostRecentFrameKey.FrameNumberKey < earliestFrameKeySoFar.FrameNumberKey // ...and framenumber is earlier...
                            || MostRecentTimestamp < earliestTimestampSoFar); // OR if timestamp is simply earlier...
            }

            /// <summary>
            /// Invokes this object.
            /// </summary>
            /// <param name="sender">The sender.</param>
            public abstract void Invoke(IGenerator sender);
        }

        /// <summary>
        /// Stateful way to use an ContextEventHandler.
        /// </summary>
        protected class FrameStateHelper<TS, TV, TT>
            : FrameStateHelper<TS, TV> where TS : IStream<FrameKey, TV> where TT : FrameReadyEventArgsBase<TS, FrameKey, TV>
        {
            private readonly ContextEventHandler<TT> _handler;
            private TT _args;
            private readonly StreamerBase<S,V,T> _streamerBase;
            /// <summary>
            /// Gets a value indicating whether this instance has args.
            /// </summary>
            public override bool HasArgs
            {
                get { return _args != null; }
            }

            /// <summary>
            /// Gets a value indicating whether this instance has listeners.
            /// </summary>
            public override bool HasListeners
            {
                get { return _handler.HasHandlers || _streamerBase.HasInternalInvocations; }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="FrameStateHelper{TS, TV, TT}"/> class.
            /// </summary>
            /// <param name="contextHandler">
            /// The context handler.
            /// </param>
            /// <param name="streamerBase"></param>
            public FrameStateHelper(ContextEventHandler<TT> contextHandler, StreamerBase<S, V, T> streamerBase)
            {
                _handler = contextHandler;
                _streamerBase = streamerBase;
            }
            
            /// <summary>
            /// Sets the args for the event instance.
            /// </summary>
            /// <param name="args">The args to set.</param>
            public override void SetArgs(FrameReadyEventArgsBase<TS, FrameKey, TV> args)
            {
                _args = (TT)args;
                MostRecentFrameKey = args.FrameKey;
                MostRecentTimestamp = args.Timestamp;
                HaveDispatchedEvent = false;
            }

            /// <summary>
            /// Zeros out the internal arg instance and returns it in a single operation.
            /// Use this to clean up all resources and references associated with this object.
            /// (If there is still a living reference to the args outside this object, this method won't help).
            /// </summary>
            /// <returns>The EventArgs contained in internal to this helper OR null if args were not already set.</returns>
            public override System.EventArgs ResetAndReturnArgs()
            {
                TT temp = _args;
                _args = null;
                HaveDispatchedEvent = false;
                MostRecentTimestamp = 0;
                MostRecentFrameKey = FrameKey.Invalid;
                return temp;
            }

            /// <summary>
            /// Invokes this object.
            /// </summary>
            /// <param name="sender">The sender.</param>
            public override void Invoke(IGenerator sender)
            {
                if (HasListeners)
                {
                    _handler.Invoke(sender, _args);
                }

                HaveDispatchedEvent = true;
            }

        }
    }
}
