/*
 * P/Invoke declarations for the service functions in the library named by the constant below, used
 * by Service only when the platform is iOS.
 */
using System;
using System.Runtime.InteropServices;

using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
	class ServiceInternalDll
	{
        const String	LIBRARY_NORLALIO3DCORE	= "+__Internal";

        /// <summary>
        /// No EntryPoint is set, so each method name, with its DALTETOR_SDK_SERVICE_ prefix, is the
        /// exported symbol looked up. A null control array reaches native code as a null pointer.
        /// </summary>
        [DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
			internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Init(ref SImageInfo imageInfo, byte [] control = null);

        [DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Start();

        [DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Stop();

        [DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Close();

        [DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_Reset();

        /// <summary>
        /// versionBuffer is handed over as a raw pointer, so this binding does no copying or
        /// conversion of the version text.
        /// </summary>
        [DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_GetVersion(IntPtr versionBuffer, Int32 bufferLength);

		/// <summary>
		/// For the call, filePath is copied to a temporary ANSI string, as CharSet.Ansi requires.
		/// </summary>
		[DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_InitGestureRecognition(String filePath);

        [DllImport(LIBRARY_NORLALIO3DCORE, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e DALTETOR_SDK_SERVICE_SetExercise(uint exerciseId);
	}
}
