using System;
using System.Runtime.InteropServices;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Exceptions;
using DalteTor.Net.Interop;
using DalteTor.Net.Interop.Types;
using DalteTor.Net.Patterns;

namespace DalteTor.Net
{
    /// <summary>
    /// Used to feed images directly to the SDK.
    /// </summary>
    public class DirectImageFeed
    {
        [DllImport(DllNames.MANAGER_DLL_NAME, CallingConvention = CallingConvention.StdCall, EntryPoint = "DALTETOR_SDK_SERVICE_HandleImage")]
        static extern DALTETOR_ERROR_e External_HandleImage(
             UInt32 timeStampMiliSeconds,
             byte[] capturedImage);

        [DllImport(DllNames.INTERNAL_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_HandleImage")]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_HandleImage(
            UInt32 timeStampMiliSeconds,
            byte[] capturedImage);

        internal static bool IsInternal()
        {
            return SingletonBase<Properties>.Instance.Platform == PlatformType.IOS;
        }

        /// <summary>
        /// /// Feeds a new captured image to the system - wait until the image is processed by the system. Upon success, both output out parameters hold new values.
        /// </summary>
        /// <param name="timeStampMiliSeconds">The time stamp, which corresponds to the time that the current frame is captured (and not the time that the system is calling this function). 
        /// <para>Must be identical to the value set when calling the "Get frame" function, in which the capturedImage buffer is being set (GetRgbImageFrame() of GetRgbdImageFrame()) </para></param>
        /// <param name="capturedImage">The captured image.</param>
        public static void HandleCapturedImage(UInt32 timeStampMiliSeconds, byte[] capturedImage)
        {
            if (IsInternal())
            {
                EngineErrorHandler.Handle(DALTETOR_SDK_SERVICE_HandleImage(timeStampMiliSeconds, capturedImage), "Failed calling HandleImage");
            }
            else
            {
                EngineErrorHandler.Handle(External_HandleImage(timeStampMiliSeconds, capturedImage), "Failed calling HandleImage");
            }
        }
    }
}
