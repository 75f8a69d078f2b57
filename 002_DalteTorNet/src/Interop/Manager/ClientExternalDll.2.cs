/*
 * P/Invoke declarations for the client functions of daltetor_core.dll, used by Client on every
 * platform except iOS. No EntryPoint is given, so each method name must equal the exported symbol
 * name.
 */
using System;
using System.Runtime.InteropServices;
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
    internal class ClientExternalDll
    {
		const String DALTETOR_DLL_NAME = "daltetor_core.dll"; // Windows

        /// <summary>
        /// The delegates are marshalled as function pointers. Their StdCall attribute and the
        /// Winapi convention here, which is StdCall on Windows, must agree with the native callback
        /// type.
        /// </summary>
        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e RegisterManaged(
            Service.ManagedCallbackDelegate rawImageStreamCallback,
            Service.ManagedCallbackDelegate skeletonStreamCallback,
            Service.ManagedCallbackDelegate exerciseStreamCallback,
            Service.ManagedCallbackDelegate gesturesStreamCallback,
            ref int clientId);

        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e UnRegister(int clientId);

        /// <summary>
        /// The byte array is pinned and passed as a pointer for the duration of the call. frameSize
        /// is the only length the native side receives with it.
        /// </summary>
        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e GetRawImageFrame(int clientId, ref NativeRawImageFrame frame, byte[] imageData, int frameSize, ref uint remainingFrames);

        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e GetSkeletonFrame(int clientId, ref NativeSkeletonFrame frame, uint frameSize, ref uint remainingFrames);

        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e GetExerciseFrame(int clientId, ref NativeExerciseFrame frame, uint frameSize, ref uint remainingFrames);

		[DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e GetGesturesFrame(int clientId, ref NativeGesturesFrame frame, uint frameSize, ref uint remainingFrames);

        /// <summary>
        /// warnings is passed as a pointer to 64-bit values, since a C# long is always 64 bits.
        /// </summary>
        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e GetLatestWarnings(long[] warnings, ref int warningsCount);
    }
}
