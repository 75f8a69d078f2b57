/*
 * Sequential-layout structs that the native frame getters fill by ref, so field order, types and
 * array sizes must match the native layout exactly.
 */
using System;
using System.Runtime.InteropServices;
using DalteTor.Net.BaseTypes;
using DalteTor.Net.ExtremeMotion.Data;
using DalteTor.Net.ExtremeMotion.Interop.Types;

namespace DalteTor.Net.Interop.Types
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct ImageDescriptor
	{
		public uint width;
		public uint height;
		public int stride;
		public ushort bitCount;
		public uint fccFormat;
		public uint imageSize;
		public uint rotationCode;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NativeFrameHeader
	{
		public uint type;
		public uint frameId;
		public uint timestamp;
		public uint size;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NativeRawImageFrame
	{
		public NativeFrameHeader header;
		public ImageDescriptor imageDescriptor;
		/// <summary>
		/// Fills the native pointer slot so the struct size matches. The pixel bytes arrive in the
		/// separate array passed to GetRawImageFrame.
		/// </summary>
		public IntPtr imageDataPtrDummy;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NativeSkeleton
	{
		public TrackingState state;
		public int skeletonId;
		public float skeletonProximity;
		public int headAngle;
		/// <summary>
		/// Exactly 20 joints are copied inline, one per JointType member from HipCenter to
		/// FootRight.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)] 
		public Joint[] joints;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NativeSkeletonFrame
	{
		public NativeFrameHeader header;
		public int numOfSkeletons;
		IntPtr skeletonDataPtrDummy;
		/// <summary>
		/// With SizeConst = MAX_SKELETON_ARRAY_SIZE (1) only one skeleton is marshalled back, even when numOfSkeletons
		/// reports more.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Constants.MAX_SKELETON_ARRAY_SIZE)] 
		public NativeSkeleton[] skeletonData;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct NativeExerciseFrame
	{
		public NativeFrameHeader header;
		public ExerciseType exerciseType;
        public uint exerciseId;
		public ExerciseState exerciseState;
        public uint exerciseDetections;

		/// <summary>
		/// Fixed inline character buffers of 64 and 256; the marshaller converts them to strings
		/// and cuts each at its first null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string description;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string jsonParams;
	}
	[StructLayout(LayoutKind.Sequential)]
	internal struct NativeGesturesFrame
	{
		public NativeFrameHeader header;
		public int numOfGestures;
		public IntPtr gesturesPtrDummy;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = Constants.MAX_GESTURES_ARRAY_SIZE)] 
		public int[] gesturesPtrArray;
	}
}
