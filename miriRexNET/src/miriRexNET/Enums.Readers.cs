/*
 * Declares the data types shared by the readers: the Symbologies enum names each barcode type a
 * decode can report, SourceMode lists the states of a frame source, and three plain structs hold
 * public fields with no behaviour. Every enum member and type carries a Description attribute
 * whose text can be read at run time through System.ComponentModel or reflection. The enums depend
 * on their numeric values, so the ordering and explicit assignments below matter.
 */
using System.ComponentModel;

namespace miriRexNET;

#region Enumeration
/// <summary>The 1D or 2D code symbologies supported by the readers</summary>
[Description("The 1D or 2D code symbologies supported by the readers")]
public enum Symbologies
{
	/// <summary>
	/// As the first member with no explicit value, NoSymbology is 0, which is also
	/// default(Symbologies), so an uninitialised field or array element reads as a failed decode.
	/// </summary>
	[Description("Means that decoding failed")]           NoSymbology,

	//	1D
	[Description("GS1-128, formerly EAN 128")]            CodeEAN128,             // 1
	[Description("13 digits European Article Numbering")] CodeEAN13,              // 2
	[Description("8 digits European Article Numbering")]  CodeEAN8,               // 3
	[Description("Universal Product Code, type A")]       CodeUPCA,               // 4
	[Description("Universal Product Code, type C")]       CodeUPCE,               // 5
	[Description("Interleaved Two of Five, IATA compliant")]
	                                                      Code2of5,               // 6
	[Description("USS Code 39 (Intermec; optional modulo 43 checksum)")]
	                                                      Code39,                 // 7
	[Description("USS Code 39 Extended (full ASCII; optional modulo 43 checksum)")]
	                                                      Code39Extended,         // 8
	[Description("Binary Pharmacode")]                    CodePharmacode,         // 9
	/// <summary>
	/// The value comment 10 sits on this attribute line but belongs to CodeDatabar below it, which
	/// gets 10 because it follows CodePharmacode at 9.
	/// </summary>
	[Description("GS1 Databar, formerly RSS-14")]                                 // 10
	                                                      CodeDatabar,
	[Description("GS1 Databar Limited, formerly RSS-14 Limited")]
	                                                      CodeDatabarLimited,     // 11
	[Description("GS1 Databar Expanded, formerly RSS-14 Expanded")]
	                                                      CodeDatabarExpanded,    // 12
	[Description("Code 93 barcode (Intermec)")]           Code93,                 // 13
	[Description("Codabar (Pitney Bowes; optional Luhn checksum)")]
	                                                      CodeCodabar,            // 14
	[Description("GTIN-14 barcode")]                      CodeITF14,              // 15
	[Description("Matrix 2 of 5 barcode")]                CodeMatrix2of5,         // 16
	[Description("MSI-Plessey barcode")]                  CodeMSI,                // 17
	[Description("Code 11 barcode")]                      Code11,                 // 18

	//	2D
	[Description("Data Matrix (ISO/IEC 16022:2006)")]     CodeDataMatrix = 32,    // 32
	[Description("Data Matrix with a rectangular shape (ISO/IEC 16022:2006)")]
	                                                      CodeDMRectangle = 64,   // 64
	[Description("QR - Quick Response code (SO/IEC 18004:2006)")]
	                                                      CodeQR = 128,           // 128
	[Description("MicroQR  - micro Quick Response code (SO/IEC 18004:2006)")]
	                                                      CodeMicroQR = 256,      // 256  
	[Description("Aztec code (ISO/IEC 24778:2008)")]      CodeAztec = 512,        // 512
	[Description("Aztec Compact code (ISO/IEC 24778:2008)")]
	                                                      CodeAztecCompact = 1024, // 1024
	[Description("Portable Data File 417")]               CodePDF417 = 2048,      // 2048
	[Description("ISS DotCode barcode (AIM AIMD013:2012)")]
	                                                      CodeDotCode = 4096,     // 4096
}
#endregion

#region Enumeration
/// <summary>Specifies how a source object is being processed; reserved for internal use</summary>
[Description("Specifies how a source object is being processed; reserved for internal use")]
public enum SourceMode
{
	/// <summary>
	/// Idle is 0 and therefore the default value of a SourceMode field.
	/// </summary>
	[Description("No operation in progress")] Idle,
	[Description("Operaiton in progress")] NotIdle,
	[Description("Reading frames from separate image files using the ASCII naming convention")] AsciiFiles,
	[Description("Reading frames from separate image files using the UNICODE naming convention")] UnicodeFiles,
	[Description("Reading frames from an image sequence file (AVI)")] Sequence,
	[Description("Grabbing frames from a camera")] Camera
}
#endregion

#region Structures
/// <summary>Character split descriptor; reserved for internal use</summary>
[Description("Character split descriptor; reserved for internal use")]
public struct Split
{
	/// <summary>
	/// Split is a mutable struct, so assigning an element to a local copies it and changes to that
	/// copy do not reach the stored element.
	/// </summary>
	public int X;
	public int S;
}

/// <summary>Reserved for internal use by the EdgeMap class</summary>
[Description("Reserved for internal use by the EdgeMap class")]
public struct SubArcPath
{
	/// <summary>
	/// Arrays of SubArcPath start with every integer at 0 and Closed false until the fields are
	/// written.
	/// </summary>
	public int BegVertex;
	public int EndVertex;
	public bool Closed;
	public int BegArc;
	public int EndArc;
	public int Strength;
}

/// <summary>Character group descriptor; ; reserved for internal use</summary>
[Description("Character group descriptor; ; reserved for internal use")]
public struct Word
{
	public int Nxt;
	public int Left;
	public int Right;
	/// <summary>
	/// Visited starts false in a new array of Word, so a traversal that marks words must reset it
	/// before reusing the same array.
	/// </summary>
	public bool Visited;
	public double CenterX;
	public double CenterY;
	public double SkewWidth;
	public double SkewHeight;
	public double SkewAngle;
}
#endregion
