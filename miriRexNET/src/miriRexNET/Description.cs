/*
 * Wraps four native vision objects (an arc gauge, an ellipse gauge, a rectangle gauge and a
 * template locator) in disposable managed classes. Each class holds a raw native pointer in This
 * and an ownership flag in Allocated. The default constructors get memory from Module1.@new, run a
 * Module1 construction call on it and keep the returned pointer. The pointer constructors wrap an
 * existing object without owning it. Most members pass This, and the This fields of any Image,
 * Geometry, Region, Poly or Path arguments, to a Module1 function and then keep the wrapper
 * reachable until that call returns; Dispose releases the native object only when the wrapper owns
 * it.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.InteropServices.Marshalling;

namespace miriRexNET
{
	/// <summary>
	/// Holds one native EdgeArc through This, which every member hands to Module1 as it stands, so
	/// the object must not be used after Dispose has set This to null.
	/// </summary>
	[Description("Edge arc detector; will detect the curved edges that follow a given circular arc (or circle) and fit it accurately")]
	public unsafe class EdgeArc : IDisposable
	{
		/// <summary>
		/// Native object address used by every call; ReleaseNative sets it to null, and it is also
		/// null if Module1.@new returned null.
		/// </summary>
		public unsafe miriRex.EdgeArc *This;
		/// <summary>
		/// True only when the default constructor created the native object; a wrapper built from
		/// an existing pointer leaves it false, so ReleaseNative never deletes memory this wrapper
		/// did not allocate.
		/// </summary>
		public bool Allocated;

		/// <summary>
		/// For owned wrappers, passes the pointer to Module1.nn and then to Module1.delete, in that
		/// order; This is cleared in every case, so a repeat call finds null and releases nothing,
		/// and a borrowed wrapper just drops its pointer.
		/// </summary>
		[Description("Finalizer")]
		void ReleaseNative()
		{
			if (Allocated)
			{
				miriRex.EdgeArc *me;
				me = This;
				if (me != null)
				{
					Module1.nn(me);

					Module1.delete(me);
				}
			}
			
			// Cleared even when the object is not owned, so the wrapper no longer refers to native
			// memory after release.
			This = null;
		}

		[Description("Creates a void EdgeArc object")]
		public unsafe EdgeArc()
		{
			// Set before allocation, so ReleaseNative treats this wrapper as the owner even if the
			// pointer ends up null.
			Allocated = true;
			miriRex.EdgeArc *__p;
			// 504 is the size argument handed to Module1.@new; the result is cast to the native
			// type before construction runs on it.
			__p = (miriRex.EdgeArc*)(Module1.@new(504));
			// Stays false until construction has returned; if Module1.acd throws, the finally
			// block gives the raw block back to Module1.delete so it is not left behind by the
			// failed constructor.
			bool constructed = false;
			try {
				// A null block from Module1.@new leaves This null instead of running construction
				// on it.
				if (__p != null)
					This = Module1.acd(__p);
				else
					This = null;
				constructed = true;
			} finally {
				if (!constructed) Module1.delete(__p);
			}
// Keeps the wrapper reachable until the native construction has completed.
GC.KeepAlive(this);
		}

		[Description("Initializing constructor (reserved)")]
		public unsafe EdgeArc(miriRex.EdgeArc *This)
		{
			// Borrowing constructor: Dispose will only clear This here, and whoever created the
			// native object keeps responsibility for its lifetime.
			Allocated = false;
			
			this.This = This;
		}

		[Description("Number of detected edge points")]
		public unsafe int NumPoints(miriRexNET.Polarities Polarity)
		{
			int returnValue;
			// The EdgeArc pointer is passed as an EdgePoint pointer to Module1.akt, the same
			// routine the ellipse and rectangle wrappers call, and the managed Polarities value is
			// cast to the native enum of the same name.
			returnValue = Module1.akt((miriRex.EdgePoint*)This, (miriRex.Polarities)Polarity);
// Holds the wrapper reachable until Module1.akt has returned.
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Moves the circle gauge to the desired location")]
		public unsafe void Locate(double Width, [MarshalAs(UnmanagedType.U1)] bool Closed)
		{
			// Width and Closed go straight to Module1.ace with no range check here.
			Module1.ace(This, Width, Closed);
GC.KeepAlive(this);
		}

		[Description("Locate the edge near the reference arc")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, Geometry Calibrator, miriRexNET.EdgeSelection EdgeIndex)
		{
			bool returnValue;
			// Returns the bool from Module1.acf unchanged; EdgeIndex is passed as its int value,
			// and Src and Calibrator must be non-null because their This fields are read before
			// the call.
			returnValue = Module1.acf(This, Src.This, Calibrator.This, (int)EdgeIndex);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Locate the edge near the reference arc")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, miriRexNET.EdgeSelection EdgeIndex)
		{
			bool returnValue;
			// Same as the calibrated overload, but with no Geometry argument passed to
			// Module1.acf.
			returnValue = Module1.acf(This, Src.This, (int)EdgeIndex);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Detect the edges crossed by the circle; the results are retrieved as those of an EdgePoint")]
		public unsafe void DetectAlong(Image Src)
		{
			// Results land in the native object, to be read through the count methods rather than
			// returned here.
			Module1.ach(This, Src.This);
GC.KeepAlive(this);
		}

		[Description("Moves the gauge so that the reference arc overlaps the fitted arc")]
		public unsafe void Realign()
		{
			// Changes only the native gauge state held behind This.
			Module1.aci(This);
GC.KeepAlive(this);
		}

		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			// Copies the string into a new unmanaged UTF-16 buffer that ends in a null character;
			// a null PathName yields IntPtr.Zero, so a null pointer would reach Module1.acj.
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.acj(This, _PathName);
			
			// The buffer is freed as soon as Module1.acj returns, so the pointer is only valid
			// during that call.
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(sbyte *PathName)
		{
			// Passes the caller's byte string as is; the caller owns that buffer and must keep it
			// valid during the call.
			Module1.acj(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			// Same copy-and-free steps as Read(string), with Module1.ack receiving the path.
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.ack(This, _PathName);
			
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(sbyte *PathName)
		{
			// No copy is made; the caller's buffer goes straight to Module1.ack.
			Module1.ack(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw(Geometry Calibrator, [MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			// Handles and Points are forwarded as given; only this overload also passes
			// Calibrator.This.
			Module1.acl(This, Calibrator.This, Handles, Points);
GC.KeepAlive(this);
		}

		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			Module1.acl(This, Handles, Points);
GC.KeepAlive(this);
		}

		[Description("Returns the dragging handle under the cursor, or NoHandle")]
		public unsafe miriRexNET.DraggingHandles HitHandle(int CursorX, int CursorY)
		{
			miriRexNET.DraggingHandles returnValue;
			// The native int is cast to DraggingHandles without a range check, so a value with no
			// named member comes back as a bare number.
			returnValue = (miriRexNET.DraggingHandles)Module1.acm(This, CursorX, CursorY);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Hint for the choice of the cursor shape when a handle has been hit")]
		public unsafe int HandleOctant
		{
			get
			{
				int returnValue;
				// Read from the native side on each access; nothing is cached in the wrapper.
				returnValue = Module1.acn(This);
GC.KeepAlive(this);
				return returnValue;
			}
		}

		[Description("Move the current dragging handle")]
		public unsafe void Drag(int CursorX, int CursorY)
		{
			// Cursor coordinates are ints here, as in HitHandle.
			Module1.aco(This, CursorX, CursorY);
GC.KeepAlive(this);
		}

		private void Destroy()
		{
			// Runs the same release as Dispose, without calling GC.SuppressFinalize.
			ReleaseNative();
		}

		/// <summary>
		/// Both branches run ReleaseNative, so the result does not depend on disposing; an override
		/// should still call this base method so the native object is released.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseNative();
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			// Releases through Dispose(true) and then tells the runtime not to finalize this
			// object; a second Dispose finds This null and releases nothing.
			Dispose(true);
			GC.SuppressFinalize(this);
GC.KeepAlive(this);
		}
	}
}
namespace miriRexNET
{
	/// <summary>
	/// Same ownership and forwarding scheme as EdgeArc, built on the native EdgeEllipse with its
	/// own Module1 calls; unlike EdgeArc it has no DetectAlong.
	/// </summary>
	[Description("Edge ellipse detector; will detect the curved edges that follow a given elliptic arc (or ellipse) and fit it accurately")]
	public unsafe class EdgeEllipse : IDisposable
	{
		/// <summary>
		/// Native EdgeEllipse address; null after ReleaseNative or when allocation returned null.
		/// </summary>
		public unsafe miriRex.EdgeEllipse *This;
		/// <summary>
		/// Decides whether ReleaseNative deletes the native object or only forgets the pointer.
		/// </summary>
		public bool Allocated;

		[Description("Finalizer")]
		void ReleaseNative()
		{
			if (Allocated)
			{
				miriRex.EdgeEllipse *me;
				me = This;
				if (me != null)
				{
					// Module1.np runs on the pointer before Module1.delete; This is cleared
					// afterwards in every case.
					Module1.np(me);

					Module1.delete(me);
				}
			}
			
			This = null;
		}

		[Description("Creates a void EdgeEllipse object")]
		public unsafe EdgeEllipse()
		{
			Allocated = true;
			miriRex.EdgeEllipse *__p;
			// 656 is the size handed to Module1.@new; if Module1.avv throws, the finally block
			// deletes the raw block.
			__p = (miriRex.EdgeEllipse*)(Module1.@new(656));
			bool constructed = false;
			try {
				if (__p != null)
					This = Module1.avv(__p);
				else
					This = null;
				constructed = true;
			} finally {
				if (!constructed) Module1.delete(__p);
			}
GC.KeepAlive(this);
		}

		[Description("Initializing constructor (reserved)")]
		public unsafe EdgeEllipse(miriRex.EdgeEllipse *This)
		{
			// Not owned: disposing this wrapper leaves the native ellipse alive.
			Allocated = false;
			
			this.This = This;
		}

		[Description("Number of detected edge points")]
		public unsafe int NumPoints(miriRexNET.Polarities Polarity)
		{
			int returnValue;
			// Shares Module1.akt with the other gauges by casting This to an EdgePoint pointer.
			returnValue = Module1.akt((miriRex.EdgePoint*)This, (miriRex.Polarities)Polarity);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Set the position of the gauge, using five handle points")]
		public unsafe void Locate(double Width, [MarshalAs(UnmanagedType.U1)] bool Closed)
		{
			// Width and Closed are forwarded to Module1.avw unchanged.
			Module1.avw(This, Width, Closed);
GC.KeepAlive(this);
		}

		[Description("Locate the elliptic edge near the reference ellipse, with integrated calibration")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, Geometry Calibrator, miriRexNET.EdgeSelection EdgeIndex)
		{
			bool returnValue;
			// Src and Calibrator must be non-null, since their This fields are read; the native
			// bool is returned as is.
			returnValue = Module1.avx(This, Src.This, Calibrator.This, (int)EdgeIndex);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Locate the elliptic edge near the reference ellipse")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, miriRexNET.EdgeSelection EdgeIndex)
		{
			bool returnValue;
			// Same as the calibrated overload, without a Geometry argument.
			returnValue = Module1.avx(This, Src.This, (int)EdgeIndex);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Moves the gauge so that the reference arc overlaps the fitted arc")]
		public unsafe void Realign()
		{
			Module1.avz(This);
GC.KeepAlive(this);
		}

		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			// Unmanaged UTF-16 copy of the path, freed right after Module1.awa returns.
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.awa(This, _PathName);
			
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(sbyte *PathName)
		{
			Module1.awa(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			// Unmanaged UTF-16 copy of the path, freed right after Module1.awb returns.
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.awb(This, _PathName);
			
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(sbyte *PathName)
		{
			Module1.awb(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Renders the gauge in the current drawing window, with calibration")]
		public unsafe void Draw(Geometry Calibrator, [MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			Module1.awc(This, Calibrator.This, Handles, Points);
GC.KeepAlive(this);
		}

		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			Module1.awc(This, Handles, Points);
GC.KeepAlive(this);
		}

		[Description("Returns the dragging handle under the cursor, or NoHandle")]
		public unsafe miriRexNET.DraggingHandles HitHandle(int CursorX, int CursorY)
		{
			miriRexNET.DraggingHandles returnValue;
			// Integer cursor position; the native result is cast to DraggingHandles unchecked.
			returnValue = (miriRexNET.DraggingHandles)Module1.awd(This, CursorX, CursorY);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Hint for the choice of the cursor shape when a handle has been hit")]
		public unsafe int HandleOctant
		{
			get
			{
				int returnValue;
				returnValue = Module1.awe(This);
GC.KeepAlive(this);
				return returnValue;
			}
		}

		[Description("Move the current dragging handle")]
		public unsafe void Drag(int CursorX, int CursorY)
		{
			Module1.awf(This, CursorX, CursorY);
GC.KeepAlive(this);
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		/// <summary>
		/// Same release in both branches, as in EdgeArc.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseNative();
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			// A repeat call finds This null and does nothing further.
			Dispose(true);
			GC.SuppressFinalize(this);
GC.KeepAlive(this);
		}
	}
}
namespace miriRexNET
{
	/// <summary>
	/// Wraps the native EdgeRectangle; unlike the arc and ellipse wrappers it reports point counts
	/// per side, has no Locate, and takes double cursor coordinates for hit testing and dragging.
	/// </summary>
	[Description("Creates a void EdgeRectangle object")]
	public unsafe class EdgeRectangle : IDisposable
	{
		public unsafe miriRex.EdgeRectangle *This;
		public bool Allocated;

		[Description("Finalizer")]
		void ReleaseNative()
		{
			if (Allocated)
			{
				miriRex.EdgeRectangle *me;
				me = This;
				if (me != null)
				{
					// Module1.nr runs on the pointer, then Module1.delete, only for an owned
					// wrapper.
					Module1.nr(me);

					Module1.delete(me);
				}
			}
			
			This = null;
		}

		[Description("Creates a void EdgeRectangle object")]
		public unsafe EdgeRectangle()
		{
			Allocated = true;
			miriRex.EdgeRectangle *__p;
			// 576 is the size passed to Module1.@new; if Module1.uy throws, the raw block is
			// deleted in the finally block.
			__p = (miriRex.EdgeRectangle*)(Module1.@new(576));
			bool constructed = false;
			try {
				if (__p != null)
					This = Module1.uy(__p);
				else
					This = null;
				constructed = true;
			} finally {
				if (!constructed) Module1.delete(__p);
			}
GC.KeepAlive(this);
		}

		[Description("Initializing constructor (reserved)")]
		public unsafe EdgeRectangle(miriRex.EdgeRectangle *This)
		{
			// Borrowed pointer: ReleaseNative will only clear This.
			Allocated = false;
			
			this.This = This;
		}

		[Description("Number of detected edge points")]
		public unsafe int NumPoints(miriRexNET.Polarities Polarity)
		{
			int returnValue;
			// The rectangle pointer is cast to an EdgePoint pointer for the shared Module1.akt
			// count.
			returnValue = Module1.akt((miriRex.EdgePoint*)This, (miriRex.Polarities)Polarity);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Locate the edges near the reference rectangle")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, Geometry Calibrator, miriRexNET.EdgeSelection EdgeIndex)
		{
			bool returnValue;
			// The native bool is returned unchanged; EdgeIndex travels as its int value.
			returnValue = Module1.vb(This, Src.This, Calibrator.This, (int)EdgeIndex);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Locate the edges near the reference rectangle")]
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Detect(Image Src, miriRexNET.EdgeSelection EdgeIndex)
		{
			bool returnValue;
			returnValue = Module1.vb(This, Src.This, (int)EdgeIndex);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Number of points detected along the edges; per side")]
		public unsafe int NumDetectedPoints(int Side)
		{
			int returnValue;
			// Side is passed to Module1.ve without a check here; its valid range is set on the
			// native side.
			returnValue = Module1.ve(This, Side);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Number of detected points used for the fitting, after outlier rejection; per side")]
		public unsafe int NumFittedPoints(int Side)
		{
			int returnValue;
			// Compare with NumDetectedPoints for the same Side to see how many points were dropped
			// before fitting.
			returnValue = Module1.vf(This, Side);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Moves the gauge so that the reference rectangle overlaps the fitted rectangle")]
		public unsafe void Realign()
		{
			Module1.vg(This);
GC.KeepAlive(this);
		}

		[Description("Load the edge rectangle parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.vh(This, _PathName);
			
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Load the edge rectangle parameters from a file (ASCII or UNICODE path and name)")]
		public unsafe void Read(sbyte *PathName)
		{
			Module1.vh(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Save the edge rectangle parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.vi(This, _PathName);
			
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Save the edge rectangle parameters to a file (ASCII or UNICODE path and name)")]
		public unsafe void Write(sbyte *PathName)
		{
			Module1.vi(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw(Geometry Calibrator, [MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			Module1.vj(This, Calibrator.This, Handles, Points);
GC.KeepAlive(this);
		}

		[Description("Renders the gauge in the current drawing window")]
		public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
		{
			// Same as the calibrated Draw, without the Geometry argument.
			Module1.vj(This, Handles, Points);
GC.KeepAlive(this);
		}

		[Description("Returns the dragging handle under the cursor, or NoHandle")]
		public unsafe miriRexNET.DraggingHandles HitHandle(double CursorX, double CursorY)
		{
			miriRexNET.DraggingHandles returnValue;
			// Cursor coordinates are doubles here, unlike the int coordinates of the other gauges.
			returnValue = (miriRexNET.DraggingHandles)Module1.vk(This, CursorX, CursorY);
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Hint for the choice of the cursor shape when a handle has been hit")]
		public unsafe int HandleOctant
		{
			get
			{
				int returnValue;
				returnValue = Module1.vl(This);
GC.KeepAlive(this);
				return returnValue;
			}
		}

		[Description("Move the current dragging handle")]
		public unsafe void Drag(double CursorX, double CursorY, Image Src)
		{
			// Passes the image itself, while the next overload passes only its width and height.
			Module1.vm(This, CursorX, CursorY, Src.This);
GC.KeepAlive(this);
		}

		[Description("Move the current dragging handle")]
		public unsafe void Drag(double CursorX, double CursorY, int SrcWidth, int SrcHeight)
		{
			// For callers that know the image size but have no Image object.
			Module1.vm(This, CursorX, CursorY, SrcWidth, SrcHeight);
GC.KeepAlive(this);
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		/// <summary>
		/// Both branches run ReleaseNative, so disposing makes no difference.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseNative();
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			// Then suppresses finalization; a repeat call releases nothing because This is already
			// null.
			Dispose(true);
			GC.SuppressFinalize(this);
GC.KeepAlive(this);
		}
	}
}
namespace miriRexNET
{
	/// <summary>
	/// Wraps the native Locator: Train records a template, optional SearchMask calls limit the
	/// area, Find stores the found instances in the native object, and the drawing, corner, edge
	/// point, hit test and Register members work on those stored results until Clear drops them.
	/// </summary>
	[Description("Template matching to accurately locate instances of a pre-recorded sub-image in another image")]
	public unsafe class Locator : IDisposable
	{
		public unsafe miriRex.Locator *This;
		public bool Allocated;

		[Description("Finalizer")]
		void ReleaseNative()
		{
			if (Allocated)
			{
				miriRex.Locator *me;
				me = This;
				if (me != null)
				{
					// Module1.nt runs before Module1.delete, only when this wrapper owns the
					// locator.
					Module1.nt(me);

					Module1.delete(me);
				}
			}
			
			This = null;
		}

		[Description("Creates a void Locator object")]
		public unsafe Locator()
		{
			Allocated = true;
			miriRex.Locator *__p;
			// 7864 is the size handed to Module1.@new; if Module1.wl throws, the finally block
			// deletes the block.
			__p = (miriRex.Locator*)(Module1.@new(7864));
			bool constructed = false;
			try {
				if (__p != null)
					This = Module1.wl(__p);
				else
					This = null;
				constructed = true;
			} finally {
				if (!constructed) Module1.delete(__p);
			}
GC.KeepAlive(this);
		}

		[Description("Initializing constructor (reserved)")]
		public unsafe Locator(miriRex.Locator *This)
		{
			// Not owned: Dispose will leave the native locator alive.
			Allocated = false;
			
			this.This = This;
		}

		[Description("Show a template image to the locator to let it find matching features")]
		public unsafe void Train(Region Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool SrcWindow)
		{
			// Mask is a Region here; the Image-mask overload calls Module1.wm with EdgeMask in the
			// same flag position.
			Module1.wm(This, Mask.This, Src.This, SrcWindow);
GC.KeepAlive(this);
		}

		[Description("Show a template image to the locator to let it find matching features; areas outside the region are defined as don't care")]
		public unsafe void Train(Image Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool EdgeMask)
		{
			Module1.wm(This, Mask.This, Src.This, EdgeMask);
GC.KeepAlive(this);
		}

		[Description("Show a template image to the locator to let it find matching features")]
		public unsafe void Train(Image Src, [MarshalAs(UnmanagedType.U1)] bool Disk)
		{
			// No mask argument; the Disk flag is forwarded as given.
			Module1.wm(This, Src.This, Disk);
GC.KeepAlive(this);
		}

		[Description("Maximum height of the search pyramid in the area mode; this is an advanced feature")]
		public unsafe int MaxAreaDepths
		{
			get
			{
				// Reads the first int stored at the native object's address directly, with no
				// Module1 call or GC.KeepAlive, so it depends on that field's place in the native
				// layout and must not be read once This is null.
				return *(int*)(This);
			}
		}

		[Description("Retrieve the image that was used for training")]
		public unsafe Image TemplateImage()
		{
			Image returnValue;
			// A new owned Image is created first, and its native pointer is filled by Module1.adf
			// from what Module1.wn returns, using the zero value of PixelTypes; the caller gets a
			// separate Image.
			returnValue =  new Image();
			miriRex.Image *t_returnValue;
			t_returnValue = returnValue.This;
			Module1.adf(Module1.wn(This), t_returnValue, default(miriRex.PixelTypes));
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Retrieve the mask that was used for training")]
		public unsafe Image MaskImage()
		{
			Image returnValue;
			returnValue =  new Image();
			miriRex.Image *t_returnValue;
			t_returnValue = returnValue.This;
			// Same pattern as TemplateImage, with the source taken from Module1.wo.
			Module1.adf(Module1.wo(This), t_returnValue, default(miriRex.PixelTypes));
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Retrieve the mask image that was used for searching")]
		public unsafe Image SearchMaskImage()
		{
			Image returnValue;
			returnValue =  new Image();
			miriRex.Image *t_returnValue;
			t_returnValue = returnValue.This;
			// Same pattern, with the source taken from Module1.wp.
			Module1.adf(Module1.wp(This), t_returnValue, default(miriRex.PixelTypes));
GC.KeepAlive(this);
			return returnValue;
		}

		[Description("Look for instances of the template in the given image")]
		public unsafe void Find(Image Src)
		{
			// Instances found here stay in the native object for Draw, Corners, EdgePoints,
			// Register and HitHandle to use.
			Module1.wq(This, Src.This);
GC.KeepAlive(this);
		}

		[Description("Resets the search mask, as by default; the whole image will be processed")]
		public unsafe void SearchMask()
		{
			// Parameterless overload of Module1.wr, undoing the masked overloads below.
			Module1.wr(This);
GC.KeepAlive(this);
		}

		[Description("Specifies a mask to restrict the search area")]
		public unsafe void SearchMask(Region Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool SrcWindow)
		{
			// The Region, the Image and the SrcWindow flag are forwarded to Module1.wr together.
			Module1.wr(This, Mask.This, Src.This, SrcWindow);
GC.KeepAlive(this);
		}

		[Description("Specifies a mask to restrict the search area")]
		public unsafe void SearchMask(Image Mask)
		{
			// An Image mask alone, with no source image or window flag.
			Module1.wr(This, Mask.This);
GC.KeepAlive(this);
		}

		[Description("Drop all instances detected at the last Find")]
		public unsafe void Clear()
		{
			Module1.ws(This);
GC.KeepAlive(this);
		}

		[Description("Maps the image of an instance to the reference position (at training time) so that they can be overlapped")]
		public unsafe void Register(int LocationIndex, Image Src, Image Dst, [MarshalAs(UnmanagedType.U1)] bool Interpolate)
		{
			// LocationIndex picks one instance from the last Find; both Src.This and Dst.This go
			// to Module1.wu, so Dst is filled through its native pointer.
			Module1.wu(This, LocationIndex, Src.This, Dst.This, Interpolate);
GC.KeepAlive(this);
		}

		[Description("Get the template and search parameter from a locator model file (UNICODE filename)")]
		public unsafe void Read(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			// Unmanaged UTF-16 copy, freed once Module1.wv returns.
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.wv(This, _PathName);
			
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Get the template and search parameter from a locator model file (ASCII filename)")]
		public unsafe void Read(sbyte *PathName)
		{
			// The caller's byte buffer is passed untouched to Module1.wv.
			Module1.wv(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Store the template and the search parameters to a locator model file for later use (UNICODE filename)")]
		public unsafe void Write(string PathName)
		{
			char *_PathName;
			System.IntPtr _PathNameExt;
			// Unmanaged UTF-16 copy, freed once Module1.ww returns.
			_PathNameExt = Marshal.StringToHGlobalUni(PathName);
			_PathName = (char*)_PathNameExt.ToPointer();
			
			Module1.ww(This, _PathName);
			
			Marshal.FreeHGlobal((System.IntPtr)_PathName);
GC.KeepAlive(this);
		}

		[Description("Store the template and the search parameters to a locator model file for later use (ASCII filename)")]
		public unsafe void Write(sbyte *PathName)
		{
			Module1.ww(This, PathName);
GC.KeepAlive(this);
		}

		[Description("Draw the template occurrences that were found")]
		public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Scores, [MarshalAs(UnmanagedType.U1)] bool Contrasts, double MinScore, int Depth)
		{
			// MinScore and Depth are forwarded unchanged; the shorter overload has no Contrasts
			// flag.
			Module1.wx(This, Scores, Contrasts, MinScore, Depth);
GC.KeepAlive(this);
		}

		[Description("Draw the template occurrences that were found")]
		public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Scores, double MinScore, int Depth)
		{
			Module1.wx(This, Scores, MinScore, Depth);
GC.KeepAlive(this);
		}

		[Description("Draw a graphical representation of the model, in the training pose")]
		public unsafe void DrawModel()
		{
			Module1.wy(This);
GC.KeepAlive(this);
		}

		[Description("Compute the corner coordinates of a given found instance")]
		public unsafe void Corners(int LocationIndex, Poly Outline)
		{
			// The result is written into the caller's Poly through its native pointer rather than
			// returned.
			Module1.wz(This, LocationIndex, Outline.This);
GC.KeepAlive(this);
		}

		[Description("Returns the points along the edges for a given location")]
		public unsafe void EdgePoints(int LocationIndex, Path Dst)
		{
			// Fills the caller's Path through Dst.This; LocationIndex picks the instance.
			Module1.xa(This, LocationIndex, Dst.This);
GC.KeepAlive(this);
		}

		[Description("Tells if a template instance is under the cursor")]
		public unsafe miriRexNET.DraggingHandles HitHandle(int CursorX, int CursorY)
		{
			miriRexNET.DraggingHandles returnValue;
			// The native int is cast to DraggingHandles without a range check.
			returnValue = (miriRexNET.DraggingHandles)Module1.xb(This, CursorX, CursorY);
GC.KeepAlive(this);
			return returnValue;
		}

		private void Destroy()
		{
			ReleaseNative();
		}

		/// <summary>
		/// Identical release in both branches.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseNative();
			}
			else
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			// Releases, then suppresses finalization; a later call finds This null.
			Dispose(true);
			GC.SuppressFinalize(this);
GC.KeepAlive(this);
		}
	}
}
