/*
 * Holds shared numeric limits for the interop layer: the longest single wait in the push-mode
 * frame loop, size limits for skeleton and gesture arrays, positions of header fields in a
 * combined byte stream, and the ticks-to-milliseconds factor.
 */
using System;

namespace DalteTor.Net.Interop.Types
{
    public class Constants
    {
        internal const Int32 WARNINGS_MAX_COUNT = 10;
        internal const Int32 MAX_WAIT_MILLIS = 250;
        
        // max elements in skeleton arrays.
        public const Int32 MAX_SKELETON_ARRAY_SIZE = 1;
        public const Int32 MAX_GESTURES_ARRAY_SIZE = 1024;
        public const Int32 GESTURE_DESCRIPTION_SIZE_BYTES = 128;

        // indexing to head array. (usefull when independent structures are composed as one byte stream)
        internal const Int32 TOTAL_SIZE_INDEX = 0;
        /// <summary>
        /// The header fields take indices 0 to 4, so GLOBAL_HEADER_SIZE is 4 + 1 = 5 and event data
        /// starts at index 5.
        /// </summary>
        internal const Int32 VERSION_INDEX = 1;
        internal const Int32 TOTAL_EVENTS_INDEX = 2;
        internal const Int32 SERIAL_NUMBER = 3;
        internal const Int32 TIME_STAMP_INDEX = 4;

        // full size of included headers. used to indicate where the events (features, IMU, etc.) begin
        internal const Int32 GLOBAL_HEADER_SIZE = TIME_STAMP_INDEX + 1;

        // multiplying factor from ticks to millis. represents the constant 1e-4.
        internal const Double TICKS_TO_MILLIS_SCALE = 1.0 / TimeSpan.TicksPerMillisecond;
    }
}
