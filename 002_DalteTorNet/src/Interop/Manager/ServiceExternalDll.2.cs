/*
 * P/Invoke declarations for the service functions of daltetor_core.dll, used by Service on every
 * platform except iOS. The unprefixed method names are the exported symbols looked up.
 */
using System;
using System.Runtime.InteropServices;
using DalteTor.Net.Interop.Types;

namespace DalteTor.Net.Interop.Manager
{
	internal class ServiceExternalDll
	{
		const String DALTETOR_DLL_NAME = "daltetor_core.dll"; // Windows

		/// <summary>
		/// The optional control array defaults to null, which marshals as a null pointer, so
		/// callers may omit it.
		/// </summary>
		[DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
		internal static extern DALTETOR_ERROR_e Init(ref SImageInfo imageInfo, byte [] control = null);

        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e Start();

        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e Stop();

        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e Close();

        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e Reset();

        /// <summary>
        /// Int32 is the same type as the int that Service.GetVersion passes.
        /// </summary>
        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e GetVersion(IntPtr versionBuffer, Int32 bufferLength);

		/// <summary>
		/// filePath is marshalled as an ANSI string because of CharSet.Ansi.
		/// </summary>
		[DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e InitGestureRecognition(String filePath);

        /// <summary>
        /// exerciseId goes across as an unsigned 32-bit value, unchanged from Service.SetExercise.
        /// </summary>
        [DllImport(DALTETOR_DLL_NAME, CallingConvention = CallingConvention.Winapi, CharSet = CharSet.Ansi)]
        internal static extern DALTETOR_ERROR_e SetExercise(uint exerciseId);
	}
}
