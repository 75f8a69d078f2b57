/*
 * Declares the native client calls against the "__Internal" library name, binding each by its
 * exported name with the default calling convention. A client registers four stream callbacks to
 * get an id, reads one frame per stream into caller-supplied structs, and fetches the latest
 * warning codes, each call returning a DALTETOR_ERROR_e status.
 */
using System;
using System.Runtime.InteropServices;

using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
    class ClientInternalDll
    {
        /// <summary>
        /// The four delegates are marshaled as native function pointers, and callers must keep them
        /// referenced while registered, because the pointer alone does not keep a delegate alive;
        /// the assigned id is written back through clientId.
        /// </summary>
        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_CLIENT_RegisterManaged(
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate rawImageStreamCallback,
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate skeletonStreamCallback,
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate exerciseStreamCallback,
            [MarshalAs(UnmanagedType.FunctionPtr)] Service.ManagedCallbackDelegate gesturesStreamCallback,
            ref Int32 clientId);

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_CLIENT_UnRegister(Int32 clientId);

        /// <summary>
        /// frame and remainingFrames go by ref so the native side can write them, and imageData is
        /// marshaled as a pointer to the array's bytes.
        /// </summary>
        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_CLIENT_GetRawImageFrame(Int32 clientId, ref NativeRawImageFrame frame, byte[] imageData, int frameSize, ref uint remainingFrames);

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_CLIENT_GetSkeletonFrame(Int32 clientId, ref NativeSkeletonFrame frame, uint frameSize, ref uint remainingFrames);

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_CLIENT_GetExerciseFrame(Int32 clientId, ref NativeExerciseFrame frame, uint frameSize, ref uint remainingFrames);

        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_CLIENT_GetGesturesFrame(Int32 clientId, ref NativeGesturesFrame frame, uint frameSize, ref uint remainingFrames);

        /// <summary>
        /// warningsCount is in/out: the caller sets the array capacity and reads back how many
        /// codes were written, as ImageWarningsParser does.
        /// </summary>
        [DllImport(DllNames.INTERNAL_DLL_NAME)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_CLIENT_GetLatestWarnings(long[] warnings, ref Int32 warningsCount);
    }
}
