/*
 * Pulls gesture frames from the native client, decodes the packed gesture records into BaseGesture
 * subclasses and stores them in a GesturesStream. FetchFrame calls TryGetNextFrameInternalNoThrow,
 * which fills the reused _frame through GetGesturesFrame and reads timestamp, remaining count and
 * frame id. It then walks gesturesPtrArray to build one object per gesture, stores a dictionary
 * keyed by GesturesFrame.FIRST_SKELETON_ID, and publishes ready args. Decoding depends on a fixed
 * record layout in the native buffer, described at the parsing loop.
 */
using System;
using System.Collections.Generic;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Patterns;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Interop;
using DalteTor.Net.Exceptions;
using DalteTor.Net.ExtremeMotion.Gesture;
using DalteTor.Net.ExtremeMotion.Data;
using System.Runtime.InteropServices;

namespace DalteTor.Net.ExtremeMotion.Gesture
      
{
    internal class GesturesStreamer : StreamerBase<GesturesStream, Dictionary<int, BaseGesture[]>, GesturesFrameReadyEventArgs>
    {
        #region Fields

        private readonly GesturesStream _stream;
        private readonly GeneratorBase _generator;
        /// <summary>
        /// Native gestures frame passed by ref to GetGesturesFrame and decoded after each
        /// successful call.
        /// </summary>
        private NativeGesturesFrame _frame;
        /// <summary>
        /// Unmanaged byte size of _frame from Marshal.SizeOf, computed once and passed with every
        /// call.
        /// </summary>
        private uint _frameSize;
        private FrameStateHelper<GesturesStream, Dictionary<int, BaseGesture[]>, GesturesFrameReadyEventArgs> _helper;

        #endregion

        #region C'tor

        public GesturesStreamer(GeneratorBase generator)
            : base(new GesturesStream(generator), new ContextEventHandler<GesturesFrameReadyEventArgs>())
        {
            _generator = generator;

            _stream = Stream as GesturesStream;
            // The as cast yields null if the base helper is of another type, and FetchFrame then
            // returns false.
            _helper = FrameHelper as FrameStateHelper<GesturesStream, Dictionary<int, BaseGesture[]>, GesturesFrameReadyEventArgs>;
            _frameSize = (uint)Marshal.SizeOf(_frame);
        }

        #endregion

        #region StreamerBase Overrides

        public override bool FetchFrame()
        {
            if (_stream == null || _helper == null)
            {
                return false;
            }

            FrameKey key;
            long frameTimstamp;
            bool res = TryGetNextFrameInternalNoThrow(out key, out frameTimstamp);
            if (res)
            {
                _helper.SetArgs(GesturesFrameReadyEventArgs.Create(_stream, key, frameTimstamp));
            }

            return res;
        }

        private bool TryGetNextFrameInternalNoThrow(out FrameKey frameKey, out long timestamp)
        {
            frameKey = FrameKey.Invalid;
            timestamp = 0;
            // Only UnexpectedValueException is handled; any other exception from the native call
            // or error handler reaches FetchFrame's caller.
            try
            {
                uint remainingFrames = 0;

                // This calls may throw exceptions
                EngineErrorHandler.Handle(DalteTor.Net.Interop.Manager.Client.GetGesturesFrame(_generator.ClientID, ref _frame, _frameSize, ref remainingFrames), "Failed calling GetSkeletonFrame");
               
                timestamp = _frame.header.timestamp;
                RemainingFrames = remainingFrames;
                frameKey.FrameNumberKey = (int)_frame.header.frameId;

            }
            catch (UnexpectedValueException ex)
            {
                // This exception is thrown with status of DALTETOR_WARNING_NO_DATA_AVAIALBLE from the native plugin
                // by GetGesturesFrame. If the frame is corrupt then reset the event and return false
                if (RuntimeProperties.StreamingPolicy == StreamingPolicy.POLL)
                {
                    // Under the POLL policy the next-frame event is also reset; IsSignaled is
                    // cleared in every policy, and the outs keep FrameKey.Invalid and 0.
                    _stream.NextFrameEvent.Reset();
                }

                _stream.IsSignaled = false;
                return false;
            }

            Dictionary<int, BaseGesture[]> result = new Dictionary<int, BaseGesture[]>();
            int temp;
            // Sized from numOfGestures; with zero gestures it is empty and the parsing block is
            // skipped.
            BaseGesture[] gestures = new BaseGesture[_frame.numOfGestures];
            BaseGesture.GestureType gesture_type;
            int id;

            if (_frame.numOfGestures > 0)
            {
                unsafe
                {
                    // fixed pins the buffer, so the pointer taken for each description stays valid
                    // while strings are built from it.
                    fixed (int* array = &_frame.gesturesPtrArray[0])
                    {
                        // The first numOfGestures pointer-sized slots are skipped:
                        // sizeof(IntPtr)/4 ints per slot, 2 in a 64-bit process and 1 in a 32-bit
                        // one. Each record then holds a type int, an id int and 32 ints (128
                        // bytes) of description, plus one extra int for HEAD_POSITION and WINGS.
                        // Example, 64-bit with 2 gestures: reading starts at int 4, the first
                        // description spans ints 6 to 37, and the second record starts at 38, or
                        // at 39 if the first had an extra int.
                        int count = _frame.numOfGestures * (sizeof(IntPtr)/4);
                        for (int k = 0; k < _frame.numOfGestures; ++k)
                        {
                            gesture_type = (BaseGesture.GestureType)_frame.gesturesPtrArray[count++];
                            id = _frame.gesturesPtrArray[count++];
                            // The description is read as a null-terminated 8-bit string starting
                            // at the current int; new string(sbyte*) decodes it with the
                            // platform's default encoding.
                            sbyte* description = (sbyte*)&(array[count]);
                            string tmp_str = new string(description);
                            // Skips all 32 description ints whatever the string's length, so the
                            // next field sits at a fixed offset.
                            count += 32;
                            switch (gesture_type)
                            {
                                case BaseGesture.GestureType.STATIC_POSITION:
                                    {
                                        StaticPositionGesture gesture = new StaticPositionGesture(id, tmp_str);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                case BaseGesture.GestureType.HEAD_POSITION:
                                    {
                                        // HEAD_POSITION records carry one extra int after the
                                        // description; it is consumed here and passed to
                                        // HeadPositionGesture, keeping the next record aligned.
                                        temp = _frame.gesturesPtrArray[count++];
                                        HeadPositionGesture gesture = new HeadPositionGesture(id, tmp_str , temp);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                case BaseGesture.GestureType.SWIPE:
                                    {
                                        SwipeGesture gesture = new SwipeGesture(id, tmp_str);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                case BaseGesture.GestureType.WINGS:
                                    {
                                        // The extra WINGS int is consumed here and becomes the
                                        // gesture's ArmsAngle.
                                        temp = _frame.gesturesPtrArray[count++];
                                        WingsGesture gesture = new WingsGesture(id, tmp_str , temp);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                case BaseGesture.GestureType.SEQUENCE:
                                    {
                                        SequenceGesture gesture = new SequenceGesture(id, tmp_str);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                case BaseGesture.GestureType.UP:
                                    {
                                        UpGesture gesture = new UpGesture(id, tmp_str);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                case BaseGesture.GestureType.DOWN:
                                    {
                                        DownGesture gesture = new DownGesture(id, tmp_str);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                case BaseGesture.GestureType.RELATIVE_HOT_SPOT:
                                    {
                                        RelativeHotSpotGesture gesture = new RelativeHotSpotGesture(id, tmp_str);
                                        gestures[k] = gesture;
                                    }
                                    break;
                                default:
                                    // An unknown type is reported through RecognitionErrorHandler
                                    // with the type value in the message; no extra int is consumed
                                    // for it.
                                    RecognitionErrorHandler.Handle(DALTETOR_ERROR_e.DALTETOR_ERROR_UNEXPECTED_VALUE, "Unknown gesture type: " + gesture_type);
                                    break;
                            }
                        }
                    }
                }
            }


            // Both branches add one entry under FIRST_SKELETON_ID, so the stored dictionary always
            // has exactly that key, holding an empty array when no gestures arrived.
            if (gestures.Length > 0)
            {
                result.Add(GesturesFrame.FIRST_SKELETON_ID, gestures);
            }
            else
            {
                result.Add(GesturesFrame.FIRST_SKELETON_ID, new BaseGesture[0]);
            }

            // Stored before args are published, so OpenFrame on them can find the entry for
            // frameKey.
            _stream.StoreRecognitionData(frameKey, result);

            // Publishes ready args for the stored frame; FetchFrame also sets args for the same
            // key and timestamp once this returns true.
            _helper.SetArgs(GesturesFrameReadyEventArgs.Create(_stream, frameKey, timestamp));

            return true;
        }

        #endregion
    }

}
