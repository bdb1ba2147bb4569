/*
 * Defines the enumerations and small data records used across the library. They cover color planes
 * and Bayer demosaicing choices, the handles hit during interactive dragging, thresholding rules,
 * profile directions, edge descriptors with their selection criteria, and the error codes of
 * failed operations. Several enums use negative pseudo-indices or bit-combined values, so that a
 * single integer can carry either an index or a choice.
 */
using System;
using System.ComponentModel;
using miriRex;
using miriRexNET;

namespace miriRexNET
{
[Description("Colorimetric type of the pixels")]
public enum ColorComponents
	{
	/// <summary>
	/// Values run from 0 for Red_RGB to 18 for Alpha in declaration order, so inserting a member
	/// would renumber every later one.
	/// </summary>
	[Description("Red component in the RGB color system")] Red_RGB,
	[Description("Green component in the RGB color system")] Green_RGB,
	[Description("Blue component in the RGB color system")] Blue_RGB,
	[Description("Hue (tint) of the HLS color system")] Hue_HLS,
	[Description("Lightness (brightness) of the HLS color system")] Lightness_HLS,
	[Description("Saturation (vividness) of the HSV color system")] Saturation_HLS,
	[Description("Hue (tint) of the HSV color system")] Hue_HSV,
	[Description("Saturation (vividness) of the HLS color system")] Saturation_HSV,
	[Description("Value (brightness) of the HSV color system")] Value_HSV,
	[Description("Luminance in the CCIR/ITU.601 YUV color system")] Luma_YUV,
	[Description("U chrominance in the CCIR/ITU.601 color system")] ChromaU_YUV,
	[Description("V chrominance in the CCIR/ITU.601 color system")] ChromaV_YUV,
	[Description("X primary in the CIE XYZ color system")] X_XYZ,
	[Description("Y primary in the CIE XYZ color system")] Y_XYZ,
	[Description("Z primary in the CIE XYZ color system")] Z_XYZ,
	[Description("X chromaticity in the CIE XYZ color system: X / (X+Y+Z)")] xx_XYZ,
	[Description("Y chromaticity in the CIE XYZ color system: Y / (X+Y+Z)")] yy_XYZ,
	[Description("Z chromaticity in the CIE XYZ color system: Z / (X+Y+Z)")] zz_XYZ,
	[Description("Transparency plane in Rgba images")] Alpha
	};

/// <summary>
/// Opaque is 0, which makes it the value of an unset field.
/// </summary>
[Description("Rgba images have an Alpha plane representing transparency")]
public enum AlphaModes { [Description("Transparency values are ignored")] Opaque, [Description("Transparency values are used")] Transparent, [Description("Transparency values are used with alpha premultiplication")] Premultiplied };

/// <summary>
/// Each name gives the colors of the two leftmost pixels of the top row, and the pattern then
/// alternates by row. For example, RedGreen means R G at the top left and G B on the next row.
/// </summary>
[Description("Colors of the two leftmost pixels of the top row in a Bayer coded image, for synchronization")]
public enum BayerAlignments { [Description("RGRGRG / GBGBGB / RGRGRG / GBGBGB / ...")] RedGreen, [Description("GRGRGR / BGBGBG / GRGRGR / BGBGBG / ...")] GreenRed, [Description("GBGBGB / RGRGRG / GBGBGB / RGRGRG / ...")] GreenBlue, [Description("BGBGBG / GRGRGR / BGBGBG / GRGRGR / ...")] BlueGreen };

[Description("Selection of the demosaicing algorithm, with a tradeoff between quality and running time")]
public enum BayerQualities
	{
	/// <summary>
	/// FastRgb is 0 and therefore also the zero default. The last two members give gray output
	/// instead of Rgb.
	/// </summary>
	[Description("Rgb output; bilinear interpolation; fast but produces color artefacts along edges; the default")] FastRgb,
	[Description("Rgb output; improved interpolation with reduced color artefacts along edges")] SmoothRgb,
	[Description("Rgb output; improved interpolation with reduced color artefacts along edges and better sharpness")] SharpRgb,
	[Description("Gray output; improved interpolation")] SmoothGray,
	[Description("Gray output; improved interpolation with better sharpness")] SharpGray
	};

[Description("Names of the dragging handles")]
public enum DraggingHandles
	{
	/// <summary>
	/// The general handles are numbered implicitly from 0 (NoHandle) to 32 (MiddleHandle2).
	/// </summary>
	[Description("No handle was hit")] NoHandle,
	[Description("Handle to the first probe endpoint (EdgePoint)")] FromHandle,
	[Description("Handle of an intermediate point")] MiddleHandle,
	[Description("Handle to the last probe endpoint")] ToHandle,
	[Description("Handle to set the length of the probe")] LengthHandle,
	[Description("Handle of the upper side")] NHandle,
	[Description("Handle of the top left corner")] NWHandle,
	[Description("Handle of the left side")] WHandle,
	[Description("Handle of the bottom left corner")] SWHandle,
	[Description("Handle of the bottom side")] SHandle,
	[Description("Handle of the bottom right corner")] SEHandle,
	[Description("Handle of the right side")] EHandle,
	[Description("Handle of the upper right corner")] NEHandle,
	[Description("Handle for the whole object")] AllHandle,
	[Description("Top left anchor")] NWAnchor,
	[Description("Top middle anchor")] NMAnchor,
	[Description("Top right anchor")] NEAnchor,
	[Description("Middle left anchor")] MWAnchor,
	[Description("Middle anchor")] MMAnchor,
	[Description("Middle right anchor")] MEAnchor,
	[Description("Bottom left anchor")] SWAnchor,
	[Description("Bottom middle anchor")] SMAnchor,
	[Description("Bottom right anchor")] SEAnchor,
	[Description("Handle of a source anchor point")] SrcAnchorHandle,
	[Description("Handle of a destination anchor point")] DstAnchorHandle,
	[Description("Handle of the minimum step lower dragging line (EdgePlot)")] LowMinimumStepHandle,
	[Description("Handle of the minimum step upper dragging line (EdgePlot)")] HighMinimumStepHandle,
	[Description("Handle of the minimum slope lower dragging line (EdgePlot)")] LowMinimumSlopeHandle,
	[Description("Handle of the minimum slope upper dragging line (EdgePlot)")] HighMinimumSlopeHandle,
	[Description("Handle of a detected edge (EdgePoint); the corresponding edge point index is specified by the property PointIndex")] PointHandle,
	[Description("First intermediate handle of an ellipse")] MiddleHandle0,
	[Description("Second intermediate handle of an ellipse")] MiddleHandle1,
	[Description("Third intermediate handle of an ellipse")] MiddleHandle2,

	/// <summary>
	/// The snake values are bit flags that reuse numbers of the general handles: HCorner equals
	/// FromHandle (1), SCorner equals MiddleHandle (2), Circular equals LengthHandle (4), Spline
	/// equals SWHandle (8) and Elliptic equals NEAnchor (16). A value alone therefore does not tell
	/// which group it comes from, and converting it to text may give either name.
	/// </summary>
	[Description("Snake handle, endpoint of a section, making a sharp corner")] HCorner=1,
	[Description("Snake handle, endpoint of a section, making a smooth junction")] SCorner=2,
	[Description("Snake handle, middle point of a circular arc")] Circular=4,
	[Description("Snake handle, intermediate point of a spline curve")] Spline=8,
	[Description("Snake handle, intermediate point of an elliptic curve")] Elliptic=16,
	/// <summary>
	/// Corner is 3, which is HCorner | SCorner, so the test (value &amp; Corner) != 0 accepts
	/// either kind of endpoint. The same number is also ToHandle.
	/// </summary>
	[Description("Snake handle, endpoint of a section")] Corner=3,
	};

[Description("Internal data descriptor; RESERVED")]
public struct BlobData2D
	{
	public int Tag;
	public int Area;
	public short X,Y,Dx,Dy;
	public int D2;
	};

[Description("Reserved; watershed basin descriptor")]
public struct BasinData
	{
	public int Area;
	public int Sum;
	public int Parent;
	/// <summary>
	/// A single byte, so the depth is limited to 0 through 255.
	/// </summary>
	public byte Depth;
	};

[Description("Specifies the rule used to assign the output values to background and foreground pixels")]
public enum Binarization
	{
	/// <summary>
	/// Binary is explicitly 0, and the rest follow as 1, 2 and 3. ToGray1 selects a 1 bpp output
	/// rather than a rule for values.
	/// </summary>
	[Description("Black or white; this performs hard thresholding")] Binary=0,
	[Description("The average gray-levels of the pixels below and above the threshold; this flattens the background and foreground")] Means,
	[Description("A continuous ramp of grays mapped between the background and foreground intensities; this is soft thresholding")] Soft,
	[Description("The output image will be binary, 1 bpp")] ToGray1
	};

[Description("Partial character descriptor; reserved for internal use")]
public struct Chunk
	{
	public int Nxt;
	public int Blob;
	};

[Description("Indicates a discrete direction in which profiles are taken")]
public enum Directions
	{
	/// <summary>
	/// BothDirections is 3, the OR of the horizontal (1) and vertical (2) bits, so (d &amp;
	/// HorizontalDirection) != 0 holds for both Horizontal and Both.
	/// </summary>
	[Description("Horizontal (W-E)")] HorizontalDirection=1,
	[Description("Vertical (N-S)")] VerticalDirection=2,
	[Description("Horizontal or vertical")] BothDirections=3
	};

[Description("Descriptor of a detected edge point")]
public struct Edge
	{
	/// <summary>
	/// Slope, Step and Span are the quantities that BestSlope, BestStep and BestSpan in
	/// EdgeSelection pick the largest of.
	/// </summary>
	public int Slope;
	public int Span;
	public int Step;
	public int Start;
	public double T;
	/// <summary>
	/// Sub-pixel coordinates stored as doubles, unlike the 16-bit coordinates of Edgel.
	/// </summary>
	public double X,Y;
	public int Class;
	};

[Description("Pseudo-index that designates an edge selection criterion")]
public enum EdgeSelection
	{
	/// <summary>
	/// Only BestSlope has an explicit value, -2147483647, equal to Constant.MinInt. The others
	/// follow as -2147483646, -2147483645 and -2147483644 (OverCenter). All lie far below any index
	/// of zero or more, so one int can hold either an edge index or a criterion, and none of them
	/// equals the NotInitialized sentinel.
	/// </summary>
	[Description("The edge with largest slope (sharpness)")] BestSlope= -2147483647,
	[Description("The edge with the largest step (contrast)")] BestStep,
	[Description("The edge with the largest span (width)")] BestSpan,

	// Reserved

	[Description("The edge that straddles the center of the profile (reserved)")] OverCenter
	};

[Description("Edge point with 2D gradient vector")]
public struct Edgel
	{
	/// <summary>
	/// Position and gradient components are 16-bit, each limited to -32768 through 32767, and the
	/// four fields pack into 8 bytes.
	/// </summary>
	public short X,Y,Gx,Gy;
	};

[Description("Error code of the last failing operation")]
public enum ErrorCodes
	{
	/// <summary>
	/// NoError is 0, so a zero code means success. The failures are numbered from 1
	/// (UnsupportedType) to 16 (CannotPerform) in the listed order.
	/// </summary>
	[Description("The operation succeeded")] NoError,
	[Description("The operation is not allowed with this pixel or data type; check the type compatibilities")] UnsupportedType,
	[Description("The types of the pixels or data do not fit together for this operation; check the images types")] IncompatibleType,
	[Description("This object has not been sized or typed; size or load from a file")] VoidObject,
	[Description("The sizes of the objects involved do not fit together; check sizing")] IncompatibleSize,
	[Description("An attempt was made to use features from different modes of operation")] IncompatibleMode,
	[Description("Memory allocation failed; check for heap corruption")] CannotAllocate,
	[Description("The given file could not be found or opened; check the file path and name, and device availability")] CannotOpen,
	[Description("The given file could not be read from; check the file device and file integrity/access rights")] CannotRead,
	[Description("The given file could not be written to; check the file device and file access rights")] CannotWrite,
	[Description("This file format cannot be used; check the source format")] UnsupportedFormat,
	[Description("This parameter does not fall in the allowed range; check the documentation")] OutOfRange,
	[Description("Reserved for internal purposes; refer to the technical support")] NotImplemented,
	[Description("Some hardware-related operation such as a board or channel initialization has failed")] DeviceFailure,
	[Description("The license for this operation is not granted")] NoLicense,
	[Description("An error was raised by the Operating System")] SystemError,
	[Description("The operation didn't succeed for some reason; check the textual error message")] CannotPerform
	};
}
