/*
 * Declares the same native client calls against the manager library, mapping short method names to
 * the exported DALTETOR_SDK_SERVICE_CLIENT_ names through EntryPoint and using the stdcall
 * convention. Besides registration, per-stream frame reads and warning retrieval, it also exposes
 * SetParams for passing named settings as strings. Each call returns a DALTETOR_ERROR_e status for
 * the caller to check.
 */
using System;
using System.Runtime.InteropServices;

using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
    class ClientExternalDll
    {
        /// <summary>
        /// Each delegate becomes a native function pointer that stays valid only while the managed
        /// delegate is still referenced; the new client id comes back through clientId.
        /// </summary>
        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_RegisterManaged", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e RegisterManaged(
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate rawImageStreamCallback,
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate skeletonStreamCallback,
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate exerciseStreamCallback,
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate gesturesStreamCallback,
            ref Int32 clientId);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_UnRegister", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e UnRegister(Int32 clientId);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_GetRawImageFrame", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e GetRawImageFrame(Int32 clientId, ref NativeRawImageFrame frame, byte[] imageData, int frameSize, ref uint remainingFrames);

        /// <summary>
        /// The skeleton, exercise and gesture reads share one shape: a by-ref struct to fill, a
        /// size passed as uint, and remainingFrames written back by ref.
        /// </summary>
        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_GetSkeletonFrame", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e GetSkeletonFrame(Int32 clientId, ref NativeSkeletonFrame frame, uint frameSize, ref uint remainingFrames);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_GetExerciseFrame", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e GetExerciseFrame(Int32 clientId, ref NativeExerciseFrame frame, uint frameSize, ref uint remainingFrames);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_GetGesturesFrame", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e GetGesturesFrame(Int32 clientId, ref NativeGesturesFrame frame, uint frameSize, ref uint remainingFrames);

        /// <summary>
        /// CharSet.Ansi makes each string in the two arrays marshal as a pointer to an ANSI C
        /// string; names and values pair up by index, and numOfParams is passed as the pair count.
        /// </summary>
        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_SetParams", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e SetParams([MarshalAs(UnmanagedType.LPArray)] string[] paramNames, [MarshalAs(UnmanagedType.LPArray)] string[] paramValues, int numOfParams);

        [DllImport(DllNames.MANAGER_DLL_NAME, EntryPoint = "DALTETOR_SDK_SERVICE_CLIENT_GetLatestWarnings", CallingConvention = CallingConvention.StdCall)]
        internal static extern DALTETOR_ERROR_e GetLatestWarnings(long[] warnings, ref Int32 warningsCount);
    }
}
