/*
 * Wraps a native one-dimensional barcode reader object that lives in unmanaged memory and is
 * reached only through the raw pointer `This`. The native code allocates, constructs, decodes,
 * trains colors, draws and saves or loads settings through P/Invoke calls. Settings and results
 * are read and written straight at fixed byte offsets inside the native object. A typical sequence
 * is to set the Detect flags and scan parameters, call Decode with an Image, and then read
 * NumDecoded and the result properties, using Choose to switch between symbols. Native memory is
 * released by Finalizer, which both Dispose and the finalizer reach.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

#pragma warning disable CS0108, CS0114, CS0169, CS0219, CS0414

namespace miriRexNET
{
	/// <summary>
	/// The instance either owns the native object it created (Allocated true) or borrows a pointer
	/// handed in by the caller (Allocated false); only owned objects are destroyed on disposal.
	/// </summary>
	[Description("Barcode reader")]
	public unsafe class Code1DReader : IDisposable
	{
		#region extern block
		/// <summary>
		/// Each import binds an exact exported symbol; the ThisCall entries take the native object
		/// pointer as their first argument, so every instance method passes `This` first.
		/// </summary>
		[DllImport("miriRex32.dll", EntryPoint="??1Code1DReader@@QAE@XZ", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeDestruct(miriRex.Code1DReader* This); 
		/// <summary>
		/// NativeNew and NativeDelete allocate and free through the native library itself, so
		/// memory obtained from NativeNew is always returned to NativeDelete and never to a managed
		/// or CRT free.
		/// </summary>
		[DllImport("miriRex32.dll", EntryPoint="?Delete@@YAXPAX@Z", ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern void NativeDelete(void* Memory); 
		[DllImport("miriRex32.dll", EntryPoint="?New@@YAPAXI@Z", ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern void* NativeNew(uint Size); 
		[DllImport("miriRex32.dll", EntryPoint="??0Code1DReader@@QAE@XZ", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern miriRex.Code1DReader* NativeConstruct(miriRex.Code1DReader* This); 
		/// <summary>
		/// The one-byte U1 marshaling matches a native bool return; the default four-byte Win32
		/// BOOL would read garbage in the upper bytes.
		/// </summary>
		[DllImport("miriRex32.dll", EntryPoint="?Decode@Code1DReader@@QAE_NPAVImage@@@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		[return: MarshalAs(UnmanagedType.U1)]
		private static extern bool NativeDecode(miriRex.Code1DReader* This, miriRex.Image* Src); 
		[DllImport("miriRex32.dll", EntryPoint="?Choose@Code1DReader@@QAEXHPAVImage@@@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeChoose(miriRex.Code1DReader* This, int DecodedIndex, miriRex.Image* Src); 
		[DllImport("miriRex32.dll", EntryPoint="?Choose@Code1DReader@@QAEXH@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeChoose(miriRex.Code1DReader* This, int DecodedIndex); 
		[DllImport("miriRex32.dll", EntryPoint="?ExpandGS1@@YAHPAC00_N@Z", ExactSpelling=true, CallingConvention=CallingConvention.Cdecl)]
		private static extern int NativeExpandGS1(sbyte* In, sbyte* Out, int OutLength, [MarshalAs(UnmanagedType.U1)] bool Verbose); 
		[DllImport("miriRex32.dll", EntryPoint="?Read@Code1DReader@@QAEXPAC@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeRead(miriRex.Code1DReader* This, sbyte* PathName); 
		[DllImport("miriRex32.dll", EntryPoint="?Read@Code1DReader@@QAEXPAS@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeRead(miriRex.Code1DReader* This, char* PathName); 
		[DllImport("miriRex32.dll", EntryPoint="?Write@Code1DReader@@QAEXPAC@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeWrite(miriRex.Code1DReader* This, sbyte* PathName); 
		[DllImport("miriRex32.dll", EntryPoint="?Write@Code1DReader@@QAEXPAS@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeWrite(miriRex.Code1DReader* This, char* PathName); 
		[DllImport("miriRex32.dll", EntryPoint="?ColorTrain@Code1DReader@@QAEXPAVImage@@@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeColorTrain(miriRex.Code1DReader* This, miriRex.Image* Src); 
		[DllImport("miriRex32.dll", EntryPoint="?Draw@Code1DReader@@QAEX_N00_N@Z", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeDraw(miriRex.Code1DReader* This, [MarshalAs(UnmanagedType.U1)] bool Text, [MarshalAs(UnmanagedType.U1)] bool Type, [MarshalAs(UnmanagedType.U1)] bool All, [MarshalAs(UnmanagedType.U1)] bool HighlightCurrent); 
		[DllImport("miriRex32.dll", EntryPoint="?ColorReset@Code1DReader@@QAEXXZ", ExactSpelling=true, CallingConvention=CallingConvention.ThisCall)]
		private static extern void NativeColorReset(miriRex.Code1DReader* This); 
		#endregion
		#region struct Code1DReader definition
		/// <summary>
		/// Raw pointer to the native object; every property and method dereferences it with no null
		/// check, so any access is only valid while it points at a live object.
		/// </summary>
		public miriRex.Code1DReader* This;
		/// <summary>
		/// Decides whether Finalizer runs the native destructor and delete, so borrowed pointers
		/// are never freed by this wrapper.
		/// </summary>
		public bool Allocated;
		
		/// <summary>
		/// Runs on the finalizer thread when Dispose was never called; Dispose suppresses it, so an
		/// object is not released twice through this path.
		/// </summary>
		~Code1DReader()
		{
			Dispose(false);
		}
		
		[Description("Finalizer")]
		void Finalizer()
		{
			if(Allocated)
			{
				if(This!=(miriRex.Code1DReader*)0)
				{
					// The native destructor must run before the memory is freed, since it operates
					// on the object still in place.
					NativeDestruct(This); 
					NativeDelete(This); 
				}
			}
			// Also cleared for borrowed pointers, so the wrapper stops touching memory it never
			// owned.
			This=(miriRex.Code1DReader*)0;
		}
		
		[Description("Creates a void Code1DReader object")]
		public Code1DReader()
		{
			// Set before allocation so that a successful construction is always released by
			// Finalizer.
			Allocated = true;
			// Raw memory of this many bytes is requested first and then constructed in place; if
			// NativeNew returns null, `This` stays null and no exception is raised.
			miriRex.Code1DReader* memory=(miriRex.Code1DReader*)NativeNew(110944u);
			try
			{
				// NativeConstruct's return value becomes `This`, so whatever pointer the native
				// constructor hands back is the one used from then on.
				if(memory!=(miriRex.Code1DReader*)0)
				    This=NativeConstruct(memory);
				else
				    This=(miriRex.Code1DReader*)0;
			}
			catch
			{
				// If construction throws, `This` is nulled before the memory is freed and the
				// exception is rethrown, so Finalizer later sees null and does not free the block
				// a second time.
				This=(miriRex.Code1DReader*)0;
				NativeDelete(memory); 
				throw;
			}
			// Keeps the wrapper reachable until the native object is fully set up, so the
			// finalizer cannot run against a half-built instance.
			GC.KeepAlive(this);
		}
		
		[Description("Initializing constructor (reserved)")]
		public Code1DReader(miriRex.Code1DReader* This)
		{
			// A borrowed pointer: the caller keeps ownership and must keep the native object alive
			// for as long as this wrapper is used.
			Allocated = false;
			this.This = This;
		}
		#endregion
		#region generated access methods
		void CallFinalizer()
		{
			Finalizer();
		}
		
		[Description("Process the image to find a barcode and read it")]
		[return:MarshalAs(UnmanagedType.U1)]
		public bool Decode(Image Src)
		{
			// Hands the image's native pointer to the decoder; the result properties below read
			// whatever state this call leaves in the native object.
			bool decoded=NativeDecode(This, Src.This);
			// Holds the wrapper alive until the native call returns, so a finalizer on another
			// thread cannot free `This` while the decoder is using it.
			GC.KeepAlive(this);
			return decoded;
		}
		
		/// <summary>
		/// The symbology flags are single bytes at offsets 0 through 16 of the native object, in
		/// declaration order; this one is at offset 0, hence the plain dereference.
		/// </summary>
		[Description("When true, as by default, Code128 symbols can be detected")]
		public bool DetectEAN128
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)This = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+0) != false;}
		}
		
		[Description("When true, as by default, EAN13 symbols can be detected")]
		public bool DetectEAN13
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+1) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+1) != false;}
		}
		
		[Description("When true, as by default, EAN8 symbols can be detected")]
		public bool DetectEAN8
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+2) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+2) != false;}
		}
		
		[Description("When true, as by default, UPC-A symbols can be detected; when the first digit is 0, they take precendence over EAN13")]
		public bool DetectUPCA
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+3) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+3) != false;}
		}
		
		[Description("When true, as by default, UPC-E symbols can be detected")]
		public bool DetectUPCE
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+4) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+4) != false;}
		}
		
		[Description("When true, as by default, Interleaved 2 of 5 symbols can be detected")]
		public bool Detect2of5
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+5) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+5) != false;}
		}
		
		[Description("When true, as by default, Code39 symbols can be detected")]
		public bool Detect39
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+6) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+6) != false;}
		}
		
		[Description("When true, as by default, full ASCII Code39 symbols can be detected ($, /, % and + interpreted as shifts)")]
		public bool Detect39Extended
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+7) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+7) != false;}
		}
		
		[Description("When true, as by default, Code93 symbols can be detected")]
		public bool Detect93
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+8) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+8) != false;}
		}
		
		[Description("When true, as by default, Codabar symbols can be detected")]
		public bool DetectCodabar
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+9) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+9) != false;}
		}
		
		[Description("When true, as by default, GS1 Databar (RSS-14) symbols can be detected")]
		public bool DetectDatabar
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+10) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+10) != false;}
		}
		
		[Description("When true, as by default, GS1 Databar Limited (RSS-14 Limited) symbols can be detected")]
		public bool DetectDatabarLimited
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+11) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+11) != false;}
		}
		
		[Description("When true, as by default, Pharmacode symbols can be detected")]
		public bool DetectPharmacode
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+12) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+12) != false;}
		}
		
		[Description("When true, as by default, GTIN-14 symbols can be detected")]
		public bool DetectITF14
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+13) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+13) != false;}
		}
		
		[Description("When true, as by default, Matrix 2 of 5 symbols can be detected")]
		public bool DetectMatrix2of5
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+14) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+14) != false;}
		}
		
		[Description("When true, as by default, MSI symbols can be detected")]
		public bool DetectMSI
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+15) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+15) != false;}
		}
		
		[Description("When true, as by default, Code 11 symbols can be detected")]
		public bool Detect11
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+16) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+16) != false;}
		}
		
		/// <summary>
		/// The integer scan settings sit at offsets 20, 24, 28, 32 and later 40, each four bytes;
		/// writes go straight into native memory with no range check on the managed side.
		/// </summary>
		[Description("Number of scanning directions, Auto: any, 0: vertical, 1: horizontal, 2: both, 3 and more: oblique, every 180/N degrees")]
		public int NumDirections
		{
			get{return *(int*)((IntPtr)This+20);}
			set{*(int*)((IntPtr)This+20) = value;}
		}
		
		[Description("Spacing between scanning-lines, in pixels; small values favor the decoding rate and increase the running time; 5 by default")]
		public int Density
		{
			get{return *(int*)((IntPtr)This+24);}
			set{*(int*)((IntPtr)This+24) = value;}
		}
		
		[Description("Threshold level to get rid of spurious bars caused by noise; 10 by default, increase for a noisy image")]
		public int Noise
		{
			get{return *(int*)((IntPtr)This+28);}
			set{*(int*)((IntPtr)This+28) = value;}
		}
		
		[Description("Minimum bar constrast wrt the background; 32 by default, decrease for a low contrasted image")]
		public int Step
		{
			get{return *(int*)((IntPtr)This+32);}
			set{*(int*)((IntPtr)This+32) = value;}
		}
		
		/// <summary>
		/// Reverse and CheckQuietZone are single bytes at offsets 36 and 37.
		/// </summary>
		[Description("Reverse the reading direction (for direction-sensitive codes such as Pharmacode); false to read left-to-right or top-down, true to read right-to-left or bottom-up")]
		public bool Reverse
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+36) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+36) != false;}
		}
		
		[Description("When true, as by default, a quiet zone as large as the standard requires must be present; when set to false, it is advisable to disable other symbologies to avoid false matches")]
		public bool CheckQuietZone
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+37) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+37) != false;}
		}
		
		[Description("Minimum number of bars required for a successful decode; 3 by default")]
		public int MinimumBars
		{
			get{return *(int*)((IntPtr)This+40);}
			set{*(int*)((IntPtr)This+40) = value;}
		}
		
		[Description("EAN128 only: when true, as by default, and an FNC1 code was found in the first position, the Symbology Identifier ]C1 is prepended")]
		public bool SymbologyIdentifier
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+44) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+44) != false;}
		}
		
		/// <summary>
		/// Read-only: it is filled by the native side after Decode, and the managed side only reads
		/// it.
		/// </summary>
		[Description("Number of successfully decoded symbols")]
		public int NumDecoded
		{
			get{return *(int*)((IntPtr)This+48);}
		}
		
		[Description("Select a symbol to read the associated results; by default the best read is selected")]
		public void Choose(int DecodedIndex, Image Src)
		{
			NativeChoose(This, DecodedIndex, Src.This);
			GC.KeepAlive(this);
		}
		
		[Description("Select a symbol to read the associated results; by default the best read is selected")]
		public void Choose(int DecodedIndex)
		{
			NativeChoose(This, DecodedIndex);
			GC.KeepAlive(this);
		}
		
		[Description("Barcode content returned as an string of ASCII characters")]
		public string AsciiString
		{
			// The native char pointer stored at offset 52 is copied into a new managed string, so
			// the returned text does not change after later Decode or Choose calls.
			get{string text=new string(*(sbyte**)((IntPtr)This+52));GC.KeepAlive(this);return text;}
		}
		
		[Description("Barcode content returned as an string of UNICODE characters")]
		public string UnicodeString
		{
			// Same as AsciiString, but it reads the wide-character pointer at offset 56.
			get{string text=new string(*(char**)((IntPtr)This+56));GC.KeepAlive(this);return text;}
		}
		
		[Description("The type of the symbol that was decoded")]
		public Symbologies Symbology
		{
			// The integer at offset 60 is cast straight to Symbologies; a value with no matching
			// enum member still converts without error.
			get{Symbologies symbology=(Symbologies)(*(int*)((IntPtr)This+60));GC.KeepAlive(this);return symbology;}
		}
		
		[Description("Indicates if the decoded string has a valid checksum; only meaningful when the checksum is optional (Code2of5 and Code39)")]
		public bool ValidCRC
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+64) != false;}
		}
		
		[Description("1 or 2 when a FNC1 code was found in the first or second position; 0 otherwise")]
		public bool ReadFNC1
		{
			// The byte at offset 65 is read as a bool, so both 1 and 2 come back as true and 0 as
			// false.
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+65) != false;}
		}
		
		[Description("True if the Reader Programming control character was found in the first position")]
		public bool ReaderProgramming
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+66) != false;}
		}
		
		[Description("True if an Append control character was found")]
		public bool Append
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+67) != false;}
		}
		
		/// <summary>
		/// A static pass-through that needs no reader instance; the caller owns both buffers, and
		/// OutLength tells the native code how much of Out it may use.
		/// </summary>
		[Description("Converts a GS1 barcode/2D code content to the Application Identifiers format")]
		public static int ExpandGS1(sbyte* In, sbyte* Out, int OutLength, [MarshalAs(UnmanagedType.U1)] bool Verbose)
		{
			return NativeExpandGS1(In, Out, OutLength, Verbose);
		}
		
		/// <summary>
		/// The quality results that follow (grades at offsets 69 and 70, grade strings at 72 and
		/// 76) are read from the same native object.
		/// </summary>
		[Description("When true, activates computation of the Quality Indicators")]
		public bool CheckQuality
		{
			[param:MarshalAs(UnmanagedType.U1)]
			set{*(bool*)((IntPtr)This+68) = value;}
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+68) != false;}
		}
		
		[Description("ASCII overall quality grade")]
		public sbyte AsciiGrade
		{
			// A single signed byte at offset 69, read raw with no conversion to a character.
			get{return *(sbyte*)((IntPtr)This+69);}
		}
		
		[Description("UNICODE overall quality grade")]
		public char UnicodeGrade
		{
			// A two-byte UTF-16 value at offset 70, right after the one-byte ASCII grade.
			[return:MarshalAs(UnmanagedType.U2)]
			get{return *(char*)((IntPtr)This+70);}
		}
		
		[Description("ASCII per profile quality gradings, in the order: Scan, Minimum Reflectance, Edge Determination, Symbol Contrast, Edge Contrast, Modulation, Defects, Decode, Decodability, Quiet Zone")]
		public string AsciiProfileGrades
		{
			// The string pointer at offset 72 is copied into a managed string, in the same way as
			// AsciiString.
			get{string text=new string(*(sbyte**)((IntPtr)This+72));GC.KeepAlive(this);return text;}
		}
		
		[Description("UNICODE per profile quality gradings, in the order: Scan, Minimum Reflectance, Edge Determination, Symbol Contrast, Edge Contrast, Modulation, Defects, Decode, Decodability, Quiet Zone")]
		public string UnicodeProfileGrades
		{
			get{string text=new string(*(char**)((IntPtr)This+76));GC.KeepAlive(this);return text;}
		}
		
		[Description("Save the barcode reader parameters to a file (ASCII or UNICODE path and name)")]
		public void Read(string PathName)
		{
			char* path;
			path=(char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
			try
			{
				NativeRead(This, path);
			}
			finally
			{
				// Frees the unmanaged copy in `finally`, so it is released even when the native
				// call throws.
				Marshal.FreeHGlobal((IntPtr)path);
			}
			GC.KeepAlive(this);
		}
		
		[Description("Save the barcode reader parameters to a file (ASCII or UNICODE path and name)")]
		public void Read(sbyte* PathName)
		{
			NativeRead(This, PathName);
			GC.KeepAlive(this);
		}
		
		[Description("Save the barcode reader parameters to a file (ASCII or UNICODE path and name)")]
		public void Write(string PathName)
		{
			char* path;
			path=(char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
			try
			{
				NativeWrite(This, path);
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)path);
			}
			GC.KeepAlive(this);
		}
		
		[Description("Save the barcode reader parameters to a file (ASCII or UNICODE path and name)")]
		public void Write(sbyte* PathName)
		{
			NativeWrite(This, PathName);
			GC.KeepAlive(this);
		}
		
		[Description("Learn the colors of the bars to be verified")]
		public void ColorTrain(Image Src)
		{
			NativeColorTrain(This, Src.This);
			GC.KeepAlive(this);
		}
		
		[Description("Allowed deviation on the RGB color components")]
		public int RgbTolerance
		{
			// An int at offset 80, followed by ValidColors (byte at 84) and NumColorBars (int at
			// 88), the last two read-only.
			get{return *(int*)((IntPtr)This+80);}
			set{*(int*)((IntPtr)This+80) = value;}
		}
		
		[Description("True when the color inspection found no flaw")]
		public bool ValidColors
		{
			[return:MarshalAs(UnmanagedType.U1)]
			get{return *(bool*)((IntPtr)This+84) != false;}
		}
		
		[Description("Total number of bars to be inspected for color")]
		public int NumColorBars
		{
			get{return *(int*)((IntPtr)This+88);}
		}
		
		[Description("Draws the barcode that was decoded")]
		public void Draw([MarshalAs(UnmanagedType.U1)] bool Text, [MarshalAs(UnmanagedType.U1)] bool Type, [MarshalAs(UnmanagedType.U1)] bool All, [MarshalAs(UnmanagedType.U1)] bool HighlightCurrent)
		{
			NativeDraw(This, Text, Type, All, HighlightCurrent);
			GC.KeepAlive(this);
		}
		
		[Description("Abscissa of the upper-left corner of the symbol in the image")]
		public int X
		{
			// X, Y, Width and Height are consecutive ints at offsets 92 to 104.
			get{return *(int*)((IntPtr)This+92);}
		}
		
		[Description("Ordinate of the upper-left corner of the symbol in the image")]
		public int Y
		{
			get{return *(int*)((IntPtr)This+96);}
		}
		
		[Description("Estimated width of the symbol in the image")]
		public int Width
		{
			get{return *(int*)((IntPtr)This+100);}
		}
		
		[Description("Estimated height of the symbol in the image")]
		public int Height
		{
			get{return *(int*)((IntPtr)This+104);}
		}
		
		[Description("Estimated rotation angle of the symbol in the image, in the current angle unit")]
		public double Angle
		{
			// An eight-byte double at offset 112, read raw in whatever angle unit the native side
			// uses.
			get{return *(double*)((IntPtr)This+112);}
		}
		
		[Description("Forget the colors of the bars to be verified")]
		public void ColorReset()
		{
			// Clears whatever ColorTrain stored.
			NativeColorReset(This); 
			GC.KeepAlive(this);
		}
		#region IDisposable implementation
		/// <summary>
		/// Both branches end in Finalizer, so explicit disposal and finalization release the native
		/// object in the same way.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if(disposing)
			{
				Finalizer();
			}
			else
			{
				Finalizer();
			}
		}
		
		public void Dispose()
		{
			Dispose(true);
			// Dispose has already released the native object, so finalization is suppressed; a
			// later Dispose call finds `This` null and does nothing.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		#endregion
		#endregion
	}
}
