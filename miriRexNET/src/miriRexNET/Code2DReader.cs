/*
 * Wraps a native reader block reached through the pointer This and exposes its fields as
 * properties that read and write fixed byte offsets in that block. The remaining operations
 * forward This, images and buffers to functions of miriRex.Module1. Results are read after Decode
 * through properties such as NumDecoded, AsciiString, X or Angle. Allocated records whether this
 * wrapper created the block. Deleter frees the block only in that case and always clears This, and
 * Dispose runs Deleter.
 */
using miriRex;
using System;
using System.Buffers.Binary;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using static miriRex.Module1;

namespace miriRexNET {
  /// <summary>
  /// Each offset below is the accessor's index multiplied by the size of the pointer type it is
  /// read through, so int index 6 and byte index 24 name the same position.
  /// </summary>
  [Description("Data Matrix code reader")]
  public class Code2DReader: IDisposable {
    /// <summary>
    /// Only a block made by the parameterless constructor is handed to yr and then delete. A
    /// borrowed pointer is simply forgotten. Because This is cleared in both cases, a second call
    /// finds null and frees nothing twice.
    /// </summary>
    [Description("Finalizer")]
    private unsafe void Deleter() {
      if (Allocated) {
        var This_ = This;
        if (This_ != null) {
          miriRex.Module1.yr(This_);
          miriRex.Module1.delete(This_);
        }
      }
      This = null;
    }
    [Description("Creates a void Code2DReader object")]
    public unsafe Code2DReader() {
      Allocated = true;
      // The value returned by @new is tested for null before any further call. A null result skips
      // yq and leaves This null.
      var This_ = (miriRex.Code2DReader*)miriRex.Module1.@new(519408);
      var Constructed_ = false;
      miriRex.Code2DReader* Result_;
      // If yq throws, Constructed_ stays false, so the finally block frees the raw block before
      // the exception propagates. On success the block is not freed here.
      try {
        if (This_ != null) {
          Result_ = miriRex.Module1.yq(This_);
        } else Result_ = null;
        Constructed_ = true;
      } finally {
        if (!Constructed_) miriRex.Module1.delete(This_);
      }
      // The stored handle is yq's return value, not This_ itself. Allocated was set earlier, so
      // Deleter will later free whatever is stored here.
      This = Result_;
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Borrows an existing native reader with Allocated false, so neither Deleter nor Dispose frees
    /// it and the caller keeps responsibility for its lifetime.
    /// </summary>
    [Description("Initializing constructor (reserved)")]
    public unsafe Code2DReader(miriRex.Code2DReader* This) {
      Allocated = false;
      this.This = This;
    }

    /// <summary>
    /// Delegates to Deleter, sharing its ownership check and null reset.
    /// </summary>
    private void Destructor() {
      Deleter();
    }
    
    /// <summary>
    /// Stored as an int at byte 0. Neither cast checks the range, so an int that is not a named
    /// CodePolarities member passes through unchanged.
    /// </summary>
    [Description("Selects the possible contrast of the marking, as enumerated in CodePolarities")]
    public unsafe CodePolarities EnabledPolarities {
      get {
        return (CodePolarities)((int*)(This))[0];
      }
      set {
        ((int*)(This))[0] = (int)value;
      }
    }

    [Description("Selects the possible orientation of the marking, as enumerated in CodeViews")]
    public unsafe CodeViews EnabledViews {
      get {
        return (CodeViews)((int*)(This))[1];
      }
      set {
        ((int*)(This))[1] = (int)value;
      }
    }

    /// <summary>
    /// Int index 2 is byte 8. SizeTo follows at byte 12, and the result Size at byte 16.
    /// </summary>
    [Description("Smallest size to look for (DataMatrix only); one of Size10, Size12, Size14, Size16, Size18, Size20, Size22, Size24, Size26, Size32, Size36, Size40, Size44, Size48, Size52, Size64, Size72, Size80, Size88, Size96, Size104, Size120, Size132, Size144, Size8x18, Size8x32, Size12x26, Size12x36, Size16x36, Size16x48")]
    public unsafe Sizes SizeFrom {
      get {
        return (Sizes)((int*)(This))[2];
      }
      set {
        ((int*)(This))[2] = (int)value;
      }
    }

    [Description("Largest size to look for; by default rectangular codes are ignored (DataMatrix only); one of Size10, Size12, Size14, Size16, Size18, Size20, Size22, Size24, Size26, Size32, Size36, Size40, Size44, Size48, Size52, Size64, Size72, Size80, Size88, Size96, Size104, Size120, Size132, Size144, Size8x18, Size8x32, Size12x26, Size12x36, Size16x36, Size16x48")]
    public unsafe Sizes SizeTo {
      get {
        return (Sizes)((int*)(This))[3];
      }
      set {
        ((int*)(This))[3] = (int)value;
      }
    }

    /// <summary>
    /// The value is copied into a local before GC.KeepAlive, so the wrapper stays reachable until
    /// the native read has finished.
    /// </summary>
    [Description("Logical size of the detected code, as enumerated in Sizes")]
    public unsafe Sizes Size {
      get {
        var Size_ = ((int*)(This))[4];
        GC.KeepAlive(this);
        return (Sizes)Size_;
      }
    }

    /// <summary>
    /// The three detection switches are single bytes at offsets 20, 21 and 22, directly after Size
    /// at bytes 16 to 19, and are indexed through a bool pointer rather than an int pointer.
    /// </summary>
    [Description("Enable the detection of DataMatrix codes")]
    public unsafe bool DetectDataMatrix {
      get {
        return ((bool*)(This))[20];
      }
      set {
        ((bool*)(This))[20] = value;
      }
    }

    [Description("Enable the detection of QR codes")]
    public unsafe bool DetectQR {
      get {
        return ((bool*)(This))[21];
      }
      set {
        ((bool*)(This))[21] = value;
      }
    }

    [Description("Enable the detection of DotCodes")]
    public unsafe bool DetectDotCode {
      get {
        return ((bool*)(This))[22];
      }
      set {
        ((bool*)(This))[22] = value;
      }
    }

    /// <summary>
    /// Int index 6 is byte 24 (6 × 4), the first four-byte slot after the detection flags.
    /// </summary>
    [Description("A positive value thickens the black cells in case of underinking, a negative value thins them in case of overinking")]
    public unsafe int InkingCorrection {
      get {
        return ((int*)(This))[6];
      }
      set {
        ((int*)(This))[6] = value;
      }
    }

    /// <summary>
    /// Byte 28, between InkingCorrection (bytes 24 to 27) and Threshold (int index 8, byte 32).
    /// </summary>
    [Description("When true, as by default, the reader compensates illumination unevenness and the effect of clutter; false is recommended when the quality indicators are evaluated")]
    public unsafe bool AdaptiveThreshold {
      get {
        return ((bool*)(This))[28];
      }
      set {
        ((bool*)(This))[28] = value;
      }
    }

    [Description("Binarization threshold used for code detection when AdaptiveThreshold is false; by default Auto, which causes automatic adjustment; manual use is discouraged")]
    public unsafe int Threshold {
      get {
        return ((int*)(This))[8];
      }
      set {
        ((int*)(This))[8] = value;
      }
    }

    [Description("For large images, you can skip the first pyramid levels for faster execution; try small positive value")]
    public unsafe int StartLevel {
      get {
        return ((int*)(This))[9];
      }
      set {
        ((int*)(This))[9] = value;
      }
    }

    /// <summary>
    /// Bytes 40 to 43 hold four one-byte flags: AccurateEdges, SymbologyIdentifier, ObsoleteDotCode
    /// and ClutteredQuietZone. MaxDecoded follows them at int index 11, byte 44.
    /// </summary>
    [Description("When true, a final subpixel fit of the edges is performed for very accurate location")]
    public unsafe bool AccurateEdges {
      get {
        return ((bool*)(This))[40];
      }
      set {
        ((bool*)(This))[40] = value;
      }
    }

    [Description("When true, the Symbology Identifier preamble is added to the returned string")]
    public unsafe bool SymbologyIdentifier {
      get {
        return ((bool*)(This))[41];
      }
      set {
        ((bool*)(This))[41] = value;
      }
    }

    [Description("DotCode only: when true, the codes compliant with the AIM standard before 4.0 are decoded even with empty peripheric rows; false by default")]
    public unsafe bool ObsoleteDotCode {
      get {
        return ((bool*)(This))[42];
      }
      set {
        ((bool*)(This))[42] = value;
      }
    }

    [Description("DotCode only: when true, as by default, reading is made robust against clutter in the vicinity of the code")]
    public unsafe bool ClutteredQuietZone {
      get {
        return ((bool*)(This))[43];
      }
      set {
        ((bool*)(This))[43] = value;
      }
    }

    [Description("Maximum number of codes to be decoded; 1 by default; the search stops when this number has been reached")]
    public unsafe int MaxDecoded {
      get {
        return ((int*)(This))[11];
      }
      set {
        ((int*)(This))[11] = value;
      }
    }
    
    /// <summary>
    /// Src.This is read before the call, so a null Src throws NullReferenceException. Otherwise
    /// both native pointers go to ys and its bool is returned unchanged.
    /// </summary>
    [Description("Finds and reads a Data Matrix code")]
    public unsafe bool Decode(Image Src) {
      var Decode_ = miriRex.Module1.ys(This, Src.This);
      GC.KeepAlive(this);
      return Decode_;
    }

    /// <summary>
    /// The four doubles are forwarded to yt in the order received, with no checking or conversion
    /// here.
    /// </summary>
    [Description("Enables a correction of the dot positions in case of a known affine deformation; DotCode only")]
    public unsafe void DCCorrectGeometry(double LengthX, double AngleX, double LengthY, double AngleY) {
      miriRex.Module1.yt(This, LengthX, AngleX, LengthY, AngleY);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Int index 12 is byte 48, directly after MaxDecoded.
    /// </summary>
    [Description("Number of codes that were succesfully decoded")]
    public unsafe int NumDecoded {
      get {
        return ((int*)(This))[12];
      }
    }

    /// <summary>
    /// Neither overload checks DecodedIndex against NumDecoded. This one also passes the image's
    /// native pointer, and the overload below omits it.
    /// </summary>
    [Description("Selects the symbol for which data is retrieved")]
    public unsafe void Choose(int DecodedIndex, Image Src) {
      miriRex.Module1.yv(This, DecodedIndex, Src.This);
      GC.KeepAlive(this);
    }

    [Description("Selects the symbol for which data is retrieved")]
    public unsafe void Choose(int DecodedIndex) {
      miriRex.Module1.yv(This, DecodedIndex);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Reads a pointer stored at byte 52 and, on every call, copies the zero-terminated bytes it
    /// points to into a new managed string. A null stored pointer gives an empty string.
    /// </summary>
    [Description("The decoded string, using the ASCII representation")]
    public unsafe string AsciiString {
      get {
        var AsciiString_ = new string (*(sbyte**)((byte*)(This) + 52));
        GC.KeepAlive(this);
        return AsciiString_;
      }
    }

    /// <summary>
    /// Same scheme as AsciiString, using a UTF-16 pointer read at byte 56 and copied up to the
    /// first null char.
    /// </summary>
    [Description("The decoded string, using the UNICODE representation")]
    public unsafe string UnicodeString {
      get {
        var UnicodeString_ = new string (*(char**)((byte*)(This) + 56));
        GC.KeepAlive(this);
        return UnicodeString_;
      }
    }

    [Description("The type of the symbol that was decoded")]
    public unsafe Symbologies Symbology {
      get {
        var Symbology_ = ((int*)(This))[15];
        GC.KeepAlive(this);
        return (Symbologies)Symbology_;
      }
    }

    /// <summary>
    /// Int index 16 is byte 64. It is read directly and never compared with the length of
    /// AsciiString or UnicodeString.
    /// </summary>
    [Description("Number of characters in the string, excluding the final null byte")]
    public unsafe int StringLength {
      get {
        return ((int*)(This))[16];
      }
    }

    [Description("Polarity of the code that was detected, BlackOnWhite or WhiteOnBlack=")]
    public unsafe CodePolarities Polarity {
      get {
        var Polarity_ = ((int*)(This))[17];
        GC.KeepAlive(this);
        return (CodePolarities)Polarity_;
      }
    }

    [Description("Orientation of the code that was detected, Straight or Mirrored")]
    public unsafe CodeViews View {
      get {
        var View_ = ((int*)(This))[18];
        GC.KeepAlive(this);
        return (CodeViews)View_;
      }
    }

    /// <summary>
    /// Float index 19 is byte 76, just before the single-byte flags at 80 and 81.
    /// </summary>
    [Description("Average length of the sides of the cells, in pixels")]
    public unsafe float CellSize {
      get {
        return ((float*)(This))[19];
      }
    }

    /// <summary>
    /// Reads the single byte at offset 80 as a bool.
    /// </summary>
    [Description("1 or 2 when a valid first or second FNC1 code was found; otherwise 0")]
    public unsafe bool ReadFNC1 {
      get {
        return ((bool*)(This))[80];
      }
    }

    [Description("True if the Reader Programming control character was found in the first position")]
    public unsafe bool ReaderProgramming {
      get {
        return ((bool*)(This))[81];
      }
    }

    /// <summary>
    /// The five fields from SymbolPosition to ParityData are ints at indexes 21 to 25, bytes 84 to
    /// 103. None is checked here against the ranges in their descriptions.
    /// </summary>
    [Description("DataMatrix only: if Structured Append is in use, gives the position in the sequence [0..Total-1]")]
    public unsafe int SymbolPosition {
      get {
        return ((int*)(This))[21];
      }
    }

    [Description("DataMatrix only: if Structured Append is in use, gives the total number of symbols in the sequence; otherwise 0")]
    public unsafe int SymbolTotal {
      get {
        return ((int*)(This))[22];
      }
    }

    [Description("If Structured Append is in use, first File Identification code, in range [1..254]")]
    public unsafe int SymbolFileID1 {
      get {
        return ((int*)(This))[23];
      }
    }

    [Description("If Structured Append is in use, second File Identification code, in range [1..254]")]
    public unsafe int SymbolFileID2 {
      get {
        return ((int*)(This))[24];
      }
    }

    [Description("QR code only: stored parity value in case of a Structured Append")]
    public unsafe int ParityData {
      get {
        return ((int*)(This))[25];
      }
    }

    /// <summary>
    /// Static and independent of any instance. In, Out and the length go straight to yw, so the
    /// caller owns both buffers and must keep them valid for the call. The int result is returned
    /// unchanged.
    /// </summary>
    [Description("Converts a GS1 barcode/2D code content to the Application Identifiers format")]
    public unsafe static int ExpandGS1(sbyte* In, sbyte* Out, int OutLength, [MarshalAs(UnmanagedType.U1)] bool Verbose) {
      return miriRex.Module1.yw(In, Out, OutLength, Verbose);
    }

    /// <summary>
    /// Same pass-through shape as ExpandGS1, forwarding to yx.
    /// </summary>
    [Description("Converts a 2D code content to the MIL-STD-130 format")]
    public unsafe static int ExpandMIL(sbyte* In, sbyte* Out, int OutLen, [MarshalAs(UnmanagedType.U1)] bool Verbose) {
      return miriRex.Module1.yx(In, Out, OutLen, Verbose);
    }

    /// <summary>
    /// Byte 104, directly after ParityData at bytes 100 to 103.
    /// </summary>
    [Description("When true, activates computation of the Quality Indicators")]
    public unsafe bool CheckQuality {
      get {
        return ((bool*)(This))[104];
      }
      set {
        ((bool*)(This))[104] = value;
      }
    }

    /// <summary>
    /// Pointer read at byte 108 and copied to a new string on each access, as AsciiString is.
    /// UnicodeGrades uses byte 112.
    /// </summary>
    [Description("ASCII quality gradings in the order: Overall, Symbol Contrast, Print Growth H, Print Growth V, Axial NonUniformity, Grid NonUniformity, Unused Error, Modulation, Reflectance Margin, Fixed Pattern Damage")]
    public unsafe string AsciiGrades {
      get {
        var AsciiGrades_ = new string (*(sbyte**)((byte*)(This) + 108));
        GC.KeepAlive(this);
        return AsciiGrades_;
      }
    }

    [Description("UNICODE quality gradings in the order: Overall, Symbol Contrast, Print Growth, Axial NonUniformity, Unused Error")]
    public unsafe string UnicodeGrades {
      get {
        var UnicodeGrades_ = new string (*(char**)((byte*)(This) + 112));
        GC.KeepAlive(this);
        return UnicodeGrades_;
      }
    }

    /// <summary>
    /// The seven quality figures from here to PrintGrowthVertical are floats at indexes 29 to 35,
    /// bytes 116 to 143, and are read-only here.
    /// </summary>
    [Description("Numerical assessment of the contrast strength")]
    public unsafe float SymbolContrast {
      get {
        return ((float*)(This))[29];
      }
    }

    [Description("Numerical assessment of local losses of contrast")]
    public unsafe float ContrastUniformity {
      get {
        return ((float*)(This))[30];
      }
    }

    [Description("Numerical assessment of geometric isotropy")]
    public unsafe float AxialNonUniformity {
      get {
        return ((float*)(This))[31];
      }
    }

    [Description("Numerical assessment of geometric distortion")]
    public unsafe float GridNonUniformity {
      get {
        return ((float*)(This))[32];
      }
    }

    [Description("Numerical assessment of error-freeness")]
    public unsafe float UnusedError {
      get {
        return ((float*)(This))[33];
      }
    }

    [Description("Numerical assessment of the cell filling in the horizontal direction")]
    public unsafe float PrintGrowthHorizontal {
      get {
        return ((float*)(This))[34];
      }
    }

    [Description("Numerical assessment of the cell filling in the vertical direction")]
    public unsafe float PrintGrowthVertical {
      get {
        return ((float*)(This))[35];
      }
    }

    [Description("Save the 2D code reader parameters to a file (ASCII or UNICODE path and name)")]
    public unsafe void Read(string PathName) {
      // StringToHGlobalUni copies the path into an unmanaged, null-terminated UTF-16 buffer. The
      // finally block frees it even if yy throws, so the buffer never outlives the call.
      var PathName_ = (char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
      try {
        miriRex.Module1.yy(This, PathName_);
      } finally {
        Marshal.FreeHGlobal((IntPtr)PathName_);
      }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Passes the caller's pointer straight through without a copy, so the caller owns that buffer.
    /// </summary>
    [Description("Save the 2D code reader parameters to a file (ASCII or UNICODE path and name)")]
    public unsafe void Read( sbyte* PathName) {
      miriRex.Module1.yy(This, PathName);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Same marshalling pattern as Read(string), forwarding the copied path to yz.
    /// </summary>
    [Description("Save the 2D code reader parameters to a file (ASCII or UNICODE path and name)")]
    public unsafe void Write(string PathName) {
      var PathName_ = (char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
      try {
        miriRex.Module1.yz(This, PathName_);
      } finally {
        Marshal.FreeHGlobal((IntPtr)PathName_);
      }
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Passes the caller's pointer to yz unchanged.
    /// </summary>
    [Description("Save the 2D code reader parameters to a file (ASCII or UNICODE path and name)")]
    public unsafe void Write( sbyte* PathName) {
      miriRex.Module1.yz(This, PathName);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// The four flags are forwarded in order to za. The wrapper itself draws nothing.
    /// </summary>
    [Description("Draws the outline of the code")]
    public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Text, [MarshalAs(UnmanagedType.U1)] bool Type, [MarshalAs(UnmanagedType.U1)] bool All, [MarshalAs(UnmanagedType.U1)] bool HighlightCurrent) {
      miriRex.Module1.za(This, Text, Type, All, HighlightCurrent);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// X, Y, Width and Height are ints at indexes 36 to 39, bytes 144 to 159.
    /// </summary>
    [Description("Abscissa of the top-left corner of the symbol")]
    public unsafe int X {
      get {
        return ((int*)(This))[36];
      }
    }

    [Description("Ordinate of the top-left corner of the symbol")]
    public unsafe int Y {
      get {
        return ((int*)(This))[37];
      }
    }

    [Description("Width of the symbol, in pixels")]
    public unsafe int Width {
      get {
        return ((int*)(This))[38];
      }
    }

    [Description("Height of the symbol, in pixels")]
    public unsafe int Height {
      get {
        return ((int*)(This))[39];
      }
    }

    /// <summary>
    /// Double index 20 is byte 160 (20 × 8). It sits directly after Height at bytes 156 to 159 and
    /// spans bytes 160 to 167.
    /// </summary>
    [Description("Rotation angle of the symbol, in the current angle unit")]
    public unsafe double Angle {
      get {
        return ((double*)(This))[20];
      }
    }

    /// <summary>
    /// Float index 42 is byte 168 (42 × 4), the first slot after Angle. PrintGrowthMinimum and
    /// PrintGrowthMaximum follow at bytes 172 and 176.
    /// </summary>
    [Description("The nominal value required to compute the PrintGrowth quality indicator")]
    public unsafe float PrintGrowthNominal {
      get {
        return ((float*)(This))[42];
      }
      set {
        ((float*)(This))[42] = value;
      }
    }

    [Description("The minimum value required to compute the PrintGrowth quality indicator")]
    public unsafe float PrintGrowthMinimum {
      get {
        return ((float*)(This))[43];
      }
      set {
        ((float*)(This))[43] = value;
      }
    }

    [Description("The maximum value required to compute the PrintGrowth quality indicator")]
    public unsafe float PrintGrowthMaximum {
      get {
        return ((float*)(This))[44];
      }
      set {
        ((float*)(This))[44] = value;
      }
    }

    /// <summary>
    /// Every property reads or writes through this pointer, and Deleter sets it to null.
    /// </summary>
    public unsafe miriRex.Code2DReader* This;
    /// <summary>
    /// True only when the parameterless constructor created the block. It alone decides whether
    /// Deleter frees it.
    /// </summary>
    public bool Allocated;
    /// <summary>
    /// Both branches call Deleter, so the disposing flag does not change what is released.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
      if (disposing) {
        Deleter();
      } else {
        Deleter();
      }
    }

    /// <summary>
    /// Releases through Dispose(true), then GC.SuppressFinalize asks the runtime not to run
    /// finalization on this object.
    /// </summary>
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);
    }
  }
}
