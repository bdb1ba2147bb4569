using System;
using System.Runtime.InteropServices;

// The engine's native types. Each lays out at its byte offsets what the wrapper reads or writes
// there, within the size that the wrapper allocates; the void* State slots hold a GCHandle to the
// engine's managed state where the wrapper touches none of it.
namespace miriRex {
	/// <summary>Pixel store of an image: the unmanaged block it owns, freed by aon</summary>
	public unsafe struct bi {
		/// <summary>
		/// This is a single pointer, so the struct takes 8 bytes in a 64-bit process, the space
		/// Image gives Store between 36 and 44.
		/// </summary>
		public void* Memory;
	}

	/// <summary>
	/// The offsets leave no gap: with 8-byte pointers every byte from 0 to 55 belongs to one field,
	/// so a new field needs a larger Size.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 56)]
	public unsafe struct Image {
		[FieldOffset(0)] public int Type;
		[FieldOffset(4)] public int Width;
		[FieldOffset(8)] public int Height;
		[FieldOffset(12)] public int Pitch;
		/// <summary>
		/// Buffer fills bytes 16 to 23 with an 8-byte pointer, and X follows at 24.
		/// </summary>
		[FieldOffset(16)] public byte* Buffer;
		[FieldOffset(24)] public int X;
		[FieldOffset(28)] public int Y;
		[FieldOffset(32)] public int StoreWidth;
		[FieldOffset(36)] public bi Store;
		[FieldOffset(44)] public int StoreHeight;
		[FieldOffset(48)] public byte* Base;
	}

	/// <summary>The engine's own managed state of an object, reached through a GCHandle</summary>
	public unsafe struct ProfileStrip {
		public void* State;
	}

	public unsafe struct ArcPathStrip {
		public void* State;
	}

	/// <summary>Vertex store of a poly: X, Y doubles in the unmanaged block it owns, freed by ow</summary>
	public unsafe struct aw {
		public void* Memory;
	}

	/// <summary>
	/// Bytes 8 to 11 and 48 to 79 are not mapped here. Buffer at 120 plus its 8 bytes ends exactly
	/// at Size 128.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 128)]
	public unsafe struct Profile {
		[FieldOffset(0)] public int I;
		[FieldOffset(4)] public int Length;
		[FieldOffset(12)] public int Pitch;
		[FieldOffset(16)] public int Type;
		[FieldOffset(20)] public int Scale;
		[FieldOffset(24)] public int StoreLength;
		[FieldOffset(28)] public int X;
		[FieldOffset(32)] public int Y;
		[FieldOffset(36)] public int Width;
		[FieldOffset(40)] public int Height;
		[FieldOffset(44)] public int Capacity;
		[FieldOffset(80)] public int XCol;
		[FieldOffset(84)] public int YRow;
		[FieldOffset(88)] public int Breadth;
		/// <summary>
		/// This is one byte, and Direction starts at 96.
		/// </summary>
		[FieldOffset(92)] public bool IsSum;
		[FieldOffset(96)] public int Direction;
		[FieldOffset(100)] public int Handle;
		[FieldOffset(104)] public ProfileStrip Strip;
		[FieldOffset(112)] public bi Components;
		[FieldOffset(120)] public void* Buffer;
	}

	/// <summary>A histogram is a profile natively: its bins are the int samples of Base</summary>
	public unsafe struct Histogram {
		/// <summary>
		/// As the only field it sits at offset 0, so a Histogram pointer can be read as a Profile
		/// pointer.
		/// </summary>
		public Profile Base;
	}

	/// <summary>
	/// Handles ends at 24. Bytes 24 to 35 are not mapped here but still count toward Size 36.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 36)]
	public unsafe struct Path {
		[FieldOffset(0)] public int Handle;
		[FieldOffset(4)] public int HitIndex;
		[FieldOffset(8)] public int Length;
		[FieldOffset(12)] public bool Closed;
		[FieldOffset(16)] public void* Handles;
	}

	/// <summary>
	/// The first four fields use the same offsets as Path, so Handle, HitIndex, Length and Closed
	/// occupy the same bytes in both.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 36)]
	public unsafe struct ArcPath {
		[FieldOffset(0)] public int Handle;
		[FieldOffset(4)] public int HitIndex;
		[FieldOffset(8)] public int Length;
		[FieldOffset(12)] public bool Closed;
		[FieldOffset(16)] public ArcPathStrip Strip;
	}

	/// <summary>
	/// Offsets 0 to 12 match Path, ArcPath and Snake, with Index at 4 where those have HitIndex.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 36)]
	public unsafe struct Poly {
		[FieldOffset(0)] public int Handle;
		[FieldOffset(4)] public int Index;
		[FieldOffset(8)] public int Length;
		[FieldOffset(12)] public bool Closed;
		/// <summary>
		/// Vertices spans 16 to 23 with an 8-byte pointer, and Capacity follows at 24.
		/// </summary>
		[FieldOffset(16)] public aw Vertices;
		[FieldOffset(24)] public int Capacity;
	}

	[StructLayout(LayoutKind.Explicit, Size = 52)]
	public unsafe struct Snake {
		[FieldOffset(0)] public int Handle;
		[FieldOffset(4)] public int HitIndex;
		[FieldOffset(8)] public int Length;
		[FieldOffset(12)] public bool Closed;
		[FieldOffset(16)] public void* State;
		[FieldOffset(24)] public int AnomaliesLength;
	}

	[StructLayout(LayoutKind.Explicit, Size = 184)]
	public unsafe struct SnakeGauge {
		[FieldOffset(0)] public int Handle;
		/// <summary>
		/// Bytes 4 to 55 are not mapped here, so the first field after Handle is this double at 56.
		/// </summary>
		[FieldOffset(56)] public double Breadth;
		[FieldOffset(64)] public int Density;
		[FieldOffset(68)] public int Thickness;
		[FieldOffset(72)] public int MinimumStep;
		[FieldOffset(76)] public int MinimumSlope;
		[FieldOffset(80)] public int MaximumSpan;
		[FieldOffset(84)] public int Noise;
		[FieldOffset(88)] public int MinimumStep2;
		[FieldOffset(92)] public int MinimumSlope2;
		[FieldOffset(96)] public int MaximumSpan2;
		[FieldOffset(100)] public int Noise2;
		[FieldOffset(104)] public int Polarity;
		[FieldOffset(108)] public int Polarity2;
		[FieldOffset(112)] public int Selection;
		[FieldOffset(116)] public int Selection2;
		[FieldOffset(120)] public double NominalWidth;
		[FieldOffset(128)] public double MaxDeviation;
		/// <summary>
		/// This is a single signed byte at 136, and NumSections starts at 140.
		/// </summary>
		[FieldOffset(136)] public sbyte RMS;
		[FieldOffset(140)] public int NumSections;
	}

	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct Region {
		/// <summary>
		/// Window at 8 leaves bytes 4 to 7 unused, which puts the pointer on an 8-byte boundary.
		/// </summary>
		[FieldOffset(0)] public int NumRuns;
		[FieldOffset(8)] public void* Window;
	}

	/// <summary>
	/// Without a StructLayout attribute C# lays the fields out in order. The three ints sit at 0, 4
	/// and 8, and State is padded to 16 in a 64-bit process.
	/// </summary>
	public unsafe struct Morpho {
		public int Width;
		public int Height;
		public int Diagonal;
		public void* State;
	}

	/// <summary>
	/// The three ints take 12 bytes, State is padded to 16 and ends at 24, and the rest of the 472
	/// bytes is reserved.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 472)]
	public unsafe struct Blobs {
		public int NumBlobs;
		public int NumSelectedBlobs;
		public int DefaultClass;
		public void* State;
	}

	public unsafe partial struct Geometry {
		public int Model;
		public int NumAnchors;
		public int AnchorIndex;
		public int Handle;
		public void* State;
	}

	/// <summary>
	/// Bytes 0 to 31 are not mapped here. State at 88 ends at 96, inside Size 224.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 224)]
	public unsafe struct EdgePoint {
		[FieldOffset(32)] public int XMin;
		[FieldOffset(36)] public int YMin;
		[FieldOffset(40)] public int XMax;
		[FieldOffset(44)] public int YMax;
		[FieldOffset(48)] public int Breadth;
		[FieldOffset(52)] public int Smoothing;
		[FieldOffset(56)] public int Noise;
		[FieldOffset(60)] public int MinimumSlope;
		[FieldOffset(64)] public int MinimumStep;
		[FieldOffset(68)] public int MinimumSpan;
		[FieldOffset(72)] public int Polarity;
		[FieldOffset(76)] public bool SplitPeaks;
		[FieldOffset(80)] public int Handle;
		[FieldOffset(88)] public void* State;
	}

	[StructLayout(LayoutKind.Explicit, Size = 416)]
	public unsafe struct EdgeLine {
		/// <summary>
		/// Breadth through SplitPeaks use the same offsets, 48 to 76, as in EdgePoint.
		/// </summary>
		[FieldOffset(48)] public int Breadth;
		[FieldOffset(52)] public int Smoothing;
		[FieldOffset(56)] public int Noise;
		[FieldOffset(60)] public int MinimumSlope;
		[FieldOffset(64)] public int MinimumStep;
		[FieldOffset(68)] public int MinimumSpan;
		[FieldOffset(72)] public int Polarity;
		[FieldOffset(76)] public bool SplitPeaks;
		[FieldOffset(224)] public double X0;                                       // the reference line, in image coordinates
		[FieldOffset(232)] public double Y0;
		[FieldOffset(240)] public double X1;
		[FieldOffset(248)] public double Y1;
		[FieldOffset(256)] public double Width;
		[FieldOffset(264)] public double Density;
		[FieldOffset(272)] public double Clearance;
		[FieldOffset(280)] public bool Oblique;
		[FieldOffset(284)] public int Fitting;
		[FieldOffset(288)] public int NumSamples;
		[FieldOffset(292)] public int SampleIndex;
		[FieldOffset(296)] public double FittedX0;                                 // the fitted line, in world coordinates
		[FieldOffset(304)] public double FittedY0;
		[FieldOffset(312)] public double FittedX1;
		[FieldOffset(320)] public double FittedY1;
		[FieldOffset(328)] public double FittedAngle;
		[FieldOffset(336)] public int NumDetectedPoints;
		[FieldOffset(344)] public double Deviation;
		[FieldOffset(352)] public int NumFittedPoints;
		[FieldOffset(360)] public double RobustDeviation;
		[FieldOffset(368)] public int Handle;
		[FieldOffset(376)] public void* State;
	}

	[StructLayout(LayoutKind.Explicit, Size = 952)]
	public unsafe struct CharReader {
		[FieldOffset(440)] public sbyte* AsciiFilter;
		[FieldOffset(448)] public char* UnicodeFilter;
		[FieldOffset(456)] public sbyte* AsciiString;
		[FieldOffset(464)] public char* UnicodeString;
		[FieldOffset(472)] public int Quadrant;
		[FieldOffset(476)] public bool LocalThreshold;
		[FieldOffset(480)] public int Threshold;
		[FieldOffset(484)] public bool WhiteOnBlack;
		[FieldOffset(488)] public int CharWidth;
		[FieldOffset(492)] public int CharHeight;
		[FieldOffset(496)] public bool GuessSize;
		[FieldOffset(497)] public bool KeepRatio;
		[FieldOffset(498)] public bool RepairBroken;
		[FieldOffset(500)] public int Dotted;
		[FieldOffset(504)] public int InkingCorrection;
		[FieldOffset(508)] public int Masking;
		[FieldOffset(512)] public bool AlignChars;
		[FieldOffset(513)] public bool EvenlySpaceChars;
		[FieldOffset(516)] public int MaxTouching;
		[FieldOffset(520)] public int SplitRows;
		[FieldOffset(544)] public byte VariableWidth;
		[FieldOffset(552)] public double GapFraction;
		[FieldOffset(560)] public double DotFraction;
		[FieldOffset(568)] public int NumChars;
		[FieldOffset(572)] public int FontWidth;
		[FieldOffset(576)] public int FontHeight;
		[FieldOffset(580)] public int NumFontChars;
		[FieldOffset(584)] public int NumLayoutChars;
		[FieldOffset(588)] public int NumLayoutStrings;
		[FieldOffset(592)] public double MinimumScore;
		[FieldOffset(600)] public double MinimumContrast;
		[FieldOffset(608)] public bool UseSafeScores;
		[FieldOffset(609)] public bool DiscardBadScores;
		[FieldOffset(610)] public bool OCVScoring;
		/// <summary>
		/// A C# char is two bytes, so this field spans 612 and 613, and JitterX starts at 616.
		/// </summary>
		[FieldOffset(612)] public char GlobalFilter;
		[FieldOffset(616)] public int JitterX;
		[FieldOffset(620)] public int JitterY;
		[FieldOffset(632)] public bool InsertSpaces;
		[FieldOffset(633)] public bool InsertNewlines;
		[FieldOffset(640)] public double MinAngle;
		[FieldOffset(648)] public double MaxAngle;
		[FieldOffset(664)] public double AverageScore;
		[FieldOffset(672)] public double AverageContrast;
		[FieldOffset(680)] public int LayoutMode;
		[FieldOffset(684)] public int CharIndex;
		[FieldOffset(688)] public int Handle;
		[FieldOffset(692)] public int FontCharIndex;
		/// <summary>
		/// State ends at 712. The bytes from there up to Size 952 are reserved.
		/// </summary>
		[FieldOffset(704)] public void* State;
	}

	/// <summary>A character box: four 16-bit values</summary>
	public struct Limits {
		/// <summary>
		/// Four shorts make 8 bytes with no padding, the stride GetBoxes uses when it steps through
		/// the native box buffer.
		/// </summary>
		public short X, Y, Width, Height;
	}

	/// <summary>
	/// Fields stay in declaration order. Template, Mask and SearchMaskImage are embedded 56-byte
	/// Image values, not pointers. Size 6168 reserves space past the last of them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 6168)]
	public unsafe struct Locator {
		public int MaxLocations;
		public int NumLocations;
		public int LocationIndex;
		public int MaxDepths;
		public int MaxAreaDepths;
		public int MaxEdgesDepths;
		public int StopDepth;
		public int Symmetry;
		public int Handle;
		public bool Edges;
		public double MinScore;
		public double MinContrast;
		public double MinAngle;
		public double MaxAngle;
		public double MinScale;
		public double MaxScale;
		public double MaxOverlap;
		public void* State;
		public Image Template;
		public Image Mask;
		public Image SearchMaskImage;
	}

	/// <summary>An area of interest: origin, size and bend as six doubles, then its flag byte</summary>
	[StructLayout(LayoutKind.Explicit, Size = 56)]
	public struct Quad {
		/// <summary>
		/// Six doubles fill 0 to 47. Flags at 48 is one byte, and Size 56 pads the rest to a
		/// multiple of 8.
		/// </summary>
		[FieldOffset(0)] public double X;
		[FieldOffset(8)] public double Y;
		[FieldOffset(16)] public double W;
		[FieldOffset(24)] public double H;
		[FieldOffset(32)] public double A;
		[FieldOffset(40)] public double B;
		[FieldOffset(48)] public byte Flags;
	}

	/// <summary>
	/// There are no fields. Size = 1 matches the size C# gives any empty struct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	public struct Graph {
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	public struct Status {
	}

	/// <summary>
	/// Three doubles in declaration order make 24 bytes with no padding.
	/// </summary>
	public struct dXYZ {
		public double X, Y, Z;
	}
}
