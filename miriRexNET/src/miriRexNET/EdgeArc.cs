using miriRex;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using miriRexNET;

namespace miriRexNET
{
	/// <summary>Edge arc detector; will detect the curved edges that follow a given circular arc (or circle) and fit it accurately</summary>
	[Description("Edge arc detector; will detect the curved edges that follow a given circular arc (or circle) and fit it accurately")]
	public class EdgeArc : IDisposable
	{
		/// <summary>
		/// Raw pointer to the native arc detector; every property reads or writes fixed byte
		/// offsets from it, so it must be non-null before any member other than the constructors or
		/// Release is used.
		/// </summary>
		public unsafe miriRex.EdgeArc* This;

		/// <summary>
		/// True only when this wrapper created the native object itself; a wrapper over a borrowed
		/// pointer never deletes it.
		/// </summary>
		public bool Allocated;

		~EdgeArc()
		{
			// The finalizer runs Release as well, so an undisposed wrapper still tears down the
			// native object it owns.
			Release();
		}

		[Description("Finalizer")]
		private unsafe void Release()
		{
			// Borrowed pointers skip the teardown and are only cleared below.
			if (Allocated)
			{
				miriRex.EdgeArc* native = This;
				if (native != null)
				{
					// The native teardown call runs before the raw memory is handed back.
					miriRexNET.Module1.hj(native);
					miriRexNET.Module1.delete(native);
				}
			}
			// Clearing the pointer makes repeated Release calls harmless no-ops.
			This = null;
		}

		/// <summary>Creates a void EdgeArc object</summary>
		[Description("Creates a void EdgeArc object")]
		public unsafe EdgeArc()
		{
			// Allocated is set before the allocation, so a null allocation still leaves the
			// wrapper marked as owning, with a null pointer.
			Allocated = true;
			// 440 bytes are reserved for the native object; every field offset used below, up to
			// 392, has to lie inside this block.
			miriRex.EdgeArc* tmp = (miriRex.EdgeArc*)miriRexNET.Module1.@new(440u);
			bool constructed = false;

			try
			{
				if (tmp != null)
				{
					This = miriRexNET.Module1.wc(tmp);
				}
				else
				{
					This = null;
				}
				// Reached only when the native constructor did not throw; otherwise the finally
				// block gives the raw block back.
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					miriRexNET.Module1.delete(tmp);
				}
			}
			// Keeps this wrapper reachable until construction is done, so the finalizer cannot run
			// early.
			GC.KeepAlive(this);
		}

		/// <summary>Initializing constructor (reserved)</summary>
		[Description("Initializing constructor (reserved)")]
		public unsafe EdgeArc(miriRex.EdgeArc* This)
		{
			// Wraps a pointer owned elsewhere; the owner must keep it alive for as long as this
			// wrapper is used.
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
			// One native byte; U1 marshalling keeps the bool at a single byte.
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
			// The arc detector pointer is passed as an EdgePoint pointer, so the count comes from
			// the shared EdgePoint part of the native object.
			int result = miriRexNET.Module1.aes((miriRex.EdgePoint*)This, (miriRex.Polarities)Polarity);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Moves the circle gauge to the desired location</summary>
		[Description("Moves the circle gauge to the desired location")]
		public unsafe void Locate(double Width, [MarshalAs(UnmanagedType.U1)] bool Closed)
		{
			// Closed is passed along with the width; it is also stored as a byte at offset 321,
			// which the Closed property exposes.
			miriRexNET.Module1.wd(This, Width, Closed);
			GC.KeepAlive(this);
		}

		/// <summary>Radius of the nominal center of the gauge, in pixels</summary>
		[Description("Radius of the nominal center of the gauge, in pixels")]
		public unsafe double Radius
		{
			get
			{
				// Read-only here; it changes through Locate, Realign or dragging, not through a
				// setter.
				return *(double*)((nint)This + 288);
			}
		}

		/// <summary>Width of the sampled region, in pixels</summary>
		[Description("Width of the sampled region, in pixels")]
		public unsafe double Width
		{
			get
			{
				return *(double*)((nint)This + 296);
			}
			set
			{
				*(double*)((nint)This + 296) = value;
			}
		}

		/// <summary>Spacing between the sampling profiles</summary>
		[Description("Spacing between the sampling profiles")]
		public unsafe double Density
		{
			get
			{
				return *(double*)((nint)This + 304);
			}
			set
			{
				*(double*)((nint)This + 304) = value;
			}
		}

		/// <summary>Empty space at the arc endpoints where sampling is avoided</summary>
		[Description("Empty space at the arc endpoints where sampling is avoided")]
		public unsafe double Clearance
		{
			get
			{
				return *(double*)((nint)This + 312);
			}
			set
			{
				*(double*)((nint)This + 312) = value;
			}
		}

		/// <summary>When true, the image is sampled perpendicularly to the arc; otherwise, only vertical and horizontal profiles are used to avoid resampling</summary>
		[Description("When true, the image is sampled perpendicularly to the arc; otherwise, only vertical and horizontal profiles are used to avoid resampling")]
		public unsafe bool Oblique
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((nint)This + 320) = value;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((nint)This + 320) != 0;
			}
		}

		/// <summary>When true, the gauge is a full circle</summary>
		[Description("When true, the gauge is a full circle")]
		public unsafe bool Closed
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				*(bool*)((nint)This + 321) = value;
			}
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return *(byte*)((nint)This + 321) != 0;
			}
		}

		/// <summary>Select among the fitting options as defined by enum FittingSide; FittingOver by default</summary>
		[Description("Select among the fitting options as defined by enum FittingSide; FittingOver by default")]
		public unsafe FittingSide Fitting
		{
			get
			{
				return (FittingSide)(*(int*)((nint)This + 324));
			}
			set
			{
				*(int*)((nint)This + 324) = (int)value;
			}
		}

		/// <summary>Locate the edge near the reference arc</summary>
		[Description("Locate the edge near the reference arc")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, Geometry Calibrator, EdgeSelection EdgeIndex)
		{
			// Returns whether the native detection succeeded; read the fitted results only after a
			// true return.
			bool result = miriRexNET.Module1.we(This, Src.This, Calibrator.This, (int)EdgeIndex);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Locate the edge near the reference arc</summary>
		[Description("Locate the edge near the reference arc")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, EdgeSelection EdgeIndex)
		{
			// Same detection without a Calibrator argument.
			bool result = miriRexNET.Module1.we(This, Src.This, (int)EdgeIndex);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>Total number of profiles to be sampled</summary>
		[Description("Total number of profiles to be sampled")]
		public unsafe int NumSamples
		{
			get
			{
				return *(int*)((nint)This + 328);
			}
		}

		/// <summary>All for normal operation, as by default, or an index in the range 0..NumSamples-1 to evaluate a single sample, before a FittedPoint query</summary>
		[Description("All for normal operation, as by default, or an index in the range 0..NumSamples-1 to evaluate a single sample, before a FittedPoint query")]
		public unsafe int SampleIndex
		{
			get
			{
				// Per the documented contract, this is either All or an index in 0..NumSamples-1,
				// set before a FittedPoint query.
				return *(int*)((nint)This + 332);
			}
			set
			{
				*(int*)((nint)This + 332) = value;
			}
		}

		/// <summary>Detect the edges crossed by the circle; the results are retrieved as those of an EdgePoint</summary>
		[Description("Detect the edges crossed by the circle; the results are retrieved as those of an EdgePoint")]
		public unsafe void DetectAlong(Image Src)
		{
			// Returns nothing; the results are read through the EdgePoint queries such as
			// NumPoints, not through the fitted-circle fields.
			miriRexNET.Module1.wg(This, Src.This);
			GC.KeepAlive(this);
		}

		/// <summary>Radius of the fitted circle</summary>
		[Description("Radius of the fitted circle")]
		public unsafe double FittedRadius
		{
			get
			{
				return *(double*)((nint)This + 352);
			}
		}

		/// <summary>Number of points detected along the edge</summary>
		[Description("Number of points detected along the edge")]
		public unsafe int NumDetectedPoints
		{
			get
			{
				// The offsets of the detected and fitted counts swap compared with EdgeLine; the
				// summaries here go by offset, so check the offset, not the name.
				return *(int*)((nint)This + 360);
			}
		}

		/// <summary>Average distance between the fitted circle and the measured points, in pixels; can be used as a circularity criterion</summary>
		[Description("Average distance between the fitted circle and the measured points, in pixels; can be used as a circularity criterion")]
		public unsafe double Deviation
		{
			get
			{
				return *(double*)((nint)This + 368);
			}
		}

		/// <summary>Number of detected points used for the fitting, after outlier rejection</summary>
		[Description("Number of detected points used for the fitting, after outlier rejection")]
		public unsafe int NumFittedPoints
		{
			get
			{
				return *(int*)((nint)This + 376);
			}
		}

		/// <summary>Average distance between the fitted circle and the measured points, in pixels, after outlier rejection</summary>
		[Description("Average distance between the fitted circle and the measured points, in pixels, after outlier rejection")]
		public unsafe double RobustDeviation
		{
			get
			{
				return *(double*)((nint)This + 384);
			}
		}

		/// <summary>Moves the gauge so that the reference arc overlaps the fitted arc</summary>
		[Description("Moves the gauge so that the reference arc overlaps the fitted arc")]
		public unsafe void Realign()
		{
			miriRexNET.Module1.wh(This);
			GC.KeepAlive(this);
		}

		/// <summary>Load the edge arc parameters from a file (ASCII or UNICODE path and name)</summary>
		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(string PathName)
		{
			// The path is copied to unmanaged memory as UTF-16 for the native load call.
			nint ptr = Marshal.StringToHGlobalUni(PathName);
			char* PathName2 = (char*)(void*)ptr;
			try
			{
				miriRexNET.Module1.wi(This, PathName2);
			}
			finally
			{
				// Freed right after the call, so native code must not keep the pointer; freed as well
				// when wi throws.
				Marshal.FreeHGlobal((nint)PathName2);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Load the edge arc parameters from a file (ASCII or UNICODE path and name)</summary>
		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(sbyte* PathName)
		{
			// Narrow-string form; the caller keeps the buffer valid and null-terminated for the
			// call.
			miriRexNET.Module1.wi(This, PathName);
			GC.KeepAlive(this);
		}

		/// <summary>Save the edge arc parameters to a file (ASCII or UNICODE path and name)</summary>
		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(string PathName)
		{
			nint ptr = Marshal.StringToHGlobalUni(PathName);
			char* PathName2 = (char*)(void*)ptr;
			try
			{
				miriRexNET.Module1.wj(This, PathName2);
			}
			finally
			{
				// Freed right after the save, also when wj throws.
				Marshal.FreeHGlobal((nint)PathName2);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Save the edge arc parameters to a file (ASCII or UNICODE path and name)</summary>
		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(sbyte* PathName)
		{
			miriRexNET.Module1.wj(This, PathName);
			GC.KeepAlive(this);
		}

		/// <summary>Renders the gauge in the current drawing window</summary>
		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw(Geometry Calibrator, [MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			miriRexNET.Module1.wk(This, Calibrator.This, Handles, Points);
			GC.KeepAlive(this);
		}

		/// <summary>Renders the gauge in the current drawing window</summary>
		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			miriRexNET.Module1.wk(This, Handles, Points);
			GC.KeepAlive(this);
		}

		/// <summary>Returns the dragging handle under the cursor, or NoHandle</summary>
		[Description("Returns the dragging handle under the cursor, or NoHandle")]
		public unsafe DraggingHandles HitHandle(int CursorX, int CursorY)
		{
			miriRex.DraggingHandles result = miriRexNET.Module1.wl(This, CursorX, CursorY);
			GC.KeepAlive(this);
			return (DraggingHandles)result;
		}

		/// <summary>Identity of the last dragging handle hit</summary>
		[Description("Identity of the last dragging handle hit")]
		public unsafe DraggingHandles Handle
		{
			get
			{
				// Unlike EdgeLine, this handle can also be written directly, which changes which
				// handle Drag moves next.
				return (DraggingHandles)(*(int*)((nint)This + 392));
			}
			set
			{
				*(int*)((nint)This + 392) = (int)value;
			}
		}

		/// <summary>Hint for the choice of the cursor shape when a handle has been hit</summary>
		[Description("Hint for the choice of the cursor shape when a handle has been hit")]
		public unsafe int HandleOctant
		{
			get
			{
				// Computed by native code on each read rather than stored.
				int result = miriRexNET.Module1.wm(This);
				GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>Move the current dragging handle</summary>
		[Description("Move the current dragging handle")]
		public unsafe void Drag(int CursorX, int CursorY)
		{
			// Moves the handle recorded by the last HitHandle call or set through Handle.
			miriRexNET.Module1.wn(This, CursorX, CursorY);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Disposing and finalizing do the same work; only native memory is released, so the flag
		/// is not checked.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			Release();
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// The native object is already released, so the finalizer is skipped.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
