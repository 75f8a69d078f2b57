/*
 * Pulls raw color frames from the native client, stores each one in the color stream's pool and
 * publishes ready args through its frame helper. FetchFrame sizes a reusable buffer and calls
 * TryGetNextFrameInternalNoThrow to fill it; only on success does it set args keyed by the native
 * frame id and timestamp. UpdateImageAndFrameSize must be called when the image format changes, so
 * that the buffer and the size passed to the native call match the new image.
 */
using System;
using System.Runtime.InteropServices;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Exceptions;
using DalteTor.Net.Interop;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Patterns;

namespace DalteTor.Net.ColorImage
{
    class ColorImageStreamer : StreamerBase<ColorImageStream, ColorImage, ColorImageFrameReadyEventArgs>
    {
        private readonly FrameStateHelper<ColorImageStream, ColorImage, ColorImageFrameReadyEventArgs> _helper;        
        private readonly GeneratorBase _generator;
        private readonly ColorImageStream _stream;
        private NativeRawImageFrame _frame;
        private byte[] _imageData;
        private int _frameSize;
        private ImageWarnings _warnings;
        private int _imageSize;

        public ColorImageStreamer(GeneratorBase generator)
            : base(
                new ColorImageStream(generator),
                new
                ContextEventHandler
                <ColorImageFrameReadyEventArgs>(ContextEventHandler
                <ColorImageFrameReadyEventArgs>.ContextSynchronizationMethod.Post))
        {
            _generator = generator;
            _stream = Stream as ColorImageStream;
            _helper = FrameHelper as FrameStateHelper<ColorImageStream, ColorImage, ColorImageFrameReadyEventArgs>;
            _imageSize = (Stream as IImageStream).StreamImageInfo.ImageSize;
            // The native call receives the frame struct's marshaled size plus the pixel bytes as
            // the total size.
            _frameSize = Marshal.SizeOf(_frame) + _imageSize;
        }

        public void UpdateImageAndFrameSize(ImageInfo imageInfo)
        {
            (Stream as IImageStream).StreamImageInfo = imageInfo;
            _imageSize = imageInfo.ImageSize;
            _frameSize = Marshal.SizeOf(_frame) + _imageSize;
        }


        public override bool FetchFrame()
        {
            if (_stream == null || _helper == null)
            {
                return false;
            }

            // The buffer is reallocated only when the expected image size has changed; otherwise
            // the same buffer is refilled on each call.
            if (_imageData == null || _imageData.Length != _imageSize)
            {
                _imageData = new byte[_imageSize];
            }

            FrameKey key;
            long timestamp;

            var result = TryGetNextFrameInternalNoThrow(out key, out timestamp);

            if (result)
            {
                _helper.SetArgs(ColorImageFrameReadyEventArgs.Create(_stream, key, timestamp));
            }

            return result;
        }

        private bool TryGetNextFrameInternalNoThrow(out FrameKey key, out long timestamp)
        {
            key = FrameKey.Invalid;
            timestamp = 0;

            _imageData.Initialize();

            uint remainingFrames;

            try
            {
                remainingFrames = 0;
                
                EngineErrorHandler.Handle(
                    Interop.Manager.Client.GetRawImageFrame(_generator.ClientID, ref _frame, _imageData, _frameSize, ref remainingFrames), "Failed calling GetRawImageFrame");

                // Records how many frames the native side reports as still queued.
                RemainingFrames = remainingFrames;

                ImageWarningsParser.GetImageWarnings(out _warnings, out _stream._warnings);
                timestamp = _frame.header.timestamp;

                key.FrameNumberKey = _frame.header.frameId;

            }
            catch (UnexpectedValueException)
            {
                // Only UnexpectedValueException becomes a false result here. Under the poll policy
                // the next-frame event is reset, and in every case the stream is marked
                // unsignaled.
                if (RuntimeProperties.StreamingPolicy == StreamingPolicy.POLL)
                {
                    //Not ready for pulling yet because of buffer delay.
                    _stream.NextFrameEvent.Reset();
                }

                _stream.IsSignaled = false;

                return false;
            }

            var imageData = Patterns.Tuple.Create(_imageData, _warnings);

            // The data goes into the pool before FetchFrame publishes args, so OpenFrame can find
            // the entry for this key.
            _stream.StoreColorImageData(key, timestamp, imageData);

            return true;
        }
    }
}
