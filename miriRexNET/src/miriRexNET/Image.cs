/*
 * Wraps a native image object in a managed class. The parameterless constructor creates and
 * initializes a native object that the wrapper then owns, while the pointer constructor adopts one
 * without owning it; Allocated records which case applies. Each member copies This and either
 * forwards it to a Module1 routine or reads a native field directly. ToImage lays a GDI+ Bitmap
 * over the native pixel memory, choosing format and palette from the native type. Dispose goes
 * through Release, which frees native memory only for owned objects and then nulls This, so no
 * other member may be used after Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using miriRex;

namespace miriRexNET {
	[Description("The class that stores and handles bitmap images")]
	public unsafe class Image : IDisposable {
		/// <summary>
		/// Raw pointer to the native object, null after Release. It is public so other wrappers can
		/// pass it to native calls, as Source.Grab and Source.CopyToClipboard do.
		/// </summary>
		public miriRex.Image* This;
		/// <summary>
		/// True when this wrapper created the native object and must free it. False for objects
		/// adopted through the pointer constructor, which Release leaves alone.
		/// </summary>
		public bool Allocated;

		/// <summary>
		/// Frees native memory only when Allocated. The member at byte offset 36 goes to aon before
		/// the object is deleted, so that offset has to match the native layout. This is nulled in
		/// every case, so a repeat call frees nothing.
		/// </summary>
		[Description("Finalizer")]
		private void Release() {                                                    // releases the native object

			if (Allocated) {                                                          // when the object owns the memory pointed to ..
				miriRex.Image* This = this.This;
				if (This != null) {
					Module1.aon((miriRex.bi*)((byte*)This + 36));                       // free the pixel store,
					Module1.delete(This);                                             // and the object itself
				}
			}
			// Nulled for adopted pointers too, so the wrapper stops referring to memory it does
			// not own.
			This = null;                                                              // clear the pointer

		}


		/// <summary>
		/// Allocates a fixed-size raw block and keeps the pointer returned by afo as This. If afo
		/// throws, the raw block is deleted before the exception propagates. If the allocation
		/// yields null, This stays null while Allocated is true, and Release then skips the free.
		/// </summary>
		[Description("Creates a void Image object")]
		public Image() {

			Allocated = true;                                                         // the object allocates the memory

			This = (miriRex.Image*)Module1.@new(56u);                                    // allocate memory
			try {
				if (This != null) {                                                      // when allocation was successful ..
					This = Module1.afo(This);                                              // declare and initialize the container
				} else {
					This = null;
				}
			}
			catch {
				Module1.delete(This);
				throw;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Adopts a native image owned elsewhere. Because Allocated is false, Dispose only clears
		/// the pointer, and the owner must keep the native object alive while this wrapper is used.
		/// </summary>
		[Description("Initializing constructor (reserved)")]
		public Image(miriRex.Image* This) {                                            // Initializing constructor

			Allocated = false;
			this.This = This;                                                         // store the object in the container pointer
		}

		/// <summary>
		/// The Bitmap is built over the native pixel memory, with the native width, height and
		/// pitch as its stride, so pixels are shared rather than copied. The Bitmap must not be
		/// used once that memory is released. Pixel types without a matching PixelFormat return
		/// null, and indexed formats get their palette rebuilt afterwards.
		/// </summary>
		[Description("Create a .NET Bitmap and transfer the contents")]
		public Bitmap ToImage() {

			Bitmap BMP = null;
			int Row, Col;
			PixelFormat Format;

			miriRex.Image* This = this.This;
			// Int images are shown as 32-bit ARGB, so each 32-bit value is read as alpha, red,
			// green and blue bytes. Rgb uses three bytes per pixel.
			switch ((PixelTypes)This->Type) {
				case PixelTypes.Gray: Format = PixelFormat.Format8bppIndexed; break;
				case PixelTypes.Gray1: Format = PixelFormat.Format1bppIndexed; break;
				case PixelTypes.Gray16: Format = PixelFormat.Format16bppGrayScale; break;
				case PixelTypes.Int: Format = PixelFormat.Format32bppArgb; break;
				case PixelTypes.Rgb: Format = PixelFormat.Format24bppRgb; break;
				default: return null;
			}
			BMP = new Bitmap(This->Width,
											 This->Height,
											 This->Pitch,
											 Format,
											 new IntPtr(This->Buffer));

			if ((PixelTypes)This->Type == PixelTypes.Gray) {                      // when the image is in grayscale format, redefine the palette ..
				if (BMP.Palette.Entries.Length >= 256) {                            // when the palette is big enough .. 
					// BMP.Palette returns a copy, so it is edited and assigned back; changing
					// BMP.Palette.Entries in place would not reach the bitmap. Entry i becomes (i,
					// i, i): for example, index 128 shows as (128, 128, 128).
					var P = BMP.Palette;
					for (Row = 0; Row < 256; Row++) {                                 // scan the palette entries ..
						var Q = Color.FromArgb(Row, Row, Row);
						P.Entries[Row] = Q;
					}
					BMP.Palette = P;                                                  // build a simple gray palette
				}
			} else {
				if ((PixelTypes)This->Type == PixelTypes.Gray16) {                    // same for 16bits grayscale imagery ..
					if (BMP.Palette.Entries.Length >= 65536) {                          // when the palette is big enough . ..
						var R = 65536u;
						do {                                                              // decompose for faster code ..
							var P = BMP.Palette;
							Row = 0;
							do {
								// Each entry keeps only its high byte as the gray level. Entry
								// 4660 (0x1234) gives 4660 >> 8 = 18, so each run of 256
								// consecutive entries shares one shade.
								Col = Row >> 8;
								var Q = Color.FromArgb(Col, Col, Col);
								P.Entries[Row] = Q;
								Row++;
							}
							while (Row < 65536);
							BMP.Palette = P;
							R--;
						}
						while (R > 0);
					}
				} else {
					if ((PixelTypes)This->Type == PixelTypes.Gray1) {                   // same for binary images ..
						if (BMP.Palette.Entries.Length >= 2) {                            // when the palette is big enough . ..
							var P = BMP.Palette;
							// Index 0 is black and index 1 is white, so a cleared bit draws black.
							P.Entries[0] = Color.FromArgb(0, 0, 0);
							P.Entries[1] = Color.FromArgb(255, 255, 255);
							BMP.Palette = P;                                                // build a simple binary palette
						}
					}
				}
			}

			// Keeps the wrapper reachable until the copied native pointer is no longer used.
			GC.KeepAlive(this);
			return BMP;                                                               // return the .NET Bitmap object

		}


		/// <summary>
		/// The path is copied to unmanaged, null-terminated UTF-16 memory and passed to afp as a
		/// char pointer. The copy is freed in the finally block even when afp throws. Type is cast
		/// straight to the native enum, so both enums must keep the same numeric values.
		/// </summary>
		[Description("Load the image from a Windows Bitmap (*.bmp), PNG (*.png) or JPEG (*.jpg) file (ASCII filename)")]
		public void Read(string PathName, PixelTypes Type) {

			unsafe {
				char* PathNM;
				var PathNMPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(PathName);
				PathNM = (char*)PathNMPtr.ToPointer();
				miriRex.Image* This = this.This;
				try {
					Module1.afp(This, PathNM, (miriRex.PixelTypes)Type);
				} finally {
					System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)PathNM);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Passes the caller's narrow-character path through unchanged. The caller owns that memory
		/// and must keep it valid for the call.
		/// </summary>
		[Description("Load the image from a Windows Bitmap (*.bmp), PNG (*.png) or JPEG (*.jpg) file (ASCII filename)")]
		public void Read(sbyte* PathName, PixelTypes Type) {

			miriRex.Image* This = this.This;
			Module1.afp(This, PathName, (miriRex.PixelTypes)Type);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Uses the same marshalling as Read(string); the unmanaged copy is freed whatever afq
		/// does.
		/// </summary>
		[Description("Save the image to a Windows Bitmap (*.bmp) or JPEG (*.jpg) file (ASCII filename)")]
		public void Write(string PathName) {

			unsafe {
				char* PathNM;
				var PathNMPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(PathName);
				PathNM = (char*)PathNMPtr.ToPointer();
				miriRex.Image* This = this.This;
				try {
					Module1.afq(This, PathNM);
				} finally {
					System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)PathNM);
				}
			}
			GC.KeepAlive(this);
		}

		[Description("Save the image to a Windows Bitmap (*.bmp) or JPEG (*.jpg) file (ASCII filename)")]
		public void Write(sbyte* PathName) {

			miriRex.Image* This = this.This;
			Module1.afq(This, PathName);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Src.This is passed as it is, so Src must still hold a native object. A disposed Src
		/// would pass null.
		/// </summary>
		[Description("Adjust the image size and pixel format by replicating from another image")]
		public void Set(Image Src, PixelTypes Type) {
			miriRex.Image* This = this.This, P0 = Src.This;
			Module1.afr(This, P0, (miriRex.PixelTypes)Type);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Store is turned into a raw byte pointer that the wrapper neither pins nor copies, so a
		/// buffer in managed memory has to be pinned by the caller. Width, Height, Pitch and Pad
		/// are forwarded unchanged.
		/// </summary>
		[Description("Adjust the image size and pixel format explicitly")]
		public void Set(int Width, int Height, PixelTypes Type, IntPtr Store, int Pitch, int Pad) {

			unsafe {
				miriRex.Image* This = this.This;
				byte* Buffer;
				Buffer = (byte*)Store.ToPointer();
				Module1.afr(This, Width, Height, (miriRex.PixelTypes)Type, Buffer, Pitch, Pad);
			}
			GC.KeepAlive(this);
		}


		/// <summary>
		/// Forwards the rectangle to afs and returns its result unchanged. The parameterless
		/// overload calls afs with the pointer alone and has no result to report.
		/// </summary>
		[Description("Restrict the image to a rectangular window of interest")]
		public bool Window(int X, int Y, int Width, int Height) {
			miriRex.Image* This = this.This;
			bool Result = Module1.afs(This, X, Y, Width, Height);
			GC.KeepAlive(this);
			return Result;
		}

		[Description("Restrict the image to a rectangular window of interest")]
		public void Window() {
			miriRex.Image* This = this.This;
			Module1.afs(This);
			GC.KeepAlive(this);
		}


		/// <summary>
		/// X, Y, Width and Height read native fields directly, without a native call.
		/// </summary>
		[Description("Upper left point abscissa, in pixels")]
		public int X {
			get {
				miriRex.Image* This = this.This;
				return This->X;
			}
		}

		[Description("Upper left point ordinate, in pixels, top-down")]
		public int Y {
			get {
				miriRex.Image* This = this.This;
				return This->Y;
			}
		}

		[Description("Number of pixels, horizontally")]
		public int Width {
			get {
				miriRex.Image* This = this.This;
				return This->Width;
			}
		}

		[Description("Number of pixels, vertically")]
		public int Height {
			get {
				miriRex.Image* This = this.This;
				return This->Height;
			}
		}

		/// <summary>
		/// Unlike the coordinate properties, this asks the native side through aft rather than
		/// reading a field.
		/// </summary>
		[Description("True when an image window is in use")]
		public bool HasWindow {
			get {
				miriRex.Image* This = this.This;
				bool Result = Module1.aft(This);
				GC.KeepAlive(this);
				return Result;
			}
		}

		/// <summary>
		/// Neither PixelGray1 accessor checks the coordinates or the pixel type; X and Y go to afu
		/// as given.
		/// </summary>
		[Description("Access the pixel at given coordinates in a binary image")]
		public void PixelGray1(int X, int Y, bool Pixel) {
			miriRex.Image* This = this.This;
			Module1.afu(This, X, Y, Pixel);
			GC.KeepAlive(this);
		}

		[Description("Access the pixel at given coordinates in a binary image")]
		public bool PixelGray1(int X, int Y) {
			miriRex.Image* This = this.This;
			bool Result = Module1.afu(This, X, Y);
			GC.KeepAlive(this);
			return Result;
		}


		/// <summary>
		/// afv returns a pointer to the pixel byte, so the same routine serves both the getter and
		/// the setter. Writing through it changes the native buffer directly, and no bounds check
		/// happens in the wrapper.
		/// </summary>
		[Description("Access the pixel at given coordinates in a grayscale image")]
		public void PixelGray(int X, int Y, byte Set) {
			miriRex.Image* This = this.This;
			*Module1.afv(This, X, Y) = Set;
			GC.KeepAlive(this);
		}

		[Description("Access the pixel at given coordinates in a grayscale image")]
		public byte PixelGray(int X, int Y) {
			miriRex.Image* This = this.This;
			byte Result = *Module1.afv(This, X, Y);
			GC.KeepAlive(this);
			return Result;
		}


		/// <summary>
		/// The native pixel is unsigned 16-bit, so values are reinterpreted. Setting -1 stores
		/// 65535, and a stored 40000 reads back as 40000 - 65536 = -25536. Mask the result with
		/// 0xFFFF to recover the unsigned value.
		/// </summary>
		[Description("Access the pixel at given coordinates in a 16 bits per pixel grayscale image")]
		public void PixelGray16(int X, int Y, short Set) {
			miriRex.Image* This = this.This;
			*Module1.afw(This, X, Y) = (ushort)Set;
			GC.KeepAlive(this);
		}

		[Description("Access the pixel at given coordinates in a 16 bits per pixel grayscale image")]
		public short PixelGray16(int X, int Y) {
			miriRex.Image* This = this.This;
			short Result = (short)*Module1.afw(This, X, Y);
			GC.KeepAlive(this);
			return Result;
		}


		[Description("Access the pixel at given coordinates in a 32 bits per pixel grayscale image")]
		public void PixelGray32(int X, int Y, int Set) {
			miriRex.Image* This = this.This;
			*Module1.afx(This, X, Y) = Set;
			GC.KeepAlive(this);
		}

		[Description("Access the pixel at given coordinates in a 32 bits per pixel grayscale image")]
		public int PixelGray32(int X, int Y) {
			miriRex.Image* This = this.This;
			int Result = *Module1.afx(This, X, Y);
			GC.KeepAlive(this);
			return Result;
		}

		/// <summary>
		/// This is the same address ToImage hands to GDI+. It is a raw pointer into native memory,
		/// valid only while the native image keeps that storage.
		/// </summary>
		[Description("Address of the image pixel data")]
		public IntPtr Buffer {
			get {
				unsafe {
					miriRex.Image* This = this.This;
					IntPtr Result = new IntPtr(This->Buffer);
					GC.KeepAlive(this);
					return Result;
				}
			}
		}

		/// <summary>
		/// Step between rows with Pitch rather than Width times the pixel size: row y starts at
		/// Buffer + y * Pitch. ToImage uses this value as the Bitmap stride.
		/// </summary>
		[Description("Image row length, in bytes, padding included")]
		public int Pitch {
			get {
				miriRex.Image* This = this.This;
				return This->Pitch;
			}
		}


		/// <summary>
		/// Also passes the Profile's native pointer, so LookupTable must not be disposed.
		/// WindowOnly is forwarded to agb unchanged, as in the other overload.
		/// </summary>
		[Description("Display the image in the current drawing window, as specified by the property Status::DrawTo, using pseudo-coloring")]
		public void Draw(Profile LookupTable, bool WindowOnly) {
			unsafe {
				miriRex.Image* This = this.This;
				Module1.agb(This, LookupTable.This, WindowOnly);
				GC.KeepAlive(this);
			}
		}


		[Description("Display the image in the current drawing window, as specified by the property Status::DrawTo")]
		public void Draw(bool WindowOnly) {
			unsafe {
				miriRex.Image* This = this.This;
				Module1.agb(This, WindowOnly);
				GC.KeepAlive(this);
			}
		}

		[Description("Display a frame around the current image Window in the current drawing window, as specified by the property Status::DrawTo")]
		public void DrawWindow(bool Handles) {
			unsafe {
				miriRex.Image* This = this.This;
				Module1.agc(This, Handles);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The native result is cast to the managed DraggingHandles, so the two enums must share
		/// numeric values.
		/// </summary>
		[Description("Identity of the dragging handle under the cursor")]
		public DraggingHandles HitHandle(int CursorX, int CursorY) {
			unsafe {
				miriRex.Image* This = this.This;
				DraggingHandles Result = (DraggingHandles)Module1.agd(This, CursorX, CursorY);
				GC.KeepAlive(this);
				return Result;
			}
		}

		/// <summary>
		/// Static, so no image pointer is involved and every Image sees the same value. Each
		/// accessor only casts between the managed and native DraggingHandles enums.
		/// </summary>
		[Description("Identity of the last hit dragging handle")]
		public static DraggingHandles Handle {
			set {
				unsafe {
					Module1.fe = (miriRex.DraggingHandles)value;
				}
			}
			get {
				unsafe {
					return (DraggingHandles)Module1.fe;
				}
			}
		}
		/// <summary>
		/// Only the cursor position is passed; which handle moves is not a parameter of this call.
		/// </summary>
		[Description("Move the last hit handle")]
		public void Drag(int CursorX, int CursorY) {
			unsafe {
				miriRex.Image* This = this.This;
				Module1.age(This, CursorX, CursorY);
				GC.KeepAlive(this);
			}
		}

		[Description("The area of the Image or its Window, in pixels, i.e. width times height")]
		public int Area {
			get {
				unsafe {
					miriRex.Image* This = this.This;
					int Result = Module1.agh(This);
					GC.KeepAlive(this);
					return Result;
				}
			}
		}

		/// <summary>
		/// ToImage switches on this same native field to choose the Bitmap format.
		/// </summary>
		[Description("Image pixel type, an enumerated value in PixelTypes")]
		public PixelTypes Type {
			get {
				miriRex.Image* This = this.This;
				PixelTypes Result = (PixelTypes)This->Type;
				GC.KeepAlive(this);
				return Result;
			}
		}

		/// <summary>
		/// StoreWidth and StoreHeight read native fields separate from Width and Height, so they
		/// can differ when a window is set.
		/// </summary>
		[Description("Full image width (no windowing)")]
		public int StoreWidth {
			get {
				miriRex.Image* This = this.This;
				return This->StoreWidth;
			}
		}

		[Description("Full image height (no windowing)")]
		public int StoreHeight {
			get {
				miriRex.Image* This = this.This;
				return This->StoreHeight;
			}
		}


		#region Dispose

		private void Destroy() {
			Release();
		}

		/// <summary>
		/// Disposing is not consulted. Subclasses that override this should call the base method so
		/// that Release still runs.
		/// </summary>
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
