/*
 * Wraps a native character reader: the wrapper either creates and owns a native object or adopts a
 * pointer it does not own, and Dispose releases only an owned one. Every setting and result is a
 * property that reads or writes the native object's memory at a fixed byte offset from This.
 * Operations such as segmentation, font training, reading, drawing, hit testing and file I/O pass
 * This, and the This of any Image argument, to Module1 functions. Managed strings are copied into
 * temporary unmanaged UTF-16 buffers for one native call and then freed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.ComponentModel;


namespace miriRexNET
{
	/// <summary>
	/// Wraps exactly one native pointer in This; Allocated records whether this wrapper created
	/// that object and is therefore responsible for releasing it.
	/// </summary>
	[DescriptionAttribute("OCR engine for part identification")] public class CharReader : System.IDisposable
	{

		/// <summary>
		/// Public raw pointer to the native object; every property and method dereferences it, so
		/// it must point to a live object until disposal sets it to null.
		/// </summary>
		public unsafe miriRex.CharReader* This;
		/// <summary>
		/// True only for objects built by the parameterless constructor; ReleaseNative ignores the
		/// pointer when this is false.
		/// </summary>
		public bool Allocated;
		/// <summary>
		/// Passes an owned, non-null object to Module1.acn and then Module1.delete, in that order,
		/// and always clears This; a second call finds This null and releases nothing, and a
		/// borrowed pointer is only forgotten, never released.
		/// </summary>
		[DescriptionAttribute("Finalizer")] private unsafe void ReleaseNative()
		{
			if (Allocated)
			{
				miriRex.CharReader* Native = This;
				if (Native != null)
				{
					Module1.acn(Native);
					Module1.delete(Native);
				}
			}
			This = null;
		}

		[DescriptionAttribute("Creates a void CharReader object")] public unsafe CharReader()
		{
			Allocated = true;
			// Requests a fixed-size block from Module1.@new; the size must match what Module1.acm
			// expects to construct in place.
			miriRex.CharReader* Block = (miriRex.CharReader*)Module1.@new(952U);
			// Set only after acm returns, so the finally can tell a throwing construction from a
			// successful one.
			bool Constructed = false;
			miriRex.CharReader* Result;
			try
			{
				// A null block skips Module1.acm and leaves This null; otherwise This takes acm's
				// return value.
				Result = Block != null ? Module1.acm(Block) : null;
				Constructed = true;
			}
			finally
			{
				// When acm throws, the raw block is handed to Module1.delete before the exception
				// propagates, so a failed constructor does not leave an orphaned block.
				if (!Constructed)
				{
					Module1.delete(Block);
				}
			}
			This = Result;
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Adopts an existing native object without taking ownership: Allocated stays false, so
		/// disposing this wrapper leaves the object for its real owner to release.
		/// </summary>
		[DescriptionAttribute("Initializing constructor (reserved)")] public unsafe CharReader(miriRex.CharReader* This)
		{
			Allocated = false;
			this.This = This;
		}
		/// <summary>
		/// Runs the same release as Dispose.
		/// </summary>
		private void Destroy()
		{
			ReleaseNative();
		}
		[DescriptionAttribute("Isolate and arrange the characters in the given image")] public unsafe void CharsSegment(Image Src)
		{
			// Segments the characters of Src inside the native object; the results are then read
			// through NumChars and the per-index methods below.
			Module1.aco(This,Src.This);
			// GC.KeepAlive after each native call keeps this wrapper reachable until the call has
			// returned.
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Rotation angle of the text, expressed as a number of quarter turns from horizontal")] public unsafe int Quadrant
		{
			get
			{
				// Reads the 32-bit int at This + 472. Like every property below, it dereferences
				// This without checks, so it must not be used once Dispose has cleared it.
				return *(int*) ((IntPtr) This + 472);
			}
			set
			{
				*(int *)((IntPtr)This+472) = value;
			}
		}
		[DescriptionAttribute("Use a local, adaptive threshold instead of a global one; use in case of uneven illumination")] public unsafe bool LocalThreshold
		{
			get
			{
				// Boolean fields are single bytes: the getter treats any nonzero byte as true, and
				// the setter writes the managed bool into that one byte.
				return *(byte*) ((IntPtr) This + 476) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+476) = value;
			}
		}
		[DescriptionAttribute("Binarization threshold used for code detection when AdaptiveThreshold is false; by default Auto, which causes automatic adjustment; manual use is discouraged")] public unsafe int Threshold
		{
			get
			{
				return *(int*) ((IntPtr) This + 480);
			}
			set
			{
				*(int *)((IntPtr)This+480) = value;
			}
		}
		[DescriptionAttribute("Character contrast")] public unsafe bool WhiteOnBlack
		{
			get
			{
				return *(byte*) ((IntPtr) This + 484) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+484) = value;
			}
		}
		[DescriptionAttribute("Estimate of the character width used for character segmentation")] public unsafe int CharWidth
		{
			get
			{
				return *(int*) ((IntPtr) This + 488);
			}
			set
			{
				*(int *)((IntPtr)This+488) = value;
			}
		}
		[DescriptionAttribute("Estimate of the character height used for character segmentation")] public unsafe int CharHeight
		{
			get
			{
				return *(int*) ((IntPtr) This + 492);
			}
			set
			{
				*(int *)((IntPtr)This+492) = value;
			}
		}
		[DescriptionAttribute("When true, try and determine the character size automatically from the image content; otherwise, use CharWidth and CharHeight")] public unsafe bool GuessSize
		{
			get
			{
				// GuessSize, KeepRatio and RepairBroken occupy the consecutive bytes 496, 497 and
				// 498, so each must be written as a one-byte value or its neighbours would be
				// overwritten.
				return *(byte*) ((IntPtr) This + 496) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+496) = value;
			}
		}
		[DescriptionAttribute("When true, the original aspect ratio (CharHeight/CharWidth) is retained; otherwise, CharWidth and CharHeight are both freely adapted")] public unsafe bool KeepRatio
		{
			get
			{
				return *(byte*) ((IntPtr) This + 497) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+497) = value;
			}
		}
		[DescriptionAttribute("When true, as by default, an attempt is made to group character pieces")] public unsafe bool RepairBroken
		{
			get
			{
				return *(byte*) ((IntPtr) This + 498) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+498) = value;
			}
		}
		[DescriptionAttribute("To improve the connectivity of dot printed characters, increase this value")] public unsafe int Dotted
		{
			get
			{
				return *(int*) ((IntPtr) This + 500);
			}
			set
			{
				*(int *)((IntPtr)This+500) = value;
			}
		}
		[DescriptionAttribute("If the thickness of the strokes differs from that at training time, allows a positive or negative thickness adjustment; only use knowingly")] public unsafe int InkingCorrection
		{
			get
			{
				return *(int*) ((IntPtr) This + 504);
			}
			set
			{
				*(int *)((IntPtr)This+504) = value;
			}
		}
		[DescriptionAttribute("Special mode of segmentation meant to cleanup the background; 0 disables it")] public unsafe int Masking
		{
			get
			{
				return *(int*) ((IntPtr) This + 508);
			}
			set
			{
				*(int *)((IntPtr)This+508) = value;
			}
		}
		[DescriptionAttribute("When true, horizontal character alignment is enforced")] public unsafe bool AlignChars
		{
			get
			{
				// AlignChars and EvenlySpaceChars share the adjacent bytes 512 and 513.
				return *(byte*) ((IntPtr) This + 512) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+512) = value;
			}
		}
		[DescriptionAttribute("When true, equal character spacing is enforced")] public unsafe bool EvenlySpaceChars
		{
			get
			{
				return *(byte*) ((IntPtr) This + 513) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+513) = value;
			}
		}
		[DescriptionAttribute("The maximum number of characters that can touch each other; 5 by default; when 1 is specified, no attempt is made to separate touching characters")] public unsafe int MaxTouching
		{
			get
			{
				return *(int*) ((IntPtr) This + 516);
			}
			set
			{
				*(int *)((IntPtr)This+516) = value;
			}
		}
		[DescriptionAttribute("Special mode of operation menat to split touching lines; set the exact number of text lines; 0 disables it")] public unsafe int SplitRows
		{
			get
			{
				return *(int*) ((IntPtr) This + 520);
			}
			set
			{
				*(int *)((IntPtr)This+520) = value;
			}
		}


		[DescriptionAttribute("When true, the width of the characters is taken into account instead of being kept fixed")] public unsafe bool VariableWidth
		{
			get
			{
				// The offset jumps from 520 for SplitRows to 544 here; the offsets must follow the
				// native layout exactly, not a regular stride.
				return *(byte*) ((IntPtr) This + 544) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+544) = value;
			}
		}
		[DescriptionAttribute("Relative size of the spacing between characters character; 0.1 by default, i.e. 10% of the normal character width")] public unsafe double GapFraction
		{
			get
			{
				// The double fields (552, 560 and later) sit at offsets that are multiples of 8
				// and are read as 8-byte values.
				return *(double*) ((IntPtr) This + 552);
			}
			set
			{
				*(double *)((IntPtr)This+552) = value;
			}
		}
		[DescriptionAttribute("Relative size of the smallest blob accepted as a character; 0.5 by default, i.e. 50% of the normal character width and height")] public unsafe double DotFraction
		{
			get
			{
				return *(double*) ((IntPtr) This + 560);
			}
			set
			{
				*(double *)((IntPtr)This+560) = value;
			}
		}
		/// <summary>
		/// Read-only. GetBoxes reads the same offset, 568, to size its buffers, so the two must
		/// stay in agreement.
		/// </summary>
		[DescriptionAttribute("Number of characters found during segmentation")] public unsafe int NumChars
		{
			get
			{
				return *(int*) ((IntPtr) This + 568);
			}

		}
		[DescriptionAttribute("Returns the separator (gap or line jump) that precedes the character at the given index, if any")] public unsafe char Separator(int CharIndex)
		{
			// Forwards the index unchanged to Module1.acp and returns its UTF-16 char; any range
			// checking is left to the native side.
			char Result = Module1.acp(This,CharIndex);
			GC.KeepAlive(this);
			return Result;
		}
		/// <summary>
		/// PresetCharBoxes takes a count and PresetCharBox sets one box by index; both only forward
		/// their arguments to Module1.
		/// </summary>
		[DescriptionAttribute("Creates a user-defined set of character boxes")] public unsafe void PresetCharBoxes(int NumBoxes)
		{
			Module1.acq(This,NumBoxes);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Sets the coordinates (top-left corner, size) of a given box")] public unsafe void PresetCharBox(int Index, int X, int Y, int Width, int Height)
		{
			Module1.acr(This,Index,X,Y,Width,Height);
			GC.KeepAlive(this);
		}

		[DescriptionAttribute("Width of the normalized characters used in the recognition process")] public unsafe int FontWidth
		{
			get
			{
				return *(int*) ((IntPtr) This + 572);
			}
			set
			{
				*(int *)((IntPtr)This+572) = value;
			}
		}
		[DescriptionAttribute("Height of the normalized characters used in the recognition process")] public unsafe int FontHeight
		{
			get
			{
				return *(int*) ((IntPtr) This + 576);
			}
			set
			{
				*(int *)((IntPtr)This+576) = value;
			}
		}
		[DescriptionAttribute("Add a UNICODE character to the font by providing a sample image")] public unsafe void FontCharInsert(Image Src, char Code, int Class, int FontCharIndex)
		{
			// The char overload and the sbyte overload both call Module1.act, and the compiler
			// picks the native overload from the type of Code.
			Module1.act(This,Src.This,Code,Class,FontCharIndex);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Add an ASCII character to the font by providing a sample image")] public unsafe void FontCharInsert(Image Src, sbyte Code, int Class, int FontCharIndex)
		{
			Module1.act(This,Src.This,Code,Class,FontCharIndex);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Add UNICODE characters to the font after segmentation of the characters from an image")] public unsafe void FontStringInsert(Image Src, string Codes, int Class, int FontCharIndex)
		{
			char* Chars;
			// The string is copied into unmanaged memory as null-terminated UTF-16 and freed right
			// after the call, also if the native call throws; the native side must not keep the
			// pointer after returning.
			IntPtr Copy = Marshal.StringToHGlobalUni(Codes);
			Chars = (char*) Copy.ToPointer();
			try
			{
				// The buffer is freed in the finally even when the call throws, so it must not be
				// used after this call.
				Module1.acu(This,Src.This,Chars,Class,FontCharIndex);
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)Chars);
			}
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Passes the caller's pointer straight through; the caller keeps ownership and must keep
		/// the buffer valid for the duration of the call.
		/// </summary>
		[DescriptionAttribute("Add ASCII characters to the font after segmentation of the characters from an image")] public unsafe void FontStringInsert(Image Src, sbyte* Codes, int Class, int FontCharIndex)
		{
			Module1.acu(This,Src.This,Codes,Class,FontCharIndex);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Remove the given character from the trained font")] public unsafe void FontCharDelete(int FontCharIndex)
		{
			Module1.acv(This,FontCharIndex);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Number of characters in the trained font")] public unsafe int NumFontChars
		{
			get
			{
				// Read-only; changed only by native calls such as FontCharInsert and
				// FontCharDelete.
				return *(int*) ((IntPtr) This + 580);
			}

		}
		[DescriptionAttribute("Learn the geometry of the text string to be read or verified")] public unsafe void LayoutTrain()
		{
			Module1.acw(This);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Forget the geometry of the text string to be read or verified")] public unsafe void LayoutReset()
		{
			Module1.acx(This);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Total number of characters in the defined layout")] public unsafe int NumLayoutChars
		{
			get
			{
				// NumLayoutChars and NumLayoutStrings are read-only counts at offsets 584 and 588,
				// filled in by the native layout calls.
				return *(int*) ((IntPtr) This + 584);
			}

		}

		[DescriptionAttribute("Number of character string sections in the current template")] public unsafe int NumLayoutStrings
		{
			get
			{
				return *(int*) ((IntPtr) This + 588);
			}

		}
		[Description("In the case of training with numerous samples of each character, reduces the training set to a sufficient minimum, for speed")] public unsafe void Optimize([MarshalAs(UnmanagedType.U1)]bool Enable)
		{
			// Forwards the flag to Module1.acy; the native object does the reduction of the
			// training set.
			Module1.acy(This,Enable);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Read a character string from an image after segmentation, by comparison to the trained font")] public unsafe void CharsDecode(Image Src)
		{
			Module1.acz(This,Src.This);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Segment and read a character string from an image, by comparison to the trained font")] public unsafe void CharsRead(Image Src)
		{
			// CharsRead sends Src to a single native call, Module1.ada, whereas CharsDecode reads
			// the result of an earlier segmentation.
			Module1.ada(This,Src.This);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Score threshold under which a character is deemed misrecognized or misprinted")] public unsafe double MinimumScore
		{
			get
			{
				return *(double*) ((IntPtr) This + 592);
			}
			set
			{
				*(double *)((IntPtr)This+592) = value;
			}
		}
		[DescriptionAttribute("Characters such that the ratio of their contrast and the contrast at train time is lower than this threshold are ignored; by default, 10%")] public unsafe double MinimumContrast
		{
			get
			{
				return *(double*) ((IntPtr) This + 600);
			}
			set
			{
				*(double *)((IntPtr)This+600) = value;
			}
		}
		[DescriptionAttribute("Automatically determine a minimum score for each character in the font based on possible confusions")] public unsafe bool UseSafeScores
		{
			get
			{
				return *(byte*) ((IntPtr) This + 608) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+608) = value;
			}
		}
		[DescriptionAttribute("Characters with a score below the allowed minimum are replaced with a question mark ('?')")] public unsafe bool DiscardBadScores
		{
			get
			{
				return *(byte*) ((IntPtr) This + 609) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+609) = value;
			}
		}
		[DescriptionAttribute("By default (false), verbatim characters get a 100% score; when true, comparison with the corresponding trained samples is performed, for quality verification")] public unsafe bool OCVScoring
		{
			get
			{
				return *(byte*) ((IntPtr) This + 610) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+610) = value;
			}
		}
		[DescriptionAttribute("Global rather than per-character filter; one of u/U/v/V: %uppercase/+digit/+special, l/m/L/M: lowercase/+digit/+special, a/b/A/B: mixed case/+digit/+special, 9/0: digit/+special, *: any, -: ignore, %: %")] public unsafe char GlobalFilter
		{
			get
			{
				// A 2-byte UTF-16 char at offset 612; JitterX starts after it, at 616.
				return *(char*) ((IntPtr) This + 612);
			}
			set
			{
				*(char *)((IntPtr)This+612) = value;
			}
		}
		[DescriptionAttribute("U/U/v/V: uppercase/+special/+digit, l/m/L/M: lowercase/+special/+digit, a/b/A/B: mixed case/+special/+digit, 9/0: digit/+special, *: any, -: ignore, %: %")] public unsafe void Filter(string Specifiers)
		{
			char* Chars;
			// Copies Specifiers into a null-terminated UTF-16 buffer, passes it to Module1.adb,
			// then frees the buffer once the call has returned.
			IntPtr Copy = Marshal.StringToHGlobalUni(Specifiers);
			Chars = (char*) Copy.ToPointer();
			Module1.adb(This,Chars);
			Marshal.FreeHGlobal((IntPtr)Chars);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Character specifiers, a string made of specifiers escaped by %; without a %, taken verbatim; e.g. %u-%9%9 is an uppercase followed by a dash and two digits")] public unsafe void Filter(sbyte* Specifiers)
		{
			// Pointer overload: the caller's bytes go to Module1.adb unchanged, and the caller
			// keeps ownership of the buffer.
			Module1.adb(This,Specifiers);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Horizontal movement allowance used during the recognition process for fine matching; use a small value; by default, no jitter")] public unsafe int JitterX
		{
			get
			{
				return *(int*) ((IntPtr) This + 616);
			}
			set
			{
				*(int *)((IntPtr)This+616) = value;
			}
		}
		[DescriptionAttribute("Vertical movement allowance used during the recognition process for fine matching; use a small value; by default, no jitter")] public unsafe int JitterY
		{
			get
			{
				return *(int*) ((IntPtr) This + 620);
			}
			set
			{
				*(int *)((IntPtr)This+620) = value;
			}
		}
		[DescriptionAttribute("Get the per-character filter as an ASCII string")] public unsafe string AsciiFilter
		{
			get
			{
				// The native field at offset 440 holds a full-width pointer to a null-terminated
				// string.
				string ret; ret = new string(*(sbyte**) ((IntPtr) This + 440));
				GC.KeepAlive(this); return ret;
			}
		}
		[DescriptionAttribute("Get the per-character filter as a UNICODE string")] public unsafe string UnicodeFilter
		{
			get
			{
				// Offset 448 holds a pointer to a null-terminated UTF-16 string; it is copied into
				// a new managed string, so later native changes do not alter the returned value.
				string ret; ret = new string(*(char**) ((IntPtr) This + 448));
				GC.KeepAlive(this); return ret;
			}
		}
		[DescriptionAttribute("When true, as by default, the detected spaces (gaps between characters) are output to the result string")] public unsafe bool InsertSpaces
		{
			get
			{
				return *(byte*) ((IntPtr) This + 632) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+632) = value;
			}
		}
		[DescriptionAttribute("When true, as by default, the detected new lines (line jumps) are output to the result string")] public unsafe bool InsertNewlines
		{
			get
			{
				return *(byte*) ((IntPtr) This + 633) != 0;
			}
			set
			{
				*(bool *)((IntPtr)This+633) = value;
			}
		}
		[DescriptionAttribute("Minimum rotation angle of the text, in the current angle unit")] public unsafe double MinAngle
		{
			get
			{
				return *(double*) ((IntPtr) This + 640);
			}
			set
			{
				*(double *)((IntPtr)This+640) = value;
			}
		}
		[DescriptionAttribute("Maximum rotation angle of the text, in the current angle unit")] public unsafe double MaxAngle
		{
			get
			{
				return *(double*) ((IntPtr) This + 648);
			}
			set
			{
				*(double *)((IntPtr)This+648) = value;
			}
		}
		[DescriptionAttribute("Result of the reading, an ASCII string of characters")] public unsafe string AsciiString
		{
			get
			{
				// Each get builds a fresh managed string from the native buffer the pointer at 456
				// refers to at that moment; UnicodeString does the same with the pointer at 464.
				string ret; ret = new string(*(sbyte**) ((IntPtr) This + 456));
				GC.KeepAlive(this); return ret;
			}
		}
		[DescriptionAttribute("Result of the reading, a UNICODE string of characters")] public unsafe string UnicodeString
		{
			get
			{
				string ret; ret = new string(*(char**) ((IntPtr) This + 464));
				GC.KeepAlive(this); return ret;
			}
		}
		[DescriptionAttribute("Global matching score for the decoded string")] public unsafe double AverageScore
		{
			get
			{
				// AverageScore and AverageContrast are read-only doubles at 664 and 672, written
				// by the native side.
				return *(double*) ((IntPtr) This + 664);
			}

		}
		[DescriptionAttribute("Average of the constrasts of the individual characters")] public unsafe double AverageContrast
		{
			get
			{
				return *(double*) ((IntPtr) This + 672);
			}

		}
		[DescriptionAttribute("Score achieved by the given segmented character")] public unsafe double CharScore(int CharIndex)
		{
			// Per-character queries take an index into the segmented characters counted by
			// NumChars and forward it unchanged.
			double Result = Module1.adc(This,CharIndex);
			GC.KeepAlive(this);
			return Result;
		}
		[DescriptionAttribute("Returns the measured contrast of this character as compared to the trained character")] public unsafe double CharContrast(int CharIndex)
		{
			double Result = Module1.ade(This,CharIndex);
			GC.KeepAlive(this);
			return Result;
		}
		[DescriptionAttribute("Get the index of the font character matching this segmented character")] public unsafe int MatchingFontChar(int CharIndex)
		{
			int Result = Module1.adf(This,CharIndex);
			GC.KeepAlive(this);
			return Result;
		}
		[DescriptionAttribute("Returns the actual width of a given character; requires VariableWidth to be true")] public unsafe int CharTrueWidth(int CharIndex)
		{
			int Result = Module1.adg(This,CharIndex);
			GC.KeepAlive(this);
			return Result;
		}
		[DescriptionAttribute("The character location mode in use, as enumerated in LayoutModes")] public unsafe LayoutModes LayoutMode
		{
			get
			{
				// Casts the stored int with no validation, so a value outside LayoutModes comes
				// back as an undefined enum value.
				return (LayoutModes) (*(int*) ((IntPtr) This + 680));
			}
			set
			{
				*(int *)((IntPtr)This+680) = (int)value;
			}
		}
		/// <summary>
		/// Copies PathName to a null-terminated UTF-16 buffer that is freed in the finally whether
		/// or not Module1.adh throws; SettingsOnly is passed through as given.
		/// </summary>
		[DescriptionAttribute("Loads the font description and recognition parameters to initialize the reader from a file (UNICODE path and name)")] public unsafe void Read(string PathName, [MarshalAs(UnmanagedType.U1)]bool SettingsOnly)
		{
			char* Chars;
			IntPtr Copy = Marshal.StringToHGlobalUni(PathName);
			Chars = (char*) Copy.ToPointer();
			try
			{
				Module1.adh(This,Chars,SettingsOnly);
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)Chars);
			}
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Loads the font description and recognition parameters to initialize the reader from a file (ASCII path and name)")] public unsafe void Read(sbyte* PathName, [MarshalAs(UnmanagedType.U1)]bool SettingsOnly)
		{
			Module1.adh(This,PathName,SettingsOnly);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Same copy-and-free pattern as Read, with both flags passed to Module1.adi.
		/// </summary>
		[DescriptionAttribute("Saves the font description and recognition parameters for later reuse to a .fnt file (UNICODE path and name)")] public unsafe void Write(string PathName, [MarshalAs(UnmanagedType.U1)]bool SettingsOnly, [MarshalAs(UnmanagedType.U1)]bool OptimalOnly)
		{
			char* Chars;
			IntPtr Copy = Marshal.StringToHGlobalUni(PathName);
			Chars = (char*) Copy.ToPointer();
			try
			{
				Module1.adi(This,Chars,SettingsOnly,OptimalOnly);
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)Chars);
			}
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Saves the font description and recognition parameters for later reuse to a file (ASCII path and name)")] public unsafe void Write(sbyte* PathName, [MarshalAs(UnmanagedType.U1)]bool SettingsOnly, [MarshalAs(UnmanagedType.U1)]bool OptimalOnly)
		{
			Module1.adi(This,PathName,SettingsOnly,OptimalOnly);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Renders the segmented characters in the current drawing window as a series of boxes")] public unsafe void Draw([MarshalAs(UnmanagedType.U1)]bool Codes)
		{
			Module1.adj(This,Codes);
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Asks Module1.adk to fill three temporary native buffers sized from NumChars, copies each
		/// entry into the caller's arrays, then hands the buffers to Module1.ast.
		/// </summary>
		[DescriptionAttribute("undocumented; reserved")] public unsafe bool GetBoxes(Limits[] Box, char[] Code, bool[] Valid)
		{
			// The count is read once, so all three buffers and the copy loop use the same value
			// even if offset 568 changes later.
			int count = *(int*) ((IntPtr) This + 568);
			// One 8-byte record per character, e.g. count 3 gives 24 bytes; counts above
			// 536870911, and negative counts, which exceed that limit as uint, give -1, which
			// becomes 0xFFFFFFFF when cast to uint.
			int boxBytes = (uint) count <= 536870911U ? count << 3 : -1;
			miriRex.Limits* boxes = (miriRex.Limits*) Module1.lh((uint) boxBytes);
			// count + 1 UTF-16 chars at 2 bytes each, e.g. count 3 gives 8 bytes; a count of
			// int.MaxValue makes the sum negative, which fails the check and gives -1.
			int codeBytes = (uint) (count + 1) <= 2147483647U ? (count + 1) << 1 : -1;
			char* codes = (char*) Module1.lh((uint) codeBytes);
			// One byte per validity flag, so count bytes in all.
			bool* valids = (bool*) Module1.lh((uint) count);
			Module1.adk(This,boxes,codes,valids);

			// The caller's arrays must have at least count elements, or an
			// IndexOutOfRangeException is thrown; the native buffers are freed all the same.
			try
			{
				for (int i = 0; i < count; i++)
				{
					// Record i starts i * 8 bytes in and holds four 16-bit values in the order X,
					// Y, Width, Height, e.g. record 2 covers bytes 16 to 23; each value is widened
					// into the managed Limits element.
					short* box = (short*) ((IntPtr) boxes + i * 8);
					Box[i].X = box[0];
					Box[i].Y = box[1];
					Box[i].Width = box[2];
					Box[i].Height = box[3];
					Code[i] = codes[i];
					// Each flag is one native byte, and any nonzero value becomes true.
					Valid[i] = *(byte*) ((IntPtr) valids + i) != 0;
				}
			}
			finally
			{
				// The three buffers are handed to Module1.ast in the reverse order of their
				// creation, even when a caller array is too short.
				Module1.ast(valids);
				Module1.ast(codes);
				Module1.ast(boxes);
			}
			GC.KeepAlive(this);
			// Returns true whenever no exception occurs; there is no path that returns false.
			return true;
		}
		[DescriptionAttribute("Renders the layout of the characters in the current drawing window")] public unsafe void DrawLayout([MarshalAs(UnmanagedType.U1)]bool Codes)
		{
			Module1.adl(This,Codes);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Renders the trained characters in the current drawing window")] public unsafe void DrawFontChars(int X, int Y, int Width, int Height, int ColumnSpacing, int RowSpacing, [MarshalAs(UnmanagedType.U1)]bool Raw, [MarshalAs(UnmanagedType.U1)]bool Codes, [MarshalAs(UnmanagedType.U1)]bool OptimizedOnly)
		{
			Module1.adm(This,X,Y,Width,Height,ColumnSpacing,RowSpacing,Raw,Codes,OptimizedOnly);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Tells if a segmented character is under the cursor")] public unsafe DraggingHandles HitChar(int CursorX, int CursorY)
		{
			// The native int is cast to DraggingHandles without validation; CharIndex and Handle
			// then expose what the native side recorded about the hit.
			var Result = Module1.adn(This,CursorX,CursorY);
			GC.KeepAlive(this);
			return (DraggingHandles) Result;
		}
		[DescriptionAttribute("Index of the segmented character that was last hit")] public unsafe int CharIndex
		{
			get
			{
				return *(int*) ((IntPtr) This + 684);
			}
			set
			{
				*(int *)((IntPtr)This+684) = value;
			}
		}
		[DescriptionAttribute("Tells if a font character is under the cursor; pass the same layout parameter as for the call of DrawFontChars")] public unsafe DraggingHandles HitFontChar(int CursorX, int CursorY, int X, int Y, int Width, int Height, int ColumnSpacing, int RowSpacing, [MarshalAs(UnmanagedType.U1)]bool Raw)
		{
			// The layout arguments let the native side rebuild the grid that DrawFontChars drew,
			// so the cursor can be matched against it.
			var Result = Module1.ado(This,CursorX,CursorY,X,Y,Width,Height,ColumnSpacing,RowSpacing,Raw);
			GC.KeepAlive(this);
			return (DraggingHandles) Result;
		}
		[DescriptionAttribute("Identity of the last dragging handle hit")] public unsafe DraggingHandles Handle
		{
			get
			{
				// Read-only, and unlike the other plain field getters it calls GC.KeepAlive before
				// returning.
				var Result = *(int*) ((IntPtr) This + 688);
				GC.KeepAlive(this);
				return (DraggingHandles) Result;
			}

		}
		[DescriptionAttribute("Index of the font character that was last hit, or -1 if none was")] public unsafe int FontCharIndex
		{
			get
			{
				return *(int*) ((IntPtr) This + 692);
			}
			set
			{
				*(int *)((IntPtr)This+692) = value;
			}
		}
		[DescriptionAttribute("Get a bitmap representation of the given segmented character")] public unsafe void CharThumbnail(Image Src, int Index, Image Dst, [MarshalAs(UnmanagedType.U1)]bool Fixed)
		{
			// Both Src and Dst are passed as their native pointers, so both images must stay live
			// for the call.
			Module1.adp(This,Src.This,Index,Dst.This,Fixed);
			GC.KeepAlive(this);
		}
		[DescriptionAttribute("Outputs the current parameters of a CharReader")] public unsafe void Dump(sbyte* Name)
		{
			Module1.adq(This,Name);
			GC.KeepAlive(this);
		}

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Releases the same way whatever the value of disposing.
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize follows the release; because ReleaseNative clears This, calling
            // Dispose again does not release the native object a second time.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
	}
}
