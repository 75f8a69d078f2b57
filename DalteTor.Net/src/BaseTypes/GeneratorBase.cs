/*
 * Drives the native tracking engine through its life cycle and turns its frames into managed
 * events. Initialize and Shutdown start and stop the engine under an upgradeable lock, moving the
 * generator between Idle and Initialized. Start, Stop and Reset switch tracking and set Started,
 * Initialized or Resumed, and each of these public calls then raises GeneratorStateChanged.
 * Starting the engine also starts one background thread. In push mode the engine's callbacks set
 * per-stream events that the thread waits on; in poll mode the thread wakes on a fixed interval
 * and pulls frames itself. Either way it fetches frames, raises the per-stream events and then
 * AllFramesReady, until InternalShutdown signals its kill event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DalteTor.Net.Patterns;
using DalteTor.Net.Exceptions;
using DalteTor.Net.Interop.Manager;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.ColorImage;
using DalteTor.Net.AllFrames;

namespace DalteTor.Net.BaseTypes
{
    /// <summary>
    /// Generator base class.
    /// </summary>
    public abstract class GeneratorBase : InteropSyncBase, IGenerator
    {
        /// <summary>
        /// Generator's state values.
        /// </summary>
        public enum GeneratorState
        {
            /// <summary> 
            /// Generator has shutdown.
            /// </summary>
            Idle,
            /// <summary> 
            /// Generator has been initialized.
            /// </summary>
            Initialized,
            /// <summary> 
            /// Generator has been resumed until next SDK iteration. (skeleton tracking not started) 
            /// </summary>
            Resumed,
            /// <summary> 
            /// Generator has been resumed for good. all streams are produced.
            /// </summary>
            Started
        }

        /// <summary>
        /// Generator's state. changed when managed or SDK methods are called.
        /// </summary>
        protected GeneratorState _state = GeneratorState.Idle;
        /// <summary>
        /// Milliseconds the polling thread sleeps before each pass, so with nothing pending it
        /// checks the engine at most about 50 times a second.
        /// </summary>
        private const Int32 POLLING_INTERVAL = 20;
        /// <summary>
        /// Fixed positions in _streamers. The constructor puts the colour streamer at index 0, and
        /// these three are read as the data, gesture and exercise streamers. Those streamers must
        /// therefore be in the list in this order before the engine starts or a callback arrives.
        /// </summary>
        private const Int32 DATA_STREAMER_INDEX = 1;
        private const Int32 GESTURE_STREAMER_INDEX = 2;
        private const Int32 EXERCISE_STREAMER_INDEX = 3;

        /// <summary>
        /// Created on every engine start and handed to the background thread, which disposes it
        /// when it exits. InternalShutdown only signals it and then drops this reference.
        /// </summary>
        private ManualResetEvent _hKillThread;
        private Thread _thread;
        /// <summary>
        /// Delegates passed to Client.RegisterManaged; they receive handlers only under the push
        /// policy. Keeping them in fields keeps those delegate instances referenced by the
        /// generator.
        /// </summary>
        private Service.ManagedCallbackDelegate _skeletonCallback;
        private Service.ManagedCallbackDelegate _rawImageCallback;
        private Service.ManagedCallbackDelegate _exerciseCallback;
        private Service.ManagedCallbackDelegate _gesturesCallback;
        private readonly ColorImageStreamer _colorImageStreamer;
        /// <summary>
        /// Kept outside _streamers, so the per-stream loops never touch it. Both thread procedures
        /// handle it last, after the individual streams.
        /// </summary>
        readonly internal AllFramesStreamer _allFramesStreamer;
        private readonly ThreadSafeList<IStreamer<FrameKey>> _streamers;
        /// <summary>
        /// Filled in by Client.RegisterManaged and passed back to Client.UnRegister on shutdown.
        /// </summary>
        private Int32 _clientID;
        private StateChangedDelegate _generatorStateChangedInvoker;

        /// <summary>
        /// Updates the streamers' internal invocation state after handlers were added or removed.
        /// </summary>
        protected abstract void UpdateStreamerInternalInvocations();
        
        internal ColorImageStreamer ColorImageStreamer { get { return _colorImageStreamer; } }
        internal ThreadSafeList<IStreamer<FrameKey>> Streamers { get { return _streamers; } }

        /// <summary>
        /// Gets identifier for pull generator.
        /// </summary>
        public int ClientID { get { return _clientID; } }

        /// <summary>
        /// Hints the SDK to signal events even if the underlying sensor is a registration_frame_tracker.
        /// </summary>
        public Boolean IgnoreTrackedFrames { get; set; }

        /// <summary>
        /// Interop generator entry point. Initializes all internal streamers.
        /// </summary>
        protected GeneratorBase()
        {
            _state = GeneratorState.Idle;

            _streamers = new ThreadSafeList<IStreamer<FrameKey>>();
            // Adding the colour streamer first puts it at index 0, which is why the other streamer
            // indices start at 1.
            _colorImageStreamer = new ColorImageStreamer(this);
            Streamers.Add(_colorImageStreamer);
            _allFramesStreamer = new AllFramesStreamer(this);
            IgnoreTrackedFrames = false;
        }

        /// <summary>
        /// Inner initialize logic.
        /// </summary>
        virtual protected void Init()
        {
            // Reads the resolution and format from the colour stream. Initialize must therefore
            // update that stream before starting the engine, and the native call gets an
            // SImageInfo built from it, passed by reference.
            SImageInfo ii = new SImageInfo((_colorImageStreamer.Stream as IImageStream).StreamImageInfo);
            EngineErrorHandler.Handle(Service.Init(ref ii, null), "Service connection initialization failed.");
        }

        /// <summary>
        /// Push-mode callback. Its arguments are ignored; it only wakes the background thread by
        /// setting the data stream's next-frame event and marking the stream signalled. The
        /// exercise, gesture and image callbacks below follow the same pattern.
        /// </summary>
        private void OnSkeletonCallBack(System.UInt32 streamType, System.UInt32 frameId, System.UInt32 frameSize)
        {
            IStreamer<FrameKey> dataStreamer = _streamers[DATA_STREAMER_INDEX];
            dataStreamer.Stream.NextFrameEvent.Set();
            dataStreamer.Stream.IsSignaled = true;
        }

        private void OnExerciseCallBack(System.UInt32 streamType, System.UInt32 frameId, System.UInt32 frameSize)
        {
            IStreamer<FrameKey> exercisesStreamer = _streamers[EXERCISE_STREAMER_INDEX];
            exercisesStreamer.Stream.NextFrameEvent.Set();
            exercisesStreamer.Stream.IsSignaled = true;
        }

        private void OnGesturesCallBack(System.UInt32 streamType, System.UInt32 frameId, System.UInt32 frameSize)
        {
            IStreamer<FrameKey> gesturesStreamer = _streamers[GESTURE_STREAMER_INDEX];
            gesturesStreamer.Stream.NextFrameEvent.Set();
            gesturesStreamer.Stream.IsSignaled = true;
        }

        /// <summary>
        /// The colour stream is reached through its field rather than by index.
        /// </summary>
        private void OnRawImageCallBack(System.UInt32 streamType, System.UInt32 frameId, System.UInt32 frameSize)
        {
            IStreamer<FrameKey> imageStreamer = _colorImageStreamer;
            imageStreamer.Stream.NextFrameEvent.Set();
            imageStreamer.Stream.IsSignaled = true;
        }
        
        /// <summary>
        /// Starts or stops the engine. Enabling does nothing unless the state is Idle, so a second
        /// Initialize leaves the running engine and thread untouched. Disabling always runs
        /// InternalShutdown, whatever the state. streamingPolicy is read only when enabling.
        /// </summary>
        private void RequestEngineRunning(Boolean enable, StreamingPolicy streamingPolicy)
        {
            using (AutoLock readLockOwner = EnterUpgradeableReadLock())
            {
                if (enable)
                {
                    if (GeneratorState.Idle.Equals(_state))
                    {
                        using (readLockOwner.UpgradeToWrite())
                        {
                            //Shortcoming: during the following statement, access to event accessors and Dispose is not Thread-safe.

                            // lock the state barrier and verify _state variable is coherent.

                            try
                            {
                                // Only a GenericEngineErrorException from Init triggers a shutdown
                                // before rethrowing. Other engine exceptions leave the method
                                // directly, with the state still Idle and no thread started.
                                Init();
                            }
                            catch (GenericEngineErrorException)
                            {
                                InternalShutdown();
                                throw;
                            }

                            // A fresh kill event for every start, because InternalShutdown clears
                            // the field after signalling the previous one.
                            _hKillThread = new ManualResetEvent(false);

                            // test the streaming policy
                            if (StreamingPolicy.PUSH.Equals(streamingPolicy))
                            {
                                // start the background handling thread
                                _thread = new Thread(MainBackgroundThreadProc);
                                // Callbacks are attached only in push mode. In poll mode these
                                // handlers are not added, and the polling thread fetches frames on
                                // its own.
                                _skeletonCallback += OnSkeletonCallBack;
                                _rawImageCallback += OnRawImageCallBack;
                                _exerciseCallback += OnExerciseCallBack;
                                _gesturesCallback += OnGesturesCallBack;
                            }
                            else
                            {
                                // initialize in POLL mode
                                _thread = new Thread(MainPollingBackgroundThreadProc);
                            }
                            
                            //register the streamer callbacks
                            try
                            {
                                EngineErrorHandler.Handle(Client.RegisterManaged(_rawImageCallback, _skeletonCallback, _exerciseCallback, _gesturesCallback, ref _clientID), "Attempt to register caching callback failed");
                            }
                            catch
                            {
                                // Closes the service Init opened; the thread never started, so no
                                // Shutdown is left to join it.
                                _thread = null;
                                InternalShutdown();
                                throw;
                            }

                            _thread.Name = String.Format("Background {0} Thread", GetType().ToString());
                            _thread.IsBackground = true; // thread dies with the program
                            // The thread receives the kill event as its argument and disposes it
                            // on exit; the generator only signals it.
                            _thread.Start(_hKillThread); // start the thread

                            // update state to Initialized
                            _state = GeneratorState.Initialized;
                        }
                    }                    
                }
                else
                {
                    using (readLockOwner.UpgradeToWrite())
                    {
                        // lock the thread and verify _state variable is coherent.
                        InternalShutdown();
                    }
                }
            }

            // generator runnability is never being modified from within a lock. this avoids a dead lock deterministically.
            if (!enable && _thread != null)
            {
                // Reached only when stopping, after the lock scope has ended. The push thread
                // wakes as soon as the kill event is set because it waits on it. The polling
                // thread notices the event only at the top of a pass, after finishing its current
                // sleep and drain.
                _thread.Join(); // will wait until thread finishes
                _thread = null;
            }
        }

        /// <summary>
        /// Runs with the write lock held. The state goes to Idle and every stream is disabled
        /// before any engine call, so the generator already reads as uninitialised even if a later
        /// call throws.
        /// </summary>
        private void InternalShutdown()
        {
            //coupling the state
            _state = GeneratorState.Idle;

            // telling all streamers the devices is about to shut down
            foreach (IStreamer<FrameKey> streamer in _streamers)
            {
                streamer.Stream.Disable();
            }

            try
            {
                try
                {
                    try
                    {
                        // An unregister failure is swallowed so that Service.Close still runs, and
                        // only Close's own error can reach the caller.
                        EngineErrorHandler.Handle(Client.UnRegister(this.ClientID), "Attempt to un-register caching callback failed");
                    }
                    catch
                    {
                    }

                }
                finally
                {
                    //shut down hardware
                    EngineErrorHandler.Handle(Service.Close(), "Service connection closing failed.");
                }
            }
            finally
            {
                // Signalled in the outermost finally, so the background thread is told to exit
                // even when closing the service throws. The null check covers shutdowns with no
                // thread running, such as a failed first Init or a Shutdown while Idle.
                if (_hKillThread != null)
                {
                    _hKillThread.Set(); // kill the thread
                    _hKillThread = null;
                }
            }
        }

        /// <summary>
        /// Does not check the current state: Start and Stop call into the engine even when Idle,
        /// and the engine's reply, through EngineErrorHandler, decides whether they fail. The state
        /// changes only after an OK result, because Handle throws first.
        /// </summary>
        private void RequestEngineTracking(Boolean enable)
        {
            using (AutoLock readLockOwner = EnterUpgradeableReadLock())
            {
                if (enable)
                {
                    using (readLockOwner.UpgradeToWrite())
                    {
                        EngineErrorHandler.Handle(Service.Start(), "Attempt to acquire tracking failed.");
                        // modify the state
                        _state = GeneratorState.Started;
                    }
                }
                else
                {
                    using (readLockOwner.UpgradeToWrite())
                    {
                        EngineErrorHandler.Handle(Service.Stop(), "Attempt to stop tracking failed.");
                        // modify the state
                        _state = GeneratorState.Initialized;
                    }
                }
            }
        }

        public event EventHandler<ColorImageFrameReadyEventArgs> ColorImageFrameReady
        {
            add 
            { 
                _colorImageStreamer.Handler.AddHandler(value);
                // After every add or remove, the derived class updates the streamers' invocation
                // state. The background threads rely on HasInvocations from that state to choose
                // which streams to wait on and whether to build combined frames.
                UpdateStreamerInternalInvocations(); 
            }
            remove
            { 
                _colorImageStreamer.Handler.RemoveHandler(value);
                UpdateStreamerInternalInvocations();
            }
        }

        // ReSharper disable RedundantPropertyDefinition
        /// <summary>
        /// Determines whether the generator has been initialized.
        /// </summary>
        public Boolean IsInitialized
        {
            get
            {
                // Any state other than Idle counts, so Resumed and Started both report true.
                return GeneratorState.Initialized.Equals(_state) || 
                       GeneratorState.Resumed.Equals(_state) ||
                       GeneratorState.Started.Equals(_state);
            }
        }
        // ReSharper restore RedundantPropertyDefinition

        public void Initialize(PlatformType platformType)
        {
            // Default image settings when none are given: 640x480 in RGB888.
            var imgInfo = new ImageInfo(ImageResolution.Resolution640x480, ImageInfo.ImageFormat.RGB888);
            Initialize(platformType, imgInfo);
        }

        public void Initialize(PlatformType platformType, ImageInfo imageInfo)
        {
            // starting image stream with a specific resolution and ImageFormat
            _colorImageStreamer.UpdateImageAndFrameSize(imageInfo);
            // The platform is stored on the shared Properties singleton before the engine starts.
            SingletonBase<Properties>.Instance.Platform = platformType;

            // When the state is not Idle this call does nothing, yet the notification below still
            // fires with the unchanged state.
            RequestEngineRunning(true, RuntimeProperties.StreamingPolicy);
            NotifyStateChanged();
        }
        
        public void Shutdown()
        {
            // The policy argument is ignored when disabling.
            RequestEngineRunning(false, StreamingPolicy.PUSH);
            NotifyStateChanged();
        }
        
        public event EventHandler<AllFramesReadyEventArgs> AllFramesReady
        {
            add
            {
                _allFramesStreamer.Handler.AddHandler(value);
                UpdateStreamerInternalInvocations();
            }
            remove
            {
                _allFramesStreamer.Handler.RemoveHandler(value);
                UpdateStreamerInternalInvocations();
            }
        }

        // ReSharper disable RedundantDelegateCreation
        public event StateChangedDelegate GeneratorStateChanged
        {
            add
            {
                // Subscriptions are combined into one multicast delegate, which NotifyStateChanged
                // calls with the state after each public transition.
                _generatorStateChangedInvoker += value;
            }
            remove
            {
                _generatorStateChangedInvoker -= value;
            }
        }
        // ReSharper restore RedundantDelegateCreation

        /// <summary>
        /// Background thread, the streamer's events are raised in this thread method.
        /// </summary>
        /// <param name="data">A <see cref="System.ManualResetEvent"/> used to stop this thread prematurely.</param>
        private void MainPollingBackgroundThreadProc(Object data)
        {
            // Thrown on the background thread itself, not to the caller of Initialize, so a
            // mismatch ends only the thread.
            if (!StreamingPolicy.POLL.Equals(RuntimeProperties.StreamingPolicy))
            {
                throw new GenericEngineErrorException("MainPollingBackgroundThreadProc called on StreamingPolicy not POLL. Was " + RuntimeProperties.StreamingPolicy);
            }

            // Disposes the kill event when the loop ends after InternalShutdown has set it.
            using (ManualResetEvent kill = (ManualResetEvent) data)
            {
                UInt32 remainingImgFrames = this._colorImageStreamer.RemainingFrames;
                UInt32 remainingDepthFrames = this.Streamers[DATA_STREAMER_INDEX].RemainingFrames;
                UInt32 remainingExerciseFrames = this.Streamers[EXERCISE_STREAMER_INDEX].RemainingFrames;
                UInt32 remainingGestureFrames = this.Streamers[GESTURE_STREAMER_INDEX].RemainingFrames;
                 
                while (true)
                {
                    if (kill.WaitOne(0))
                    {
                        break;
                    }

                    Thread.Sleep(POLLING_INTERVAL);

                    // Each pass gives every stream at least one fetch attempt. After that, each
                    // count becomes what its streamer reports as still waiting, or zero when the
                    // stream is disabled, not ready or not initialised.
                    remainingDepthFrames = 1;
                    remainingImgFrames = 1;
                    remainingExerciseFrames = 1;
                    remainingGestureFrames = 1;

                    var dataStreamer = this.Streamers[DATA_STREAMER_INDEX];
                    var exerciseStreamer = this.Streamers[EXERCISE_STREAMER_INDEX];
                    var gestureStreamer = this.Streamers[GESTURE_STREAMER_INDEX];

                    // Draining continues while the data or colour stream still reports frames. For
                    // example, if the data streamer reports 2 remaining after a fetch, two more
                    // rounds run before the thread sleeps again; the exercise and gesture counts
                    // do not extend the loop.
                    do
                    {
                        // Records whether a data frame was raised in this round; the combined
                        // AllFramesReady frame is attempted only then, so it follows the data
                        // stream's rate.
                        Boolean depthJustFetched = false;

                        if (_colorImageStreamer.Stream.IsEnabled && _colorImageStreamer.FrameHelper.IsReadyForSetArgs)
                        {
                            if (remainingImgFrames > 0)
                            {
                                try
                                {
                                    // Only a successful fetch raises the stream's event and clears
                                    // its signalled flag, while RemainingFrames is read either
                                    // way.
                                    if (_colorImageStreamer.FetchFrame())
                                    {
                                        _colorImageStreamer.FrameHelper.Invoke(this);
                                        _colorImageStreamer.Stream.IsSignaled = false;
                                    }
                                    remainingImgFrames = _colorImageStreamer.RemainingFrames;
                                }
                                catch (NotInitializedException)
                                {
                                    // NotInitializedException from a fetch is treated as nothing
                                    // left to read and ends draining this stream for the pass.
                                    remainingImgFrames = 0;
                                }
                            }
                        }
                        else
                        {
                            remainingImgFrames = 0;
                        }
                        if (dataStreamer.Stream.IsEnabled && dataStreamer.FrameHelper.IsReadyForSetArgs)
                        {
                            if (remainingDepthFrames > 0)
                            {
                                try
                                {
                                    if (dataStreamer.FetchFrame())
                                    {
                                        dataStreamer.FrameHelper.Invoke(this);
                                        dataStreamer.Stream.IsSignaled = false;
                                        depthJustFetched = true;
                                    }
                                    remainingDepthFrames = dataStreamer.RemainingFrames;
                                }
                                catch (NotInitializedException)
                                {
                                    remainingDepthFrames = 0;
                                }
                            }
                        }
                        else
                        {
                            remainingDepthFrames = 0;
                        }
                        if (exerciseStreamer.Stream.IsEnabled && exerciseStreamer.FrameHelper.IsReadyForSetArgs)
                        {
                            if (remainingExerciseFrames > 0)
                            {
                                try
                                {
                                    if (exerciseStreamer.FetchFrame())
                                    {
                                        exerciseStreamer.FrameHelper.Invoke(this);
                                        exerciseStreamer.Stream.IsSignaled = false;
                                    }
                                    remainingExerciseFrames = exerciseStreamer.RemainingFrames;
                                }
                                catch (NotInitializedException)
                                {
                                    remainingExerciseFrames = 0;
                                }
                            }
                        }
                        else
                        {
                            remainingExerciseFrames = 0;
                        }
                        if (gestureStreamer.Stream.IsEnabled && gestureStreamer.FrameHelper.IsReadyForSetArgs)
                        {
                            if (remainingGestureFrames > 0)
                            {
                                try
                                {
                                    if (gestureStreamer.FetchFrame())
                                    {
                                        gestureStreamer.FrameHelper.Invoke(this);
                                        gestureStreamer.Stream.IsSignaled = false;
                                    }
                                    remainingGestureFrames = gestureStreamer.RemainingFrames;
                                }
                                catch (NotInitializedException)
                                {
                                    remainingGestureFrames = 0;
                                }
                            }
                        }
                        else
                        {
                            remainingGestureFrames = 0;
                        }
                        if (this._allFramesStreamer.HasInvocations)
                        {
                            if (depthJustFetched)
                            {
                                if (_allFramesStreamer.FetchFrame())
                                {
                                    _allFramesStreamer.Handler.Invoke(this, _allFramesStreamer.FrameHelper.ResetAndReturnArgs() as AllFramesReadyEventArgs);
                                }
                                // The data stream having been fetched, the combined stream's
                                // signalled flag is cleared whether or not a combined frame was
                                // produced.
                                _allFramesStreamer.Stream.IsSignaled = false;
                            }
                        }
                    }
                    while (remainingDepthFrames > 0 || remainingImgFrames > 0);
                }
            }
        }

        /// <summary>
        /// Push-mode loop. Each pass it waits on the kill event plus the next-frame event of every
        /// enabled stream that has listeners. It then fetches from streams that signalled or still
        /// have frames queued, raises their events in an order chosen by frame timestamps, and
        /// finally tries AllFramesReady.
        /// </summary>
        private void MainBackgroundThreadProc(Object data)
        {
            using (ManualResetEvent kill = (ManualResetEvent)data)
            {
                List<System.Threading.WaitHandle> waitableEvents = new List<System.Threading.WaitHandle>();
                
                waitableEvents.Add(kill);

                Dictionary<IStream, Boolean> readyMap = new Dictionary<IStream, Boolean>();

                while (true)
                {
                    if (waitableEvents.Count > 1)
                    {
                        // Index 0 always holds the kill event. Trimming the rest and rebuilding
                        // each pass picks up streams that were enabled, disabled, or gained or
                        // lost listeners since the last wait.
                        waitableEvents.RemoveRange(1, waitableEvents.Count - 1);
                    }

                    foreach (IStreamer<FrameKey> streamer in _streamers)
                    {
                        // readyMap records which streams took part in this wait, so only those are
                        // fetched below.
                        readyMap[streamer.Stream] = false;
                        if (streamer.Stream != null && streamer.Stream.IsEnabled && streamer.HasInvocations)
                        {
                            waitableEvents.Add(streamer.Stream.NextFrameEvent);
                            readyMap[streamer.Stream] = true;
                        }
                    }

                    // The MAX_WAIT_MILLIS timeout (250 ms) lets the loop rebuild its wait list
                    // even when no event fires. WaitAny returns the lowest index among signalled
                    // handles, so the kill event at index 0 wins over a frame event set at the
                    // same moment.
                    Int32 signalledIndex = WaitHandle.WaitAny(waitableEvents.ToArray(), Constants.MAX_WAIT_MILLIS);
                    if (WaitHandle.WaitTimeout == signalledIndex)
                    {
                        // continue loop.
                    }
                    else if (kill.Equals(waitableEvents[signalledIndex]))
                    {
                        // quit. _hKillThread ManualResetEvent is inside waitableEvents so this check must go first.
                        break;
                    }
                    else
                    {
                        try
                        {
                            // fetch new frames and update ready frames.
                            if (readyMap[this._colorImageStreamer.Stream] && this._colorImageStreamer.FrameHelper.IsReadyForSetArgs)
                            {
                                // A stream is fetched if its event is set or its streamer still
                                // reports pending frames, so frames queued behind one signal do not
                                // wait for the next callback. The manual-reset event is then reset so
                                // the next wait blocks until the engine signals again.
                                if (this._colorImageStreamer.Stream.NextFrameEvent.WaitOne(0) || this._colorImageStreamer.RemainingFrames > 0)
                                {
                                    this._colorImageStreamer.FetchFrame();
                                    this._colorImageStreamer.Stream.NextFrameEvent.Reset();
                                }
                            }
                            // The data, gesture and exercise streams follow the same rule, each looked
                            // up by its fixed index.
                            IStreamer<FrameKey> dataStreamer = _streamers[DATA_STREAMER_INDEX];
                            if (readyMap[dataStreamer.Stream] && dataStreamer.FrameHelper.IsReadyForSetArgs)
                            {
                                if (dataStreamer.Stream.NextFrameEvent.WaitOne(0) || dataStreamer.RemainingFrames > 0)
                                {
                                    dataStreamer.FetchFrame();
                                    dataStreamer.Stream.NextFrameEvent.Reset();
                                }
                            }
                            IStreamer<FrameKey> gestureStreamer = _streamers[GESTURE_STREAMER_INDEX];
                            if (readyMap[gestureStreamer.Stream] && gestureStreamer.FrameHelper.IsReadyForSetArgs)
                            {
                                if (gestureStreamer.Stream.NextFrameEvent.WaitOne(0) || gestureStreamer.RemainingFrames > 0)
                                {
                                    gestureStreamer.FetchFrame();
                                    gestureStreamer.Stream.NextFrameEvent.Reset();
                                }
                            }
                            IStreamer<FrameKey> exerciseStreamer = _streamers[EXERCISE_STREAMER_INDEX];
                            if (readyMap[exerciseStreamer.Stream] && exerciseStreamer.FrameHelper.IsReadyForSetArgs)
                            {
                                if (exerciseStreamer.Stream.NextFrameEvent.WaitOne(0) || exerciseStreamer.RemainingFrames > 0)
                                {
                                    exerciseStreamer.FetchFrame();
                                    exerciseStreamer.Stream.NextFrameEvent.Reset();
                                }
                            }
                        }
                        catch (NotInitializedException)
                        {
                            // As in the polling loop: the engine was closed under a fetch by a
                            // shutdown, so nothing is left to read and the kill event follows.
                        }

                        // continue invoking until maximal timestamp is invoked.

                        Boolean hasInvokation = true;

                        while (hasInvokation)
                        {
                            // Bounds start at Int64.MaxValue so the first candidate can qualify.
                            // Each selected helper's timestamp and frame key then become the
                            // bounds the remaining streamers are compared against.
                            Int64 maxImageStream = Int64.MaxValue;
                            FrameKey maxFrameNumberKey = new FrameKey {FrameNumberKey = Int64.MaxValue};
                            IFrameStateHelper<FrameKey> selectedMaxHelper = null;

                            foreach (IStreamer<FrameKey> streamer in _streamers)
                            {
                                // test for most recent timestamps available.
                                IFrameStateHelper<FrameKey> tmpFrameHelper = streamer.FrameHelper;
                                if (tmpFrameHelper.IsCandidateForInvoke(maxImageStream, maxFrameNumberKey))
                                {
                                    maxImageStream = tmpFrameHelper.MostRecentTimestamp;
                                    maxFrameNumberKey = tmpFrameHelper.MostRecentFrameKey;
                                    selectedMaxHelper = tmpFrameHelper;
                                }
                            }

                            if (selectedMaxHelper != null)
                            {
                                // The chosen helper raises its event, and the outer loop runs
                                // again. It stops only when no helper reports itself a candidate,
                                // so it depends on Invoke leaving that helper no longer a
                                // candidate.
                                selectedMaxHelper.Invoke(this);
                            }
                            else
                            {
                                hasInvokation = false;
                            }
                        }
                        
                        // test pull AllFrames synchronous set of frames.
                        if (this._allFramesStreamer.HasInvocations)
                        {
                            // Tried on every pass woken by a frame event. The event is raised only
                            // when a combined frame was fetched, and the signalled flag is cleared
                            // either way.
                            Boolean fetch = this._allFramesStreamer.FetchFrame();
                            if (fetch)
                            {
                                this._allFramesStreamer.Handler.Invoke(this, this._allFramesStreamer.FrameHelper.ResetAndReturnArgs() as AllFramesReadyEventArgs);
                            }
                            this._allFramesStreamer.Stream.IsSignaled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reacquires tracking. IgnoreTrackedFrames is set before Service.Reset and put back to
        /// false only on failure, so it stays true after a successful reset. The state becomes
        /// Resumed only when Handle did not throw.
        /// </summary>
        public void Reset()
        {
            using (AutoLock readLockOwner = EnterUpgradeableReadLock())
            {
                DALTETOR_ERROR_e rc = DALTETOR_ERROR_e.DALTETOR_ERROR_OK;
                
                using(readLockOwner.UpgradeToWrite())
                {
                    IgnoreTrackedFrames = true;

                    rc = Service.Reset();
                    if (rc != DALTETOR_ERROR_e.DALTETOR_ERROR_OK)
                    {
                        IgnoreTrackedFrames = false;
                    }
                    EngineErrorHandler.Handle(rc, "Attempt to reacquire tracking failed.");
                    
                    // modify the state
                    _state = GeneratorState.Resumed;
                }
            }
            // Raised after the lock is released, with whatever state is current at that moment.
            NotifyStateChanged();
        }

        /// <summary>
        /// Starts the skeleton tracking.
        /// </summary>
        public void Start()
        {
            RequestEngineTracking(true);
            NotifyStateChanged();
        }

        /// <summary>
        /// Stops the skeleton tracking.
        /// </summary>
        public void Stop()
        {
            RequestEngineTracking(false);
            NotifyStateChanged();
        }

        // Raise the generator state changed event
        private void NotifyStateChanged()
        {
            // Copying to a local means a handler removed on another thread between the null check
            // and the call cannot leave a null delegate to invoke.
            StateChangedDelegate stateMulticast = _generatorStateChangedInvoker;
            if (stateMulticast != null)
            {
                stateMulticast(_state);
            }
        }

        /// <summary>
        /// Disposes the <see cref="GeneratorBase" />.
        /// </summary>
        public void Dispose()
        {
            // lock to prevent double dispose
            lock (CommonDisposeLock)
            {
                // the application may call Dispose() twice, we add a check for this.
                if (!IsDisposed)
                {
                    // The colour and combined event handlers are disposed before shutting down.
                    // Shutdown runs only when the engine is past Idle and raises
                    // GeneratorStateChanged as usual; it takes the shared lock itself, so it runs
                    // after the write-lock scope has ended. The shared lock is static and stays.
                    using (EnterWriteLock())
                    {
                        _allFramesStreamer.Handler.Dispose();
                        ColorImageStreamer.Handler.Dispose();
                    }
                    if (IsInitialized)
                    {
                        Shutdown();
                    }
                    IsDisposed = true;
                }
            }
        }

        /// <summary>
        /// Represents a delegate type for notifying generator state change.
        /// </summary>
        /// <param name="state"></param>
        public delegate void StateChangedDelegate(GeneratorState state);
    }
}
