/*
 * Declares the native engine service calls against "__Internal" by exported name: init with an
 * image description, start, stop, close, reset, version read, and setting power-line frequency, a
 * gesture recognition file and an exercise.
 */
using System;
using System.Runtime.InteropServices;

using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
    class ServiceInternalDll
    {
        /// <summary>
        /// SImageInfo goes by ref with sequential layout, so its field order must match the native
        /// struct; control may be omitted and is then passed as null.
        /// </summary>
        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Init(ref SImageInfo imageInfo, byte[] control = null);

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Start();

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Stop();

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Close();

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Reset();

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_GetVersion(IntPtr versionBuffer, int bufferLength);

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_SetPowerLineFrequency(EPowerLineFrequency powerLineFrequency);

        /// <summary>
        /// filePath uses the default ANSI string conversion.
        /// </summary>
        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_InitGestureRecognition(string filePath);

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_SetExercise(uint exerciseId);
    }
}
