/*
 * Forwards every client-side engine call to one of two native binding classes, ClientInternalDll
 * when the platform is iOS and ClientExternalDll on every other platform, and returns the native
 * error code unchanged. The platform is read from RuntimeProperties on each call, so it must be
 * set before the first call, and changing it later switches bindings midway. A caller registers
 * four stream callbacks to get a client id, passes that id to the frame getters, and hands it back
 * to UnRegister.
 */
using DalteTor.Net.BaseTypes;
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
    internal class Client
    {
        /// <summary>
        /// True only for PlatformType.IOS; Android, Mac, Windows and Windows Store all take the
        /// external branch. Service reuses this test, so both classes always pick the same binding
        /// family.
        /// </summary>
        internal static bool IsInternal()
        {
            return (RuntimeProperties.Instance.Platform == PlatformType.IOS);
        }

        /// <summary>
        /// The four delegates reach native code as function pointers, so the caller must keep them
        /// reachable until UnRegister, because the garbage collector does not track references held
        /// by native code. The native call fills in clientId through the ref.
        /// </summary>
        internal static DALTETOR_ERROR_e RegisterManaged(
            Service.ManagedCallbackDelegate rawImageStreamCallback,
            Service.ManagedCallbackDelegate skeletonStreamCallback,
            Service.ManagedCallbackDelegate exerciseStreamCallback,
            Service.ManagedCallbackDelegate gesturesStreamCallback,
            ref int clientId)
        {
            if (!IsInternal())
            {
                return ClientExternalDll.RegisterManaged(rawImageStreamCallback, skeletonStreamCallback, exerciseStreamCallback, gesturesStreamCallback, ref clientId);
            }
            else
            {
                return ClientInternalDll.DALTETOR_SDK_SERVICE_CLIENT_RegisterManaged(rawImageStreamCallback, skeletonStreamCallback, exerciseStreamCallback, gesturesStreamCallback, ref clientId);
            }
        }

        internal static DALTETOR_ERROR_e UnRegister(int clientId)
        {
            if (!IsInternal())
            {
                return ClientExternalDll.UnRegister(clientId);
            }
            else
            {
                return ClientInternalDll.DALTETOR_SDK_SERVICE_CLIENT_UnRegister(clientId);
            }
        }

        /// <summary>
        /// Unlike the other getters, this one takes a separate managed byte array for the pixel
        /// data and an int frameSize. The struct itself receives only the header and the image
        /// descriptor.
        /// </summary>
        internal static DALTETOR_ERROR_e GetRawImageFrame(int clientId, ref NativeRawImageFrame frame, byte[] imageData, int frameSize, ref uint remainingFrames)
        {
            if (!IsInternal())
            {
                return ClientExternalDll.GetRawImageFrame(clientId, ref frame, imageData, frameSize, ref remainingFrames);
            }
            else
            {
                return ClientInternalDll.DALTETOR_SDK_SERVICE_CLIENT_GetRawImageFrame(clientId, ref frame, imageData, frameSize, ref remainingFrames);
            }
        }

        internal static DALTETOR_ERROR_e GetSkeletonFrame(int clientId, ref NativeSkeletonFrame frame, uint frameSize, ref uint remainingFrames)
        {
            if (!IsInternal())
            {
                return ClientExternalDll.GetSkeletonFrame(clientId, ref frame, frameSize, ref remainingFrames);
            }
            else
            {
                return ClientInternalDll.DALTETOR_SDK_SERVICE_CLIENT_GetSkeletonFrame(clientId, ref frame, frameSize, ref remainingFrames);
            }
        }

        internal static DALTETOR_ERROR_e GetExerciseFrame(int clientId, ref NativeExerciseFrame frame, uint frameSize, ref uint remainingFrames)
        {
            if (!IsInternal())
            {
                return ClientExternalDll.GetExerciseFrame(clientId, ref frame, frameSize, ref remainingFrames);
            }
            else
            {
                return ClientInternalDll.DALTETOR_SDK_SERVICE_CLIENT_GetExerciseFrame(clientId, ref frame, frameSize, ref remainingFrames);
            }
        }

        internal static DALTETOR_ERROR_e GetGesturesFrame(int clientId, ref NativeGesturesFrame frame, uint frameSize, ref uint remainingFrames)
        {
            if (!IsInternal())
            {
                return ClientExternalDll.GetGesturesFrame(clientId, ref frame, frameSize, ref remainingFrames);
            }
            else
            {
                return ClientInternalDll.DALTETOR_SDK_SERVICE_CLIENT_GetGesturesFrame(clientId, ref frame, frameSize, ref remainingFrames);
            }
        }

        /// <summary>
        /// Takes no client id, so the warnings are not tied to one registration. warningsCount
        /// travels by ref so the native side can write a count back.
        /// </summary>
        internal static DALTETOR_ERROR_e GetLatestWarnings(long[] warnings, ref int warningsCount)
        {
            if (!IsInternal())
            {
                return ClientExternalDll.GetLatestWarnings(warnings, ref warningsCount);
            }
            else
            {
                return ClientInternalDll.DALTETOR_SDK_SERVICE_CLIENT_GetLatestWarnings(warnings, ref warningsCount);
            }
        }
    }
}
