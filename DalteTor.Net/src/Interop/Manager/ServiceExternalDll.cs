/*
 * Declares the same engine service calls against the manager library, with short method names
 * mapped to the exported names through EntryPoint and the stdcall convention. Every call returns a
 * DALTETOR_ERROR_e status for the caller to check.
 */
using System;
using System.Runtime.InteropServices;

using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
    class ServiceExternalDll
    {
        /// <summary>
        /// imageInfo goes by ref as a sequential struct whose field order must match the native
        /// one; omitting control sends a null array.
        /// </summary>
        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_Init", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e Init(ref SImageInfo imageInfo, byte[] control = null);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_Start", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e Start();

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_Stop", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e Stop();

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_Close", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e Close();

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_Reset", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e Reset();

        /// <summary>
        /// The caller supplies unmanaged memory for the version text along with its length, and
        /// must allocate and free that buffer itself.
        /// </summary>
        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_GetVersion", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e GetVersion(IntPtr versionBuffer, int bufferLength);

        /// <summary>
        /// The EPowerLineFrequency value is passed as its underlying integer.
        /// </summary>
        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_SetPowerLineFrequency", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e SetPowerLineFrequency(EPowerLineFrequency powerLineFrequency);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_InitGestureRecognition", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e InitGestureRecognition(string filePath);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_SetExercise", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e SetExercise(uint exerciseId);
    }
}
