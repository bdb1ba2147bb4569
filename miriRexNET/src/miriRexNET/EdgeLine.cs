using miriRex;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using miriRexNET;

namespace miriRexNET
{
	/// <summary>Edge line detector; will detect the straight edges that follow a given line segment and fit it accurately</summary>
	[Description("Edge line detector; will detect the straight edges that follow a given line segment and fit it accurately")]
	public class EdgeLine : IDisposable
	{
		/// <summary>
		/// Raw pointer to the native detector; every property reads or writes fixed byte offsets
		/// from it, so it must be non-null before any member other than the constructors or Release
		/// is used.
		/// </summary>
		public unsafe miriRex.EdgeLine* This;

		/// <summary>
		/// True only when this wrapper created the native object itself; Release frees the memory
		/// only in that case, so a wrapper over a borrowed pointer never deletes it.
		/// </summary>
		public bool Allocated;

		~EdgeLine()
		{
			// The finalizer runs Release as well, so an undisposed wrapper still tears down the
			// native object it owns when the collector reaches it.
			Release();
		}

		[Description("Finalizer")]
		private unsafe void Release()
		{
			// Borrowed pointers, with Allocated false, skip the teardown and are only cleared
			// below.
			if (Allocated)
			{
				miriRex.EdgeLine* native = This;
				if (native != null)
				{
					// The native teardown call runs before the raw memory is handed back,
					// mirroring the construct-then-allocate order of the constructor.
					miriRexNET.Module1.hh(native);
					miriRexNET.Module1.delete(native);
				}
			}
			// Clearing the pointer makes a second Release, from Dispose and then the finalizer or
			// from a repeated Dispose, a no-op.
			This = null;
		}

		/// <summary>Creates a void EdgeLine object</summary>
		[Description("Creates a void EdgeLine object")]
		public unsafe EdgeLine()
		{
			// Allocated is set before the allocation, so even a null allocation leaves the wrapper
			// marked as owning, and Release then just finds a null pointer.
			Allocated = true;
			// 416 bytes are reserved for the native object; every field offset used below, up to
			// 368, has to lie inside this block.
			miriRex.EdgeLine* Block = (miriRex.EdgeLine*)miriRexNET.Module1.@new(416u);
			bool constructed = false;

			try
			{
				if (Block != null)
				{
					// The native constructor runs on the raw block and its return value becomes
					// the stored pointer.
					This = miriRexNET.Module1.ajz(Block);
				}
				else
				{
					This = null;
				}
				// Reached only when construction did not throw; if it threw, the finally block
				// gives the raw block back so it is not leaked.
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					miriRexNET.Module1.delete(Block);
				}
			}
			// Keeps this wrapper reachable until construction is done, so the finalizer cannot run
			// Release on a half-built object.
			GC.KeepAlive(this);
		}

		/// <summary>Initializing constructor (reserved)</summary>
		[Description("Initializing constructor (reserved)")]
		public unsafe EdgeLine(miriRex.EdgeLine* This)
		{
			// Wraps a pointer owned elsewhere; this wrapper never deletes it, so the owner must
			// keep it alive for as long as the wrapper is used.
			Allocated = false;
			this.This = This;
		}

		/// <summary>Breadth of the edge detection probe, in pixels</summary>
		[Description("Breadth of the edge detection probe, in pixels")]
		public unsafe int Breadth
		{
			get
			{
				return *(int*)((nint)This + 48);
			}
			set
			{
				*(int*)((nint)This + 48) = value;
			}
		}

		/// <summary>Longitudinal filter strength for noise removal</summary>
		[Description("Longitudinal filter strength for noise removal")]
		public unsafe int Smoothing
		{
			get
			{
				return *(int*)((nint)This + 52);
			}
			set
			{
				*(int*)((nint)This + 52) = value;
			}
		}

		/// <summary>Noise level under which signal values are ignored</summary>
		[Description("Noise level under which signal values are ignored")]
		public unsafe int Noise
		{
			get
			{
				return *(int*)((nint)This + 56);
			}
			set
			{
				*(int*)((nint)This + 56) = value;
			}
		}

		/// <summary>Slope level under which signal peaks are not considered as valid points</summary>
		[Description("Slope level under which signal peaks are not considered as valid points")]
		public unsafe int MinimumSlope
		{
			get
			{
				return *(int*)((nint)This + 60);
			}
			set
			{
				*(int*)((nint)This + 60) = value;
			}
		}

		/// <summary>The minimum value of the Step feature; below this value, the edge is ignored</summary>
		[Description("The minimum value of the Step feature; below this value, the edge is ignored")]
		public unsafe int MinimumStep
		{
			get
			{
				return *(int*)((nint)This + 64);
			}
			set
			{
				*(int*)((nint)This + 64) = value;
			}
		}

		/// <summary>The minimum value of the Span feature; below this value, the edge is ignored</summary>
		[Description("The minimum value of the Span feature; below this value, the edge is ignored")]
		public unsafe int MinimumSpan
		{
			get
			{
				return *(int*)((nint)This + 68);
			}
			set
			{
				*(int*)((nint)This + 68) = value;
			}
		}

		/// <summary>Allowed transition polarity of the detected edges</summary>
		[Description("Allowed transition polarity of the detected edges")]
		public unsafe Polarities Polarity
		{
			get
			{
				return (Polarities)(*(int*)((nint)This + 72));
			}
			set
			{
				*(int*)((nint)This + 72) = (int)value;
			}
		}

		/// <summary>When edges of the same polarity are next to each other, they may fail to be separated. When the split peaks mode is in action the touching edges are separated and only the strongest one is kept</summary>
		[Description("When edges of the same polarity are next to each other, they may fail to be separated. When the split peaks mode is in action the touching edges are separated and only the strongest one is kept")]
		public unsafe bool SplitPeaks
		{
			// The flag is one native byte; U1 marshalling keeps the C# bool at that single-byte
			// size.
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((nint)This + 76) = value;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Any nonzero byte reads as true, not only the value 1.
				return *(byte*)((nint)This + 76) != 0;
			}
		}

		/// <summary>Number of detected edge points</summary>
		[Description("Number of detected edge points")]
		public unsafe int NumPoints(Polarities Polarity)
		{
			// The detector pointer is passed as an EdgePoint pointer, so the count comes from the
			// shared EdgePoint part of the native object.
			int result = miriRexNET.Module1.aes((miriRex.EdgePoint*)This, (miriRex.Polarities)Polarity);
			// Keeps the wrapper alive until the native call returns, so the finalizer cannot free
			// This while native code still uses it.
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Moves the gauge to the desired location</summary>
		[Description("Moves the gauge to the desired location")]
		public unsafe void Locate(double Width)
		{
			miriRexNET.Module1.aka(This, Width);
			GC.KeepAlive(this);
		}

		/// <summary>Width of the sampled region, in pixels</summary>
		[Description("Width of the sampled region, in pixels")]
		public unsafe double Width
		{
			get
			{
				return *(double*)((nint)This + 256);
			}
			set
			{
				*(double*)((nint)This + 256) = value;
			}
		}

		/// <summary>Spacing of the sampling profiles, in pixels</summary>
		[Description("Spacing of the sampling profiles, in pixels")]
		public unsafe double Density
		{
			get
			{
				return *(double*)((nint)This + 264);
			}
			set
			{
				*(double*)((nint)This + 264) = value;
			}
		}

		/// <summary>Empty space at the line endpoints where sampling is avoided (in the vicinity of corners)</summary>
		[Description("Empty space at the line endpoints where sampling is avoided (in the vicinity of corners)")]
		public unsafe double Clearance
		{
			get
			{
				return *(double*)((nint)This + 272);
			}
			set
			{
				*(double*)((nint)This + 272) = value;
			}
		}

		/// <summary>When true, the image is sampled perpendicularly to the reference line; otherwise only sampling is made horizontally or vertically to avoid interpolation</summary>
		[Description("When true, the image is sampled perpendicularly to the reference line; otherwise only sampling is made horizontally or vertically to avoid interpolation")]
		public unsafe bool Oblique
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((nint)This + 280) = value;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((nint)This + 280) != 0;
			}
		}

		/// <summary>Select among the fitting options as defined by enum FittingSide; FittingOver by default</summary>
		[Description("Select among the fitting options as defined by enum FittingSide; FittingOver by default")]
		public unsafe FittingSide Fitting
		{
			get
			{
				return (FittingSide)(*(int*)((nint)This + 284));
			}
			set
			{
				*(int*)((nint)This + 284) = (int)value;
			}
		}

		/// <summary>Locate the edge near the reference line</summary>
		[Description("Locate the edge near the reference line")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, Geometry Calibrator, EdgeSelection EdgeIndex)
		{
			// Returns whether the native detection succeeded; read the fitted results only after a
			// true return.
			bool result = miriRexNET.Module1.akb(This, Src.This, Calibrator.This, (int)EdgeIndex);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Locate the edge near the reference line</summary>
		[Description("Locate the edge near the reference line")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, EdgeSelection EdgeIndex)
		{
			// Same detection without a Calibrator argument.
			bool result = miriRexNET.Module1.akb(This, Src.This, (int)EdgeIndex);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Total number of profiles to be sampled</summary>
		[Description("Total number of profiles to be sampled")]
		public unsafe int NumSamples
		{
			get
			{
				return *(int*)((nint)This + 288);
			}
		}

		/// <summary>All for normal operation, as by default, or index in the range 0..NumSamples-1 to evaluate a single sample, before a FittedPoint query</summary>
		[Description("All for normal operation, as by default, or index in the range 0..NumSamples-1 to evaluate a single sample, before a FittedPoint query")]
		public unsafe int SampleIndex
		{
			get
			{
				// Per the documented contract, this is either the All value or an index in
				// 0..NumSamples-1, set before a FittedPoint query.
				return *(int*)((nint)This + 292);
			}
			set
			{
				*(int*)((nint)This + 292) = value;
			}
		}

		/// <summary>Orientation angle of the fitted line, from horizontal, clockwise</summary>
		[Description("Orientation angle of the fitted line, from horizontal, clockwise")]
		public unsafe double FittedAngle
		{
			get
			{
				// Measured from horizontal and clockwise, as the summary states.
				return *(double*)((nint)This + 328);
			}
		}

		/// <summary>Number of detected points used for the fitting, after outlier rejection</summary>
		[Description("Number of detected points used for the fitting, after outlier rejection")]
		public unsafe int NumDetectedPoints
		{
			// The offsets of the detected and fitted counts swap compared with EdgeArc; the
			// summaries here go by offset, so check the offset, not the name, when changing
			// either.
			get
			{
				return *(int*)((nint)This + 336);
			}
		}

		/// <summary>Average distance between the fitted line and the measured points, in pixels; can be used as a linearity criterion</summary>
		[Description("Average distance between the fitted line and the measured points, in pixels; can be used as a linearity criterion")]
		public unsafe double Deviation
		{
			get
			{
				return *(double*)((nint)This + 344);
			}
		}

		/// <summary>Number of points detected along the edge</summary>
		[Description("Number of points detected along the edge")]
		public unsafe int NumFittedPoints
		{
			get
			{
				return *(int*)((nint)This + 352);
			}
		}

		/// <summary>Average distance between the fitted line and the measured points, in pixels, after outlier rejection</summary>
		[Description("Average distance between the fitted line and the measured points, in pixels, after outlier rejection")]
		public unsafe double RobustDeviation
		{
			get
			{
				return *(double*)((nint)This + 360);
			}
		}

		/// <summary>Moves the gauge so that the reference line overlaps the fitted line</summary>
		[Description("Moves the gauge so that the reference line overlaps the fitted line")]
		public unsafe void Realign()
		{
			miriRexNET.Module1.akd(This);
			GC.KeepAlive(this);
		}

		/// <summary>Load the edge line parameters from a file (ASCII or UNICODE path and name)</summary>
		[Description("Load the edge line parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(string PathName)
		{
			// The path is copied to unmanaged memory as UTF-16; the native call gets a
			// wide-character pointer.
			nint ptr = Marshal.StringToHGlobalUni(PathName);
			char* Chars = (char*)ptr;
			try
			{
				miriRexNET.Module1.ake(This, Chars);
			}
			finally
			{
				// Freed right after the call, so native code must not keep the path pointer; freed
				// as well when ake throws.
				Marshal.FreeHGlobal((nint)Chars);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Load the edge line parameters from a file (ASCII or UNICODE path and name)</summary>
		[Description("Load the edge line parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(sbyte* PathName)
		{
			// Narrow-string form; the caller owns the buffer and must keep it valid and
			// null-terminated for the call.
			miriRexNET.Module1.ake(This, PathName);
			GC.KeepAlive(this);
		}

		/// <summary>Save the edge line parameters to a file (ASCII or UNICODE path and name)</summary>
		[Description("Save the edge line parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(string PathName)
		{
			// Same copy-and-free pattern as Read, going to the native save call.
			nint ptr = Marshal.StringToHGlobalUni(PathName);
			char* Chars = (char*)ptr;
			try
			{
				miriRexNET.Module1.akf(This, Chars);
			}
			finally
			{
				Marshal.FreeHGlobal((nint)Chars);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Save the edge line parameters to a file (ASCII or UNICODE path and name)</summary>
		[Description("Save the edge line parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(sbyte* PathName)
		{
			miriRexNET.Module1.akf(This, PathName);
			GC.KeepAlive(this);
		}

		/// <summary>Renders the gauge in the current drawing window</summary>
		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw(Geometry Calibrator, [MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			miriRexNET.Module1.akg(This, Calibrator.This, Handles, Points);
			GC.KeepAlive(this);
		}

		/// <summary>Renders the gauge in the current drawing window</summary>
		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			miriRexNET.Module1.akg(This, Handles, Points);
			GC.KeepAlive(this);
		}

		/// <summary>Returns the dragging handle under the cursor, or NoHandle</summary>
		[Description("Returns the dragging handle under the cursor, or NoHandle")]
		public unsafe DraggingHandles HitHandle(int CursorX, int CursorY)
		{
			miriRex.DraggingHandles result = miriRexNET.Module1.akh(This, CursorX, CursorY);
			GC.KeepAlive(this);
			return (DraggingHandles)result;
		}

		/// <summary>Identity of the last dragging handle hit</summary>
		[Description("Identity of the last dragging handle hit")]
		public unsafe DraggingHandles Handle
		{
			get
			{
				// Reads a stored field, so the result reflects the last HitHandle call, not the
				// current cursor position.
				int result = *(int*)((nint)This + 368);
				GC.KeepAlive(this);
				return (DraggingHandles)result;
			}
		}

		/// <summary>Hint for the choice of the cursor shape when a handle has been hit</summary>
		[Description("Hint for the choice of the cursor shape when a handle has been hit")]
		public unsafe int HandleOctant
		{
			get
			{
				// Computed by native code on each read rather than stored.
				int result = miriRexNET.Module1.aki(This);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Move the current dragging handle</summary>
		[Description("Move the current dragging handle")]
		public unsafe void Drag(int CursorX, int CursorY)
		{
			// Acts on the handle recorded by the last HitHandle call, so HitHandle must run first.
			miriRexNET.Module1.akj(This, CursorX, CursorY);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Disposing and finalizing do the same work; the flag is not checked because only native
		/// memory is released.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			Release();
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// The native object is already gone, so the finalizer is skipped to avoid a redundant
			// Release.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
