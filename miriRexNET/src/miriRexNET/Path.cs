/*
 * Wraps a native path of 2D sites behind an IDisposable: This points at the native object, and
 * Allocated says whether this wrapper owns it. Building, smoothing, measuring, drawing and
 * interactive vertex editing each forward This and the arguments to Module1, then call
 * GC.KeepAlive. Methods that derive another path take a caller-supplied Dst wrapper and pass its
 * native pointer. The hit state, length and Closed flag are read or written directly at fixed
 * offsets in the native object. An owning wrapper frees the native path through Dispose or, if
 * that is never called, through the finalizer.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
namespace miriRexNET {
	[DescriptionAttribute("A path is a sequence of 2D points. It can be used to define a connected contour or a polygon. When the Closed property is set to true, it is assumed that the last point is followed by the first one to form a closed loop")]
	public unsafe class Path : IDisposable {
		/// <summary>
		/// Null after Release. The offset-based properties dereference it directly, so they must
		/// not be used after disposal.
		/// </summary>
		public miriRex.Path* This;
		public bool Allocated;
		/// <summary>
		/// ~Path runs only if Dispose() was never called, because Dispose() suppresses
		/// finalization. It takes the same Release path.
		/// </summary>
		~Path () {
			Dispose (false);
		}
		[DescriptionAttribute("Finalizer")]
		unsafe void Release () {
			// An owned path passes its Handles member to Module1.mp before the delete. This is set
			// to null in every case, so a second call sees null and does nothing.
			if (Allocated) {
				if (This != null) {
					Module1.mp (&This->Handles);
					Module1.delete (This);
				}
			}
			This = null;
		}
		[DescriptionAttribute("Creates a void Path object")]
		public Path () {
			Allocated = true;
			// Reserves 36 bytes of native memory for the path. If the allocation returns null,
			// This is left null and Module1.un is never called.
			miriRex.Path* miriRexPath = (miriRex.Path* )Module1.@new (36);
			bool constructed = false;
			try {
				This = miriRexPath != null ? Module1.un (miriRexPath) : null;
				constructed = true;
			}
			finally {
				// If un throws, the raw block is deleted so it does not leak, and the exception
				// propagates.
				if (!constructed)
					Module1.delete (miriRexPath);
			}
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Initializing constructor (reserved)")]
		public Path (miriRex.Path* This) {
			// Borrowed pointer: neither Dispose nor the finalizer deletes it, because Release
			// requires Allocated.
			Allocated = false;
			this.This = This;
		}
		[DescriptionAttribute("Removes all points from the path")]
		public void Clear () {
			Module1.uo (This);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Adds a site at the end of the path")]
		public void Append (int X, int Y) {
			Module1.up (This, X, Y);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Converts a path containing vertices far apart (polygon) to a continuous path")]
		public void PolygonToRaster (Path Dst) {
			Module1.uq (This, Dst.This);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Make a path smoother by discarding vertices that do not deviate much")]
		public void Smooth (Path Dst, double Deviation) {
			Module1.uu (This, Dst.This, Deviation);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Builds the convex hull of the given path")]
		public void ConvexHull (Path Dst, [MarshalAs(UnmanagedType.U1)] bool Simple) {
			Module1.vd (This, Dst.This, Simple);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Estmate of the area")]
		public int Area () {
			int Result = Module1.ve (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Estimate of the perimeter")]
		public double Perimeter ([MarshalAs(UnmanagedType.U1)] bool Euclidean) {
			double Result = Module1.vf (This, Euclidean);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("The sum of the pixel values along the path")]
		public int Mass (Image Src) {
			int Result = Module1.vj (This, Src.This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("The histogram of the gray values of the pixels along the path")]
		public void GrayHistogram (Image Src, Histogram Dst, [MarshalAs(UnmanagedType.U1)] bool Clear) {
			Module1.vp (This, Src.This, Dst.This, Clear);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Turns a closed digital path (Freeman moves) in a closed polyline")]
		public void Vectorize (ArcPath Dst, double Deviation) {
			// The two overloads differ only in the Dst wrapper type, ArcPath or Path; the C# types
			// choose the matching native vq overload.
			Module1.vq (This, Dst.This, Deviation);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Turns a closed digital path (Freeman moves) in a closed polyline")]
		public void Vectorize (Path Dst, double Deviation) {
			Module1.vq (This, Dst.This, Deviation);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Draws the given path as a polyline. If the path has the Closed property set to true, the polyline is closed")]
		public void Draw (int VertexSize, [MarshalAs(UnmanagedType.U1)] bool Edges) {
			Module1.vr (This, VertexSize, Edges);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Identity of the handle under the cursor")]
		public DraggingHandles HitHandle (int CursorX, int CursorY) {
			// The native int is cast to DraggingHandles without any range check.
			DraggingHandles Result = (DraggingHandles )Module1.vs (This, CursorX, CursorY);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Find the path vertex which is closest to the cursor coordinates; the current zoom factor applies")]
		public int ClosestHandle (int CursorX, int CursorY) {
			int Result = Module1.vt (This, CursorX, CursorY);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Identity of the last handle hit; one of NoHandle or AllHandle")]
		public DraggingHandles Handle {
			get {
				// Handle is the int at offset 0; HitIndex at 4, Length at 8 and the Closed byte at
				// 12 follow. These offsets must match the native layout.
				DraggingHandles Result = (DraggingHandles )(*((int* )This));
				GC.KeepAlive (this);
				return Result;
			}
		}
		[DescriptionAttribute("Index of the last vertex hit, -1 if none")]
		public int HitIndex {
			get {
				return *((int* )(unchecked((byte* )This + 4)));
			}
		}
		[DescriptionAttribute("Checks if the polygons formed by two paths overlap or not")]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Overlapping (Path Src) {
			bool Result = Module1.vv (This, Src.This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Drag the last hit vertex to a new position")]
		public void Drag (int CursorX, int CursorY) {
			Module1.vw (This, CursorX, CursorY);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Insert a vertex before or after the given index")]
		public void Insert (int CursorX, int CursorY, [MarshalAs(UnmanagedType.U1)] bool Before) {
			Module1.vx (This, CursorX, CursorY, Before);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Remove the closest vertex")]
		public void Delete () {
			Module1.vy (This);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Load the Path data from a file (ASCII or UNICODE path and name)")]
		public void Read (string PathName) {
			char* PathNamechar0;
			// The string is copied to unmanaged UTF-16 memory for the native reader and freed
			// right after the call, also when vz throws.
			IntPtr PathNameintptrtmp0 = Marshal.StringToHGlobalUni (PathName);
			PathNamechar0 = (char* )PathNameintptrtmp0.ToPointer ();
			try {
				Module1.vz (This, PathNamechar0);
			} finally {
				Marshal.FreeHGlobal ((IntPtr )PathNamechar0);
			}
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Load the Path data from a file (ASCII or UNICODE path and name)")]
		public void Read (sbyte* PathName) {
			Module1.vz (This, PathName);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Save the Path data to a file (ASCII or UNICODE path and name)")]
		public void Write (string PathName) {
			char* PathNamechar0;
			// Same marshalling as Read: a UTF-16 copy is freed in finally even if wa throws, and a
			// null PathName becomes a null pointer.
			IntPtr PathNameintptrtmp0 = Marshal.StringToHGlobalUni (PathName);
			PathNamechar0 = (char* )PathNameintptrtmp0.ToPointer ();
			try {
				Module1.wa (This, PathNamechar0);
			} finally {
				Marshal.FreeHGlobal ((IntPtr )PathNamechar0);
			}
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Save the Path data to a file (ASCII or UNICODE path and name)")]
		public void Write (sbyte* PathName) {
			Module1.wa (This, PathName);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Number of sites in the path")]
		public int Length {
			get {
				return *((int* )(unchecked((byte* )This + 8)));
			}
		}
		[DescriptionAttribute("Gives direct access to the sites via a pointer; CAUTION: access at invalid offsets cause unpredictable effets.")]
		public IntPtr Buffer {
			get {
				// The IntPtr carries no ownership and does not keep this wrapper reachable, so it
				// must only be used while the wrapper and its native path are alive.
				IntPtr Result = new IntPtr (Module1.wb (This));
				GC.KeepAlive (this);
				return Result;
			}
		}
		[DescriptionAttribute("True when the path is a closed loop, i.e. the last point is followed by the first one")]
		public bool Closed {
			// The setter writes the C# bool as one byte at offset 12.
			[param: MarshalAs(UnmanagedType.U1)]
			set {
				*((bool* )(unchecked((byte* )This + 12))) = value;
			}
			
			[return: MarshalAs(UnmanagedType.U1)]
			get {
				// Any nonzero byte counts as true, so a stored value of 2 also reads as closed.
				return *((byte* )(unchecked((byte* )This + 12))) != 0;
			}
		}
		protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool IsDisposing) {
			// Both Dispose() and the finalizer arrive here. IsDisposing is not consulted, because
			// only native memory is freed.
			Release();
			}
		
		public void Dispose() {
			// Releases first, then SuppressFinalize keeps ~Path from running later on the already
			// released object.
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
			}
		
		}
	
	}
