/*
 * Wraps a native polygon of floating-point vertices. It owns the polygon when created by the
 * parameterless constructor and only adopts it when built from a pointer. Methods forward the
 * copied pointer to Module1 routines for editing, geometry, drawing, hit-testing and file input
 * and output, and some properties read native fields at fixed byte offsets. A finalizer calls
 * Dispose(false), so an undisposed owned polygon is still freed by the collector. For that reason
 * the forwarding methods end with GC.KeepAlive: it keeps the wrapper, and so the native object,
 * alive until the native call returns.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using miriRex;

namespace miriRexNET {
	[Description("Open or closed polygon, using floating-point coordinates")]
	public unsafe class Poly : IDisposable {
		/// <summary>
		/// Null after Release. Smooth, ConvexHull and Overlapping also read this field from their
		/// Poly argument.
		/// </summary>
		public miriRex.Poly* This;
		public bool Allocated;

		/// <summary>
		/// Dispose suppresses this call, so it runs only for polygons that were never disposed.
		/// </summary>
		~Poly() {                                                                   // the collector releases an undisposed object
			Dispose(false);
		}

		/// <summary>
		/// The member at byte offset 16 goes to ow before the object is deleted, so that offset
		/// must match the native layout. This is nulled afterwards, so a repeat call frees nothing,
		/// including a finalizer run after a failed constructor.
		/// </summary>
		[Description("Finalizer")]
		private void Release() {                                                    // releases the native object

			if (Allocated) {                                                          // when the object owns the memory pointed to ..
				miriRex.Poly* This = this.This;
				if (This != null) {
					Module1.ow((miriRex.aw*)((byte*)This + 16));                        // free the vertex store,
					Module1.delete(This);                                             // and the object itself
				}
			}
			This = null;                                                              // clear the pointer

		}


		/// <summary>
		/// A raw fixed-size block is allocated and the pointer returned by aoq becomes This. If the
		/// allocation yields null, This stays null while Allocated is true, and Release skips the
		/// free.
		/// </summary>
		[Description("Constructor")]
		public Poly() {

			Allocated = true;                                                         // the object allocates the memory

			This = (miriRex.Poly*)Module1.@new(36u);                                     // allocate memory
			try {
				if (This != null) {                                                      // when allocation was successful ..
					This = Module1.aoq(This);                                          // declare and initialize the container
				} else {
					This = null;
				}
			}
			catch {
				Module1.delete(This);
				This = null;                                                              // nothing left for the finalizer to free
				throw;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Allocated is false, so neither Dispose nor the finalizer frees the native polygon. Its
		/// owner must keep it alive for as long as this wrapper is used.
		/// </summary>
		[Description("Initializing constructor (reserved)")]
		public Poly(miriRex.Poly* This) {                                              // Initializing constructor

			Allocated = false;
			this.This = This;                                                         // store the object in the container pointer
		}


		[Description("Resets the number of vertices")]
		public void Clear() {
			miriRex.Poly* This = this.This;
			Module1.aor(This);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Vertices are added in call order. To close the shape, set Closed rather than appending
		/// the first vertex again.
		/// </summary>
		[Description("Inserts a new vertex at the end")]
		public void Append(double X, double Y) {
			miriRex.Poly* This = this.This;
			Module1.aos(This, X, Y);
			GC.KeepAlive(this);
		}


		/// <summary>
		/// This polygon and Dst both go to aov with Deviation. Dst must still hold a native object,
		/// because a disposed Dst passes null.
		/// </summary>
		[Description("Make a polygon smoother by discarding vertices that do not deviate much")]
		public void Smooth(Poly Dst, double Deviation) {
			miriRex.Poly* This = this.This, P0 = Dst.This;
			Module1.aov(This, P0, Deviation);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Dst is handed over through its pointer like in Smooth, and Simple is forwarded
		/// unchanged.
		/// </summary>
		[Description("Builds the convex hull of the given polygon")]
		public void ConvexHull(Poly Dst, bool Simple) {
			miriRex.Poly* This = this.This, P0 = Dst.This;
			Module1.apc(This, P0, Simple);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Each read calls apd again because nothing is cached in the wrapper, so keep the result
		/// when it is needed repeatedly. Perimeter behaves the same way.
		/// </summary>
		[Description("Area enclosed by the polygon")]
		public double Area {
			get {
				miriRex.Poly* This = this.This;
				double Result = Module1.apd(This);
				GC.KeepAlive(this);
				return Result;
			}
		}

		[Description("Perimeter length of the polygon")]
		public double Perimeter {
			get {
				miriRex.Poly* This = this.This;
				double Result = Module1.ape(This);
				GC.KeepAlive(this);
				return Result;
			}
		}


		[Description("Draws the given polyline. If the Poly object has the Closed property set to true, the polygon is closed")]
		public void Draw(int VertexSize, bool Edges) {
			miriRex.Poly* This = this.This;
			Module1.apk(This, VertexSize, Edges);
			GC.KeepAlive(this);
		}


		[Description("Find the polygon vertex which is closest to the cursor coordinates; the current zoom factor applies")]
		public int ClosestHandle(int CursorX, int CursorY) {
			miriRex.Poly* This = this.This;
			int Result = Module1.apl(This, CursorX, CursorY);
			GC.KeepAlive(this);
			return Result;
		}

		/// <summary>
		/// Reads the first int of the native object directly and casts it to DraggingHandles. The
		/// value belongs to each polygon, unlike the static Image.Handle.
		/// </summary>
		[Description("Identity of the last handle hit; one of NoHandle or AllHandle")]
		public DraggingHandles Handle {
			get {
				miriRex.Poly* This = this.This;
				DraggingHandles Result = (DraggingHandles)(*(int*)This);
				GC.KeepAlive(this);
				return Result;
			}
		}

		/// <summary>
		/// Read straight from the native field, without a native call.
		/// </summary>
		[Description("Index of the last vertex hit, -1 if none")]
		public int HitIndex {
			get {
				miriRex.Poly* This = this.This;
				return This->Index;
			}
		}

		/// <summary>
		/// Both native pointers go to apn, so Src must not be disposed.
		/// </summary>
		[Description("Checks if two polygons overlap or not")]
		public bool Overlapping(Poly Src) {
			miriRex.Poly* This = this.This, P0 = Src.This;
			bool Result = Module1.apn(This, P0);
			GC.KeepAlive(this);
			return Result;
		}

		[Description("Drag the last hit vertex to a new position")]
		public void Drag(int CursorX, int CursorY) {
			miriRex.Poly* This = this.This;
			Module1.apo(This, CursorX, CursorY);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Takes cursor coordinates rather than a vertex index, and forwards Before to app
		/// unchanged.
		/// </summary>
		[Description("Insert a vertex before or after the given index")]
		public void Insert(int CursorX, int CursorY, bool Before) {
			miriRex.Poly* This = this.This;
			Module1.app(This, CursorX, CursorY, Before);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// No index is passed; apq works only from the polygon's own native state.
		/// </summary>
		[Description("Remove the closest vertex")]
		public void Delete() {
			miriRex.Poly* This = this.This;
			Module1.apq(This);
			GC.KeepAlive(this);
		}


		[Description("Number of pixels or samples")]
		public int Length {
			get {
				miriRex.Poly* This = this.This;
				return This->Length;
			}
		}


		/// <summary>
		/// The address comes from apr on each read rather than from a stored field, and points at
		/// the native vertex store itself.
		/// </summary>
		[Description("Gives direct access to the vertices via a pointer; CAUTION: access at invalid offsets cause unpredictable effets.")]
		public IntPtr Buffer {
			get {
				miriRex.Poly* This = this.This;
				IntPtr Result = new IntPtr(Module1.apr(This));
				GC.KeepAlive(this);
				return Result;
			}
		}


		/// <summary>
		/// Stored as one byte at offset 12 of the native object. The setter writes a C# bool there,
		/// and the getter treats any nonzero byte as true, so a raw 2 reads back as true.
		/// </summary>
		[Description("When true, the polyline is closed; there is no need to repeat the first vertex")]
		public bool Closed {
			set {
				miriRex.Poly* This = this.This;
				*(bool*)((byte*)This + 12) = value;
			}
			get {
				miriRex.Poly* This = this.This;
				return *((byte*)This + 12) != 0;
			}
		}


		/// <summary>
		/// The unmanaged UTF-16 copy of the path is freed as soon as aps returns.
		/// </summary>
		[Description("Load the Poly data from a file (ASCII or UNICODE path and name)")]
		public void Read(string PathName) {
			unsafe {
				miriRex.Poly* This = this.This;
				char* PathNM;
				var PathNMPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(PathName);
				PathNM = (char*)PathNMPtr.ToPointer();
				Module1.aps(This, PathNM);
				System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)PathNM);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The caller's narrow path is passed unchanged and stays owned by the caller.
		/// </summary>
		[Description("Load the Poly data from a file (ASCII or UNICODE path and name)")]
		public void Read(sbyte* PathName) {

			miriRex.Poly* This = this.This;
			Module1.aps(This, PathName);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Uses the same marshalling as Read(string), with apt doing the writing.
		/// </summary>
		[Description("Save the Poly data to a file (ASCII or UNICODE path and name)")]
		public void Write(string PathName) {
			unsafe {
				miriRex.Poly* This = this.This;
				char* PathNM;
				var PathNMPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(PathName);
				PathNM = (char*)PathNMPtr.ToPointer();
				Module1.apt(This, PathNM);
				System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)PathNM);
			}
			GC.KeepAlive(this);
		}

		[Description("Save the Poly data to a file (ASCII or UNICODE path and name)")]
		public void Write(sbyte* PathName) {

			miriRex.Poly* This = this.This;
			Module1.apt(This, PathName);
			GC.KeepAlive(this);
		}


		#region Dispose

		private void Destroy() {
			Release();
		}

		protected virtual void Dispose(bool Disposing) {              // releases the native object in either case
			Release();
		}

		/// <summary>
		/// A second call finds This null and frees nothing.
		/// </summary>
		public void Dispose() {                                       // the object is destroyed when Dispose() is called
			Dispose(true);                                              // call the protected virtual method, indicate initiated from dispose
			GC.SuppressFinalize(this);                                  // prevent running further actions already performed by this call
			GC.KeepAlive(this);
		}
		#endregion
	}
}
