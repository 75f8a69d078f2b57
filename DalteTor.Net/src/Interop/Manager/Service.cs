/*
 * Routes the engine's service calls (setup, start, stop, close, reset, version, gesture file and
 * exercise choice) to ServiceInternalDll on iOS or ServiceExternalDll elsewhere. Each call returns
 * the native error code unchanged. The file also declares the callback signature that Client
 * passes to native registration.
 */
using System;
using DalteTor.Net.Interop.Manager;
using DalteTor.Net.Interop.Types;
using System.Runtime.InteropServices;

namespace DalteTor.Net.Interop.Manager
{
    internal class Service
    {
        // This is a callback delegate on how to handle a SDK frame.
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void ManagedCallbackDelegate(uint streamType, uint frameId, uint frameSize);

        /// <summary>
        /// Defers to Client.IsInternal, so service calls and client calls can never target
        /// different native libraries.
        /// </summary>
        private static bool IsInternal()
        {
            return Client.IsInternal();
        }

        /// <summary>
        /// control defaults to null and is passed through as is, which reaches native code as a
        /// null pointer. imageInfo travels by ref, so the native side can read it and update it.
        /// </summary>
        internal static DALTETOR_ERROR_e Init(ref SImageInfo imageInfo, byte[] control = null)
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.Init(ref imageInfo, control);
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_Init(ref imageInfo, control);
            }
        }
        internal static DALTETOR_ERROR_e Start()
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.Start();
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_Start();
            }
        }

        internal static DALTETOR_ERROR_e Stop()
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.Stop();
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_Stop();
            }
        }

        internal static DALTETOR_ERROR_e Close()
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.Close();
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_Close();
            }
        }

        internal static DALTETOR_ERROR_e Reset()
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.Reset();
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_Reset();
            }
        }


        /// <summary>
        /// The caller owns versionBuffer, an unmanaged block of bufferLength, and reads the result
        /// from it after a success code. This method neither allocates nor frees it.
        /// </summary>
        internal static DALTETOR_ERROR_e GetVersion(IntPtr versionBuffer, int bufferLength)
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.GetVersion(versionBuffer, bufferLength);
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_GetVersion(versionBuffer, bufferLength);
            }
        }

        /// <summary>
        /// The wrapper's name differs from the native one: both branches call
        /// InitGestureRecognition. The DllImport settings marshal filePath as an ANSI string.
        /// </summary>
        internal static DALTETOR_ERROR_e SetGestureRecognitionFile(String filePath)
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.InitGestureRecognition(filePath);
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_InitGestureRecognition(filePath);
            }
        }

        internal static DALTETOR_ERROR_e SetExercise(uint exerciseId)
        {
            if (!IsInternal())
            {
                return ServiceExternalDll.SetExercise(exerciseId);
            }
            else
            {
                return ServiceInternalDll.DALTETOR_SDK_SERVICE_SetExercise(exerciseId);
            }
        }
    }
}
