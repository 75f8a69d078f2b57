/*
 * Builds one combined frame by draining the pending frame-ready args of every non-image streamer
 * on the generator and pairing them with the color image for the oldest frame key among them.
 * FetchFrame collects those args into a reused set and looks up the matching color frame in the
 * color stream's pool. It then stores the set in its own stream's pool and publishes
 * AllFramesReadyEventArgs through the frame helper. Each call empties the other streamers'
 * helpers, so their args are consumed here.
 */
using System;
using System.Collections.Generic;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.ColorImage;
using DalteTor.Net.Patterns;


namespace DalteTor.Net.AllFrames
{
    internal class AllFramesStreamer : StreamerBase<AllFramesStream, HashSet<EventArgs>, AllFramesReadyEventArgs>
    {
        private readonly FrameStateHelper<AllFramesStream, HashSet<EventArgs>, AllFramesReadyEventArgs> _helper;
        private readonly AllFramesStream _stream;
        private readonly GeneratorBase _generator;
        private readonly HashSet<EventArgs> _data;

        public AllFramesStreamer(GeneratorBase generator)
            : base(
                new AllFramesStream(generator),
                new ContextEventHandler
                <AllFramesReadyEventArgs> (ContextEventHandler
                <AllFramesReadyEventArgs>.ContextSynchronizationMethod.Post))
        {
            _generator = generator;
            _stream = Stream as AllFramesStream;
            _helper = FrameHelper as FrameStateHelper <AllFramesStream, HashSet<EventArgs>, AllFramesReadyEventArgs>;
            _data = new HashSet<EventArgs>();
        }

        #region Override Methods


        public override bool FetchFrame()
        {
            try
            {
                _data.Clear();

                // Starting at long.MaxValue makes the first streamer's key smaller, and the loop
                // keeps the smallest frame number. For example, keys 12 and 10 give 10 and the
                // timestamp of the streamer that reported 10; on a tie the earlier streamer's
                // timestamp stays.
                var commonFrameId = new FrameKey { FrameNumberKey = long.MaxValue };
                var unsetFrameKey = commonFrameId;
                unsetFrameKey.FrameNumberKey = 0;

                long timeStamp = 0;

                foreach (IStreamer<FrameKey> streamer in _generator.Streamers)
                {
                    if (!(streamer.Stream is IImageStream))
                    {
                        if (streamer.FrameHelper.MostRecentFrameKey.FrameNumberKey <
                            commonFrameId.FrameNumberKey)
                        {
                            commonFrameId.FrameNumberKey = streamer.FrameHelper.MostRecentFrameKey.FrameNumberKey;
                            timeStamp = streamer.FrameHelper.MostRecentTimestamp;
                        }

                        // ResetAndReturnArgs clears the helper, so a streamer with no pending args
                        // adds null to the set.
                        _data.Add(streamer.FrameHelper.ResetAndReturnArgs());

                        streamer.Stream.IsSignaled = false;
                    }
                }
                
                // A smallest frame number of 0 means there is no usable frame, so nothing is
                // stored or published.
                if (commonFrameId.Equals(unsetFrameKey))
                {
                    return false;
                }

                var colorFrameReadyArgs = ColorImageFrameReadyEventArgs.Create(_generator.ColorImageStreamer.Stream as ColorImageStream, commonFrameId, 0);
                var colorFrame = colorFrameReadyArgs.OpenFrame() as ColorImageFrame;

                // The frame is opened only to test that the key is still in the color pool;
                // disposing it unlocks that entry again.
                using(colorFrame)
                {
                    if (colorFrame == null)
                    {
                        Console.WriteLine(string.Format("{0:HH:mm:ss.fff}", DateTime.Now) +
                                          " AllFramesStreamer: There was no color image frame for frameId" +
                                          commonFrameId +
                                          " . If happens a lot, check polling frequency and image pool size");
                        // Without a pooled color entry for the key, the color streamer's own
                        // pending args are taken instead.
                        colorFrameReadyArgs =
                            _generator.ColorImageStreamer.FrameHelper.ResetAndReturnArgs() as
                            ColorImageFrameReadyEventArgs;
                    }
                }       

                _data.Add(colorFrameReadyArgs);

                _stream.StoreAllFramesData(commonFrameId, timeStamp, _data);

                _helper.SetArgs(AllFramesReadyEventArgs.Create(_stream, commonFrameId, timeStamp));
            }
            catch (Exception e)
            {
                Console.WriteLine("AllFrameStreamer.FetchFrame failed: \n" + e.Message);
                return false;
            }

            return true;
        }
        #endregion
    }
}
