/*
 * Asks the native client for its latest warning codes and sorts them into per-image and
 * stream-wide flag sets. Each code is OR-ed into its out flag, so a repeated code changes nothing,
 * and when no codes come back both flag sets stay None.
 */
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Exceptions;

namespace DalteTor.Net
{
    class ImageWarningsParser
    {
        /// <summary>
        /// Shared receive buffer whose length, WARNINGS_MAX_COUNT, is the capacity offered to the
        /// native call.
        /// </summary>
        private static long[] _warningArr = new long[Constants.WARNINGS_MAX_COUNT];
        private static int warningsCount = 0;

        public static void GetImageWarnings(out ImageWarnings imageWarnings, out ImageStreamWarnings streamWarnings) {
            imageWarnings = ImageWarnings.None;
            streamWarnings = ImageStreamWarnings.None;
            // Reset to the buffer's capacity before every call, because the native side overwrites
            // it with the number of codes actually written.
            warningsCount = Constants.WARNINGS_MAX_COUNT;
            EngineErrorHandler.Handle(Interop.Manager.Client.GetLatestWarnings(_warningArr, ref warningsCount), "Failed calling GetLatestWranings");
            for (int i = 0; i < warningsCount; i++) {
                // Codes arrive as 64-bit values and are cast to the enum;
                // LIGHT_SATURATION and any unlisted code set no flag.
                switch ((DALTETOR_WARNING_e) _warningArr[i]) {
                case DALTETOR_WARNING_e.LIGHT_SATURATION:
                    break;
                case DALTETOR_WARNING_e.LIGHT_LOW:
                    imageWarnings = imageWarnings | ImageWarnings.LightLow;
                    break;
                case DALTETOR_WARNING_e.TOO_MANY_PEOPLE:
                    imageWarnings = imageWarnings | ImageWarnings.TooManyPeople;
                    break;
                case DALTETOR_WARNING_e.STRONG_BACKLIGHTING:
                    imageWarnings = imageWarnings | ImageWarnings.StrongBacklighting;
                    break;
                case DALTETOR_WARNING_e.ENVIRONMENT_CHANGED:
                    streamWarnings = streamWarnings | ImageStreamWarnings.EnvironmentChanged;
                    break;
                case DALTETOR_WARNING_e.LOW_FRAME_RATE:
                    streamWarnings = streamWarnings | ImageStreamWarnings.LowFrameRate;
                    break;
                }
            }
        }
    }
}
