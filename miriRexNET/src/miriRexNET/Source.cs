/*
 * Wraps a native frame source, which can be a list of image files, a sequence file or a camera.
 * Grab fills an Image from it in the requested pixel type. Ownership follows the Allocated flag,
 * and a finalizer releases an undisposed owned source by calling afd and then deleting the object.
 * Members use the This field directly and do not copy it to a local first. Static clipboard
 * helpers need no Source at all and only forward another wrapper's pointer or a window handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using miriRex;

namespace miriRexNET {
	[Description("A source of images such as an Avi video sequence")]
	public unsafe class Source : IDisposable {
		public miriRex.Source* This;
		public bool Allocated;

		~Source() {                                                                 // the collector releases an undisposed object
			Dispose(false);
		}

		/// <summary>
		/// Unlike Image and Poly, the contents are released by one routine, afd, which receives the
		/// whole object. This is then nulled, so repeat calls do nothing.
		/// </summary>
		[Description("Finalizer")]
		private void Release() {                                                    // releases the native object

			if (Allocated) {                                                          // when the object owns the memory pointed to ..
				miriRex.Source* This = this.This;
				if (This != null) {
					Module1.afd(This);                                                // destroy the object contents
					Module1.delete(This);                                             // then the object itself
				}
			}
			This = null;                                                              // clear the pointer
		}


		/// <summary>
		/// The pointer returned by afc becomes This. If afc throws, the raw block is deleted and
		/// This is nulled, so the finalizer finds nothing to free.
		/// </summary>
		[Description("Creates a void Source object")]
		public Source() {

			Allocated = true;                                                         // the object allocates the memory

			This = (miriRex.Source*)Module1.@new(72u);                                   // allocate memory
			try {
				if (This != null) {                                                      // when allocation was successful ..
					This = Module1.afc(This);                                          // declare and initialize the container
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
		/// Allocated is false, so the native source is never freed here and its owner must outlive
		/// this wrapper.
		/// </summary>
		[Description("Initializing constructor (reserved)")]
		public Source(miriRex.Source* This) {                                          // Initializing constructor

			Allocated = false;
			this.This = This;                                                         // store the object in the container pointer
		}

		private void Destroy() {
			Release();
		}


		/// <summary>
		/// The path is copied to unmanaged UTF-16 memory and freed right after afe returns.
		/// </summary>
		[Description("Add a new UNICODE file path and name to the current list")]
		public void Append(string PathName) {
			unsafe {
				char* PathNM;
				var PathNMPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(PathName);
				PathNM = (char*)PathNMPtr.ToPointer();
				Module1.afe(This, PathNM);
				System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)PathNM);
			}
			GC.KeepAlive(this);
		}


		[Description("Add a new ASCII file path and name to the current list")]
		public void Append(sbyte* PathName) {

			Module1.afe(This, PathName);
			GC.KeepAlive(this);
		}


		/// <summary>
		/// The unmanaged copy is freed in the finally block, even if aff throws.
		/// </summary>
		[Description("Open an image sequence file (AVI) given by its UNICODE path and name")]
		public void OpenSequenceFile(string PathName) {
			unsafe {
				char* PathNM;
				var PathNMPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(PathName);
				PathNM = (char*)PathNMPtr.ToPointer();
				try {
					Module1.aff(This, PathNM);
				} finally {
					System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)PathNM);
				}
			}
			GC.KeepAlive(this);
		}

		[Description("Open an image sequence file (AVI) given by its ANSI path and name")]
		public void OpenSequenceFile(sbyte* PathName) {

			Module1.aff(This, PathName);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Index is forwarded to afg unchanged, without a range check in the wrapper.
		/// </summary>
		[Description("Detects and initialize for grabbing a video camera device")]
		public void OpenCamera(int Index) {

			Module1.afg(This, Index);
			GC.KeepAlive(this);
		}

		[Description("Close the Avi file")]
		public void Close() {
			Module1.afh(This);
			GC.KeepAlive(this);
		}


		/// <summary>
		/// The native mode is cast to SourceMode, so both enums must share numeric values.
		/// </summary>
		[Description("Current mode of operation as defined in enum SourceMode; one of Idle, AsciiFiles, UnicodeFiles, Sequence")]
		public SourceMode Mode {
			get {
				SourceMode Result = (SourceMode)This->Mode;
				GC.KeepAlive(this);
				return Result;
			}
		}

		[Description("Total number of frames in the stream")]
		public int FrameCount {
			get {
				return This->FrameCount;
			}
		}

		[Description("Number of frames by second in the stream")]
		public double FrameRate {
			get {
				return This->FrameRate;
			}
		}

		/// <summary>
		/// The setter writes the native field directly with no range check, so keeping the value
		/// within 0 to FrameCount - 1 is up to the caller.
		/// </summary>
		[Description("Current frame index, in range [0..FrameCount-1]")]
		public int FrameIndex {
			get {
				return This->FrameIndex;
			}
			set {
				This->FrameIndex = value;
			}
		}

		/// <summary>
		/// Dst's native pointer and DstType go to afi, and its result is returned as it is. Dst
		/// must be a live Image.
		/// </summary>
		[Description("Get an image from the stream")]
		public bool Grab(Image Dst, PixelTypes DstType) {
			bool Result = Module1.afi(This, Dst.This, (miriRex.PixelTypes)DstType);
			GC.KeepAlive(this);
			return Result;
		}

		/// <summary>
		/// Exposure and Gain write straight to native fields; no native routine is called when they
		/// are assigned.
		/// </summary>
		[Description("Exposure time, in seconds")]
		public double Exposure {
			get {
				return This->Exposure;
			}
			set {
				This->Exposure = value;
			}
		}

		[Description("Sets the analog gain (if supported by the hardware), as a multiplicative factor - not in dB")]
		public double Gain {
			get {
				return This->Gain;
			}
			set {
				This->Gain = value;
			}
		}

		/// <summary>
		/// Stored as one byte at offset 40 of the native object. The getter treats any nonzero byte
		/// as true.
		/// </summary>
		[Description("When true, applies image deinterleaving by lines duplication; reserved")]
		public bool Deinterleave {
			set {
				*(bool*)((byte*)This + 40) = value;
			}
			get {
				return *((byte*)This + 40) != 0;
			}
		}

		/// <summary>
		/// Three static overloads pass a Profile's pointer, an Image's pointer or a raw window
		/// handle to afj. The argument's static type decides which overload runs.
		/// </summary>
		[Description("Transfers an image to the Windows clipboard for pasting elsewhere")]
		public static void CopyToClipboard(Profile Src) {
			Module1.afj(Src.This);
		}

		[Description("Transfers an image to the Windows clipboard for pasting elsewhere")]
		public static void CopyToClipboard(Image Src) {
			Module1.afj(Src.This);
		}

		[Description("Transfers an image to the Windows clipboard for pasting elsewhere")]
		public static void CopyToClipboard(void* hWnd) {
			Module1.afj(hWnd);
		}

		[Description("Transfers from the Windows clipboard an image copied from elsewhere")]
		public static void PasteFromClipboard(Image Dst) {
			Module1.afk(Dst.This);
		}

		/// <summary>
		/// Index goes to afl unchanged, and the line state comes back as its boolean result.
		/// </summary>
		[Description("Reads the state of a given digital input line (if supported by the hardware)")]
		public bool Input(int Index) {
			bool Result = Module1.afl(This, Index);
			GC.KeepAlive(this);
			return Result;
		}

		[Description("Sets the state of a given digital output line (if supported by the hardware)")]
		public void Output(int Index, bool Value) {
			Module1.afm(This, Index, Value);
			GC.KeepAlive(this);
		}


		#region Dispose

		protected virtual void Dispose(bool Disposing) {              // releases the native object in either case
			Release();
		}

		public void Dispose() {                                       // the object is destroyed when Dispose() is called
			Dispose(true);                                              // call the protected virtual method, indicate initiated from dispose
			GC.SuppressFinalize(this);                                  // prevent running further actions already performed by this call
			GC.KeepAlive(this);
		}
		#endregion
	}
}
