/*
 * Defines the shared enumerations and plain data structs of an image-analysis library, covering
 * colors, edge polarity, fitting, distance metrics, pixel types, blob features, code sizes, SIMD
 * levels, selection rules, error behaviors, registration models and gradient kernels. Every type
 * and every enum member carries a System.ComponentModel DescriptionAttribute, so its readable text
 * can be fetched by reflection, for example with
 * GetField(name).GetCustomAttribute<DescriptionAttribute>(). Many members get their values from
 * other members, share a value with an alias, or end a range as a count member, so the numbers as
 * well as the names decide how the values behave. The structs hold only public mutable fields and
 * contain no logic.
 */
using System.ComponentModel;

namespace miriRexNET;

#region Enumerations

/// <summary>
/// Real colors are built by addition from Black and lie between 0 and 63. The three negative
/// members fall outside that range, so a pseudo-color can never be equal to a drawable color. The
/// three negative values also differ from each other.
/// </summary>
[Description("Predefined named colors for use with the drawing or plotting functions")]
public enum PredefinedColors
{
    [Description("Black color (gray level 0)")]
    Black = 0,
    /// <summary>
    /// DarkGray 21 and LightGray 42 add up to White's 63. Neither value matches any primary or
    /// secondary color value.
    /// </summary>
    [Description("Dark gray color (gray level 170)")]
    DarkGray = Black + 21,
    [Description("Light gray color (gray level 85)")]
    LightGray = Black + 42,
    [Description("White color (gray level 255)")]
    White = Black + 63,
    /// <summary>
    /// Red 3, Green 12 and Blue 48 use disjoint bits, so any sum of them equals their bitwise OR.
    /// White 63 equals all three combined.
    /// </summary>
    [Description("Primary red color")]
    Red = Black + 3,
    [Description("Primary green color")]
    Green = Black + 12,
    [Description("Primary blue color")]
    Blue = Black + 48,
    /// <summary>
    /// Cyan and Magenta are defined from Blue, and Yellow from Green, rather than from Black.
    /// Changing Blue therefore moves Cyan and Magenta too. Traced: Cyan 48 + 12 = 60, Magenta 48 +
    /// 3 = 51, Yellow 12 + 3 = 15.
    /// </summary>
    [Description("Subtractive primary cyan color")]
    Cyan = Blue + 12,
    [Description("Subtractive primary magenta color")]
    Magenta = Blue + 3,
    [Description("Subtractive primary yellow color")]
    Yellow = Green + 3,
    [Description("Transparency")]
    NoColor = -1,
    [Description("Pseudo-color that causes automatic color ")]
    Cycle = -2,
    [Description("Reserved usage")]
    Current = -3
}

/// <summary>
/// Raising is 1 and Falling is 2, each a separate bit, so Both is 3. A test such as (p &amp;
/// Polarities.Raising) != 0 holds for both Raising and Both. No member is 0, so default(Polarities)
/// names no polarity.
/// </summary>
[Description("Designates the type of transition that defines an edge")]
public enum Polarities
{
    [Description("Going from dark to light values")]
    Raising = 1 << 0,
    [Description("Going from light to dark values")]
    Falling = 1 << 1,
    [Description("Either dark to light or light to dark")]
    Both = Raising | Falling
}


/// <summary>
/// Members take the implicit values 0 to 3 in listed order, so default(FittingModes) is AverageFit,
/// the mode its description limits to full, noise-free circles. Inserting a member in the middle
/// would renumber every later member and change any integer that was stored or exchanged.
/// </summary>
[Description("Specifies how the fit is performed (accuracy/time tradeoff)")]
public enum FittingModes
{
    [Description("Uses simple averaging of the points; CAUTION: only for full, noise-free circles")]
    AverageFit,
    [Description("Uses a fast method")]
    FastFit,
    [Description("Uses an accurate method")]
    AccurateFit,
    [Description("Performs well in the presence of outliers (up to 30%)")]
    RobustFit
}

/// <summary>
/// Implicit values run 0 to 2, so FitOver is the default. The trailing comma after FitAfter is
/// legal C# and adds no member.
/// </summary>
[Description("Specifies where line fitting is to be performed")]
public enum FittingSide
{
    [Description("The error is minimized and the line runs between the edge points")]
    FitOver,
    [Description("The line comes in contact with the edge points before them (in the gauge direction)")]
    FitBefore,
    [Description("The line comes in contact with the shape after them (in the gauge direction)")]
    FitAfter,
}

/// <summary>
/// NoLayout is 0, so a zeroed or default value selects character location without a trained model.
/// </summary>
[Description("Different ways to locate the characters to be inspected")]
public enum LayoutModes
{
    [Description("Character location does not use a pre-trained model")]
    NoLayout = 0,
    [Description("Character location is done by comparing to the pre-trained model with no deformation allowance")]
    RigidLayout = 1,
    [Description("Character location is done by comparing to the pre-trained model with allowance of individual character moves")]
    FlexibleLayout = 2
}

/// <summary>
/// Implicit values run 0 to 2, so StraightDistance is the default.
/// </summary>
[Description("Formula used to compute the distances; choose after the homogeneity of the data")]
public enum Metrics
{
    [Description("The usual Euclidean distance, i.e. the sum of squared differences")]
    StraightDistance,
    [Description("The Euclidean distance with terms weighted by the inverses of the variances, for more isotropy")]
    ScaledDistance,
    [Description("The Euclidean distance after inverse transform by the variance/covariance matrix, for whitening")]
    MahalanobisDistance
}

/// <summary>
/// Undefined is 0, so default(PixelTypes) marks an uninitialized image. The values run without gaps
/// from 0 to 16.
/// </summary>
[Description("Type of the pixels in an image and other miscellaneous data types")]
public enum PixelTypes
{
    [Description("Uninitialized image, cannot be used for processing")]
    Undefined = 0x00000000,
    [Description("Grayscale values, one byte per pixel, 0..255 from black to white")]
    Gray = 0x00000001,
    [Description("Extended grayscale values, two bytes per pixel, signed, -3276732768")]
    Gray16 = 0x00000002,
    [Description("Integer grayscale values, four bytes per pixel, signed, for special purposes")]
    Gray32 = 0x00000003,
    [Description("Red/green/blue color channels, three times one byte per pixel")]
    Rgb = 0x00000004,
    [Description("Red/green/blue/alpha color channels, four times one byte per pixel")]
    Rgba = 0x00000005,
    [Description("Two signed integers to represent the components of a gradient vector")]
    Grad = 0x00000006,
    [Description("Reserved for internal use - subpixel interpolation")]
    GeoMap = 0x00000007,
    [Description("A signed integer number to represent a discrete feature value")]
    Int = 0x00000008,
    [Description("A single precision floating-point number to represent a continuous feature value - not used for image pixels")]
    Float = 0x00000009,
    [Description("A double precision floating-point number to represent a continuous feature value - not used for image pixels")]
    Dble = 0x0000000a,
    [Description("False or true value to represent a logical decision")]
    Bool = 0x0000000b,
    [Description("Site coordinates, a pair of short integers")]
    IntXY = 0x0000000c,
    [Description("Point coordinates, a pair of  single precision floating-point values")]
    FloatXY = 0x0000000d,
    [Description("Point coordinates, a pair of double precision floating-point values")]
    DbleXY = 0x0000000e,
    [Description("Black& white values, one bit per pixel, 0..1 from black to white")]
    Gray1 = 0x0000000f,
    [Description("16 bits signed integer")]
    Short = 0x00000010,
    /// <summary>
    /// TypeCount takes the next implicit value, 17, which equals the number of members declared
    /// before it.
    /// </summary>
    [Description("Reserved for internal use")]
    TypeCount
}

/// <summary>
/// Train, Search and Detect are the separate bits 1, 2 and 4. An OR of them, such as Train | Detect
/// = 5, keeps each kind recoverable by masking, and NoType 0 is the empty combination.
/// </summary>
[Description("Regions of Interest for template training, alignment and inspection")]
public enum ROITypes
{
    [Description("No ROI selected")]
    NoType = 0x00000000,
    [Description("Training ROI, used to define a template")]
    Train = 0x00000001,
    [Description("Search ROI, used to define a search area")]
    Search = 0x00000002,
    [Description("Inspection ROI, used to define the area to be compared to the reference")]
    Detect = 0x00000004
}

/// <summary>
/// The single features run from 0 to 55, and FeatureCount 56 closes that range. The group members
/// after it reuse the value of their first component, and the outline and vector members continue
/// numbering from 56 up to ReservedFeatureCount. Because several names share one value,
/// Enum.ToString or Enum.GetName on such a value may return either name, and a switch cannot list
/// two aliases as separate cases.
/// </summary>
[Description("Predefined features that can be used by a feature table")]
public enum Features
{
    [Description("Class identifier")]
    BlobClass = 0x00000000,
    [Description("Number of pixels in a blob, Int")]
    BlobArea = 0x00000001,
    [Description("True area, in calibrated units, Float")]
    BlobWorldArea = 0x00000002,
    [Description("Number of pixels on the outline of a blob, Int")]
    BlobPerimeter = 0x00000003,
    [Description("Number of pixels on the outline of a blob, including holes, Int")]
    BlobFullPerimeter = 0x00000004,
    [Description("Normalized ratio of the area and the squared perimeter to assess circularity; 1 for a perfect circle")]
    BlobPerimetricRatio = 0x00000005,
    [Description("Area of the blobs after hole filling, in pixels")]
    BlobFilledArea = 0x00000006,
    [Description("Ratio of the area over the filled ares; maximum 100% when there are no holes")]
    BlobFillingRatio = 0x00000007,
    [Description("Area of the convex hull of the blob, in pixels, Int")]
    BlobConvexArea = 0x00000008,
    [Description("Ratio of the area of the convex hull over the area of the outline")]
    BlobConvexAreaRatio = 0x00000009,
    [Description("Length of the convex hull, in pixels")]
    BlobConvexPerimeter = 0x0000000a,
    [Description("Ratio of the length of the convex hull over the lenght of the outline")]
    BlobConvexPerimeterRatio = 0x0000000b,
    [Description("Abscissa of the gravity center of a blob, Float")]
    BlobCenterX = 0x0000000c,
    [Description("Ordinate of the gravity center of a blob, Float")]
    BlobCenterY = 0x0000000d,
    [Description("Major axis of the ellipse of inertia of a blob, Float")]
    BlobEllipseWidth = 0x0000000e,
    [Description("Minor axis of the ellipse of inertia of a blob, Float")]
    BlobEllipseHeight = 0x0000000f,
    [Description("Angle of the major axis of the ellipse of inertia of a blob, Float")]
    BlobEllipseAngle = 0x00000010,
    [Description("Rating of the elongation of the ellipse; between 0 for a circle and 1 for a flat ellipse, Float")]
    BlobEccentricity = 0x00000011,
    [Description("Sum of the gray levels of all pixels in the blob, Int")]
    BlobMass = 0x00000012,
    [Description("Average gray-level of the pixels covered by a blob in the target image, Float")]
    BlobAverage = 0x00000013,
    [Description("The standard deviation of the grayscale values of the blob pixels in the given image")]
    BlobDeviation = 0x00000014,
    [Description("The median grayscale value of the blob pixels in the given image")]
    BlobMedian = 0x00000015,
    [Description("The lowest grayscale value of the blob pixels in the given image")]
    BlobMinimum = 0x00000016,
    [Description("The highest grayscale value of the blob pixels in the given image")]
    BlobMaximum = 0x00000017,
    [Description("Abscissa of the centroid of a blob, Float")]
    BlobCentroidX = 0x00000018,
    [Description("Ordinate of the centroid of a blob, Float")]
    BlobCentroidY = 0x00000019,
    [Description("Major axis of the ellipsoid of inertia of a blob, Float")]
    BlobEllipsoidWidth = 0x0000001a,
    [Description("Minor axis of the ellipsoid of inertia of a blob, Float")]
    BlobEllipsoidHeight = 0x0000001b,
    [Description("Angle of the major axis of the ellipsoid of inertia of a blob, Float")]
    BlobEllipsoidAngle = 0x0000001c,
    [Description("Rating of the elongation of the ellipsoid; between 0 for a circle and 1 for a flat ellipse, Float")]
    BlobEllipsoidEccentricity = 0x0000001d,
    [Description("Abscissa of the top left corner of the bounding box of a blob, Int")]
    BlobBoxX = 0x0000001e,
    [Description("Ordinate of the top left corner of the bounding box of a blob, Int")]
    BlobBoxY = 0x0000001f,
    [Description("Width of the bounding box of a blob, Int")]
    BlobBoxWidth = 0x00000020,
    [Description("Height of the bounding box of a blob, Int")]
    BlobBoxHeight = 0x00000021,
    [Description("Abscissa of the top left corner of the bounding box of a blob in world coordinates, Float")]
    BlobWorldBoxX = 0x00000022,
    [Description("Ordinate of the top left corner of the bounding box of a blob in world coordinates, Float")]
    BlobWorldBoxY = 0x00000023,
    [Description("Width of the bounding box of a blob in world coordinates, Float")]
    BlobWorldBoxWidth = 0x00000024,
    [Description("Height of the bounding box of a blob in world coordinates, Float")]
    BlobWorldBoxHeight = 0x00000025,
    [Description("Ratio of the height over the width of the bounding box, Float")]
    BlobAspectRatio = 0x00000026,
    [Description("Abscissa of the center of the Feret bounding box of a blob, Float")]
    BlobFeretCenterX = 0x00000027,
    [Description("Ordinate of the center of the Feret bounding box of a blob, Float")]
    BlobFeretCenterY = 0x00000028,
    [Description("Longest side of the Feret bounding box of a blob, Float")]
    BlobFeretWidth = 0x00000029,
    [Description("Shortest side of the Feret bounding box of a blob, also called its shortest diameter, Float")]
    BlobFeretHeight = 0x0000002a,
    [Description("Angle of the Feret bounding box of a blob, Float")]
    BlobFeretAngle = 0x0000002b,
    [Description("Ratio of the Height over the Width of the Feret bounding box")]
    BlobFeretRatio = 0x0000002c,
    [Description("Abscissa of the center of the Feret bounding box of a blob, Float")]
    BlobDiametralCenterX = 0x0000002d,
    [Description("Ordinate of the center of the Feret bounding box of a blob, Float")]
    BlobDiametralCenterY = 0x0000002e,
    [Description("Longest side of the Feret bounding box of a blob, also called its diameter, Float")]
    BlobDiametralWidth = 0x0000002f,
    [Description("Shortest side of the Feret bounding box of a blob, Float")]
    BlobDiametralHeight = 0x00000030,
    [Description("Angle of the Feret bounding box of a blob, Float")]
    BlobDiametralAngle = 0x00000031,
    [Description("Ratio of the Height over the Width of the diametral bounding box")]
    BlobDiametralRatio = 0x00000032,
    [Description("Matching Score after matching by the ShapeMatcher")]
    BlobMatchingScore = 0x00000033,
    [Description("Abscissa of the center after matching by the ShapeMatcher")]
    BlobMatchingX = 0x00000034,
    [Description("Ordinate of the center after matching by the ShapeMatcher")]
    BlobMatchingY = 0x00000035,
    [Description("Relative scale of the shape after matching by the ShapeMatcher")]
    BlobMatchingScale = 0x00000036,
    [Description("Rotation angle of the shape after matching by the ShapeMatcher")]
    BlobMatchingAngle = 0x00000037,
    /// <summary>
    /// FeatureCount is 56, one past BlobMatchingAngle 55, so it equals the number of single
    /// features.
    /// </summary>
    [Description("Reserved for internal use")]
    FeatureCount = 0x00000038,
    /// <summary>
    /// Each group alias equals its first component. For example, BlobCenter is 12 like BlobCenterX,
    /// BlobEllipse is 14, BlobBox is 30, BlobWorldBox is 34, BlobFeretBox is 39 and
    /// BlobDiametralBox is 45.
    /// </summary>
    [Description("Gravity center of a blob, group")]
    BlobCenter = BlobCenterX,
    [Description("Ellipse of inertia of a blob, group")]
    BlobEllipse = BlobEllipseWidth,
    /// <summary>
    /// BlobCentroid is written as the literal 0x18 rather than as BlobCentroidX, yet both are 24,
    /// so it is still an alias. If BlobCentroidX were renumbered, the two would no longer match.
    /// </summary>
    [Description("Centroid of a blob, i.e. the weighted average center when the pixel gray-levels are taken for weights, group")]
    BlobCentroid = 0x00000018,
    [Description("(weighted) ellipsoid of inertia of a blob, group")]
    BlobEllipsoid = BlobEllipsoidWidth,
    [Description("Bounding box of a blob, group")]
    BlobBox = BlobBoxX,
    [Description("Bounding box of a blob, in calibrated units, Float")]
    BlobWorldBox = BlobWorldBoxX,
    [Description("Feret rectangle of a blob, i.e. the tightest oblique bounding box, group")]
    BlobFeretBox = BlobFeretCenterX,
    [Description("Diametral rectangle of a blob, i.e. the largest oblique bounding box, group")]
    BlobDiametralBox = BlobDiametralCenterX,
    /// <summary>
    /// Outline members start at FeatureCount, so they never overlap the single features 0 to 55.
    /// </summary>
    [Description("Path around the blob")]
    BlobOutline = FeatureCount,
    /// <summary>
    /// C# allows this initializer to refer to members declared below it, as long as no cycle forms.
    /// Traced: 56 + 57 - 56 + 1 = 58, the same value BlobVectorBeg receives, so BlobVector names
    /// the start of the vector range.
    /// </summary>
    [Description("Vectorized path around the blob")]
    BlobVector = BlobOutline + BlobOutlineEnd - BlobOutlineBeg + 1,
    /// <summary>
    /// BlobOutlineBeg equals BlobOutline at 56, and BlobOutlineEnd takes the next implicit value,
    /// 57.
    /// </summary>
    [Description("Reserved for blob shape recognition")]
    BlobOutlineBeg = BlobOutline,
    [Description("Reserved for blob shape recognition")]
    BlobOutlineEnd,
    /// <summary>
    /// BlobVectorBeg takes 58 implicitly, one past BlobOutlineEnd.
    /// </summary>
    [Description("Reserved for blob shape recognition")]
    BlobVectorBeg,
    /// <summary>
    /// BlobVectorEnd gives the vector range the same span as the outline range: 58 + 57 - 56 = 59.
    /// ReservedFeatureCount then becomes 60, one past the last reserved member.
    /// </summary>
    [Description("Reserved for blob shape recognition")]
    BlobVectorEnd = BlobVectorBeg + BlobOutlineEnd - BlobOutlineBeg,
    [Description("Reserved use; feature limit")]
    ReservedFeatureCount
}

/// <summary>
/// Values are implicit from Size10 = 0. The 24 square Data Matrix sizes take 0 to 23 and the six
/// rectangular ones take 24 to 29. QR Version1 to Version40 take 30 to 69, so QR version n has the
/// value n + 29, and DotCode is 70.
/// </summary>
[Description("Logical size of the Data Matrix, in cells ")]
public enum Sizes
{
    [Description("DataMatrix, 10x10 cells")]
    Size10 = 0x00000000,
    [Description("DataMatrix, 12x12 cells")]
    Size12,
    [Description("DataMatrix, 14x14 cells")]
    Size14,
    [Description("DataMatrix, 16x16 cells")]
    Size16,
    [Description("DataMatrix, 18x18 cells")]
    Size18,
    [Description("DataMatrix, 20x20 cells")]
    Size20,
    [Description("DataMatrix, 22x22 cells")]
    Size22,
    [Description("DataMatrix, 24x24 cells")]
    Size24,
    [Description("DataMatrix, 26x26 cells")]
    Size26,
    [Description("DataMatrix, 32x32 cells")]
    Size32,
    [Description("DataMatrix, 36x36 cells")]
    Size36,
    [Description("DataMatrix, 40x40 cells")]
    Size40,
    [Description("DataMatrix, 44x44 cells")]
    Size44,
    [Description("DataMatrix, 48x48 cells")]
    Size48,
    [Description("DataMatrix, 52x52 cells")]
    Size52,
    [Description("DataMatrix, 64x64 cells")]
    Size64,
    [Description("DataMatrix, 72x72 cells")]
    Size72,
    [Description("DataMatrix, 80x80 cells")]
    Size80,
    [Description("DataMatrix, 88x88 cells")]
    Size88,
    [Description("DataMatrix, 96x96 cells")]
    Size96,
    [Description("DataMatrix, 104x104 cells")]
    Size104,
    [Description("DataMatrix, 120x120 cells")]
    Size120,
    [Description("DataMatrix, 132x132 cells")]
    Size132,
    [Description("DataMatrix, 144x144 cells")]
    Size144,
    [Description("DataMatrix, 8x18 cells")]
    Size8x18,
    [Description("DataMatrix, 8x32 cells")]
    Size8x32,
    [Description("DataMatrix, 12x26 cells")]
    Size12x26,
    [Description("DataMatrix, 12x36 cells")]
    Size12x36,
    [Description("DataMatrix, 16x36 cells")]
    Size16x36,
    [Description("DataMatrix, 16x48 cells")]
    Size16x48,
    /// <summary>
    /// The QR descriptions follow the rule of 17 + 4n cells per side. For example, version 10 gives
    /// 17 + 40 = 57.
    /// </summary>
    [Description("QR Version 1, 21x21 cells")]
    Version1,
    [Description("QR Version 2, 25x25 cells")]
    Version2,
    [Description("QR Version 3, 29x29 cells")]
    Version3,
    [Description("QR Version 4, 33x33 cells")]
    Version4,
    [Description("QR Version 5, 37x37 cells")]
    Version5,
    [Description("QR Version 6, 41x41 cells")]
    Version6,
    [Description("QR Version 7, 45x45 cells")]
    Version7,
    [Description("QR Version 8, 49x49 cells")]
    Version8,
    [Description("QR Version 9, 53x53 cells")]
    Version9,
    [Description("QR Version 10, 57x57 cells")]
    Version10,
    [Description("QR Version 11, 61x61 cells")]
    Version11,
    [Description("QR Version 12, 65x65 cells")]
    Version12,
    [Description("QR Version 13, 69x69 cells")]
    Version13,
    [Description("QR Version 14, 73x73 cells")]
    Version14,
    [Description("QR Version 15, 77x77 cells")]
    Version15,
    [Description("QR Version 16, 81x81 cells")]
    Version16,
    [Description("QR Version 17, 85x85 cells")]
    Version17,
    [Description("QR Version 18, 89x89 cells")]
    Version18,
    [Description("QR Version 19, 93x93 cells")]
    Version19,
    [Description("QR Version 20, 97x97 cells")]
    Version20,
    [Description("QR Version 21, 101x101 cells")]
    Version21,
    [Description("QR Version 22, 105x105 cells")]
    Version22,
    [Description("QR Version 23, 109x109 cells")]
    Version23,
    [Description("QR Version 24, 113x113 cells")]
    Version24,
    [Description("QR Version 25, 117x117 cells")]
    Version25,
    [Description("QR Version 26, 121x121 cells")]
    Version26,
    [Description("QR Version 27, 125x125 cells")]
    Version27,
    [Description("QR Version 28, 129x129 cells")]
    Version28,
    [Description("QR Version 29, 133x133 cells")]
    Version29,
    [Description("QR Version 30, 137x137 cells")]
    Version30,
    [Description("QR Version 31, 141x141 cells")]
    Version31,
    [Description("QR Version 32, 145x145 cells")]
    Version32,
    [Description("QR Version 33, 149x149 cells")]
    Version33,
    [Description("QR Version 34, 153x153 cells")]
    Version34,
    [Description("QR Version 35, 157x157 cells")]
    Version35,
    [Description("QR Version 36, 161x161 cells")]
    Version36,
    [Description("QR Version 37, 165x165 cells")]
    Version37,
    [Description("QR Version 38, 169x169 cells")]
    Version38,
    [Description("QR Version 39, 173x173 cells")]
    Version39,
    [Description("QR Version 40, 177x177 cells")]
    Version40,
    [Description("DotCode, %dx%d")]
    DotCode,
    /// <summary>
    /// SizesCount is set to DotCode's value, 70, which counts the Data Matrix and QR members before
    /// it. A loop below SizesCount therefore skips DotCode. Converting 70 to text may return either
    /// name.
    /// </summary>
    [Description("Enumerated values bound; do not use")]
    SizesCount = DotCode
}

/// <summary>
/// Implicit values run 0 to 3, so RandomSearch is the default.
/// </summary>
[Description("Method used to find matching template instances")]
public enum SearchingPolicy
{
    [Description("Try random positions")]
    RandomSearch,
    [Description("Scan the surface of the subject point cloud")]
    PlanarSearch,
    [Description("Scan the whole volume of the subject point cloud")]
    VolumeSearch,
    [Description("Extend the searched volume to allow partial overlaps")]
    OverlapSearch
}

/// <summary>
/// The x86 levels rise from 1 to 8 and the two ARM levels follow as 9 and 10. A magnitude test such
/// as level &gt;= SIMDSSE2 is therefore also true for both NEON values, so ordering comparisons
/// rank members only within one family. NoSIMD 0 is the default.
/// </summary>
[Description("Vector instruction sets")]
public enum SIMDLevels
{
    [Description("None")]
    NoSIMD = 0,
    [Description("MMX")]
    SIMDMMX = 1,
    [Description("SSE")]
    SIMDSSE = 2,
    [Description("SSE2")]
    SIMDSSE2 = 3,
    [Description("SSE3")]
    SIMDSSE3 = 4,
    [Description("SSE4")]
    SIMDSSE4 = 5,
    [Description("AXV")]
    SIMDAVX = 6,
    [Description("AVX2")]
    SIMDAVX2 = 7,
    [Description("AVX512")]
    SIMDAVX512 = 8,
    [Description("ARMv7 NEON")]
    SIMDNEONv7 = 9,
    [Description("ARMv8 NEON")]
    SIMDNEONv8 = 10
}

/// <summary>
/// Values are the consecutive integers 1 to 4, not separate bits. Onside 3 equals Inside | Outside,
/// so these modes cannot be tested by masking. No member is 0, so default(RangeMode) matches no
/// named mode.
/// </summary>
[Description("Tells how the selection bounds are interpreted")]
public enum RangeMode
{
    [Description("The feature value lies between the specified bounds (or the bounding box is wholly inside the window)")]
    Inside = 0x00000001,
    [Description("The feature value does not lie between the specified bounds (or the bounding box is wholly outside the window)")]
    Outside = 0x00000002,
    [Description("The bounding box intersects the window (SelectWindowBlob only)")]
    Onside = 0x00000003,
    [Description("The bounding box wholly covers the window (SelectWindowBlob only)")]
    Over = 0x00000004
}

/// <summary>
/// Implicit values run 0 to 3, so Add is the default. Select and Deselect differ from Add and
/// Remove in that they also change the items that were not given.
/// </summary>
[Description("Designate the way to update the current selection of objects")]
public enum SelectionMode
{
    [Description("Insert the given items into the selected list, keeping the other ones")]
    Add,
    [Description("Remove the given items from the selected list, keeping the other ones")]
    Remove,
    [Description("Insert the given items into the selected list, discarding all the other ones")]
    Select,
    [Description("Remove the given items from the selected list, inserting the other ones")]
    Deselect
}

/// <summary>
/// The single-bit members can be combined, and Corner is 3, equal to HCorner | SCorner. So (type
/// &amp; SectionType.Corner) != 0 holds for either kind of endpoint, while Circular 4, Spline 8 and
/// Elliptic 16 fall outside that mask.
/// </summary>
[Description("Corner, line segment, circular arc or spline curve")]
public enum SectionType
{
    [Description("Endpoint of a section, making a sharp corner")]
    HCorner = 0x00000001,
    [Description("Endpoint of a section, making a smooth junction")]
    SCorner = 0x00000002,
    [Description("Middle point of a circular arc")]
    Circular = 0x00000004,
    [Description("Intermediate point of a spline curve")]
    Spline = 0x00000008,
    [Description("RESERVED; elliptic section")]
    Elliptic = 0x00000010,
    [Description("Endpoint of a section")]
    Corner = 0x00000003
}

/// <summary>
/// Implicit values run 0 to 4, so IgnoreIt is the default and a zeroed value silently does nothing.
/// BehaviorCount 5 is one past the last usable behavior.
/// </summary>
[Description("Action to be taken when an error condition arises")]
public enum PredefinedBehaviors
{
    [Description("Nothing is done")]
    IgnoreIt,
    [Description("An exception of type Status is thrown")]
    ThrowIt,
    [Description("An error message appears in a message box")]
    ShowIt,
    [Description("An error message is displayed on the standard output (console)")]
    PrintIt,
    [Description("A debugger assertion is triggered")]
    AssertIt,
    [Description("RESERVED")]
    BehaviorCount
}

/// <summary>
/// Values 0 to 11 follow the listed order of increasing complexity, so a numeric comparison ranks
/// two models by that order. For example, Affinity 6 ranks below Perspective 7.
/// </summary>
[Description("Geometric models used for calibration, by increasing complexity")]
public enum RegistrationModels
{
    [Description("Pure sub-pixel translation")]
    Translation = 0x00000000,
    [Description("Translation and planar rotation")]
    Rotation = 0x00000001,
    [Description("Same as Rotation, viewed from the other side (or counterclockwise frame)")]
    Mirroring = 0x00000002,
    [Description("Translation and (anisotropic) scaling")]
    Scaling = 0x00000003,
    [Description("Translation, planar rotation and scaling")]
    Similarity = 0x00000004,
    [Description("Same as Similarity, viewed from the other side (or counterclockwise frame)")]
    Reflection = 0x00000005,
    [Description("General affine transformation")]
    Affinity = 0x00000006,
    [Description("Perspective transformation")]
    Perspective = 0x00000007,
    [Description("Affine transformation with deformation")]
    Quadratic = 0x00000008,
    [Description("Perspective transformation with deformation")]
    General = 0x00000009,
    [Description("Affine transformation with large deformation")]
    Biquadratic = 0x0000000a,
    [Description("Perspective transformation with large deformation")]
    Rational = 0x0000000b
}

/// <summary>
/// StandardGradient is 0 and so is the default. By its description it also stands for the standard
/// morphological gradient, next to ExternalGradient and InternalGradient. The three Canny members
/// differ only in sigma.
/// </summary>
[Description("Formula used to compute the gradient of a grayscale image")]
public enum GradientTypes
{
    [Description("Simple finite difference on X and Y, i.e. [-1 0 1] weights, or standard morphological gradient")]
    StandardGradient = 0x00000000,
    [Description("Prewitt kernel, i.e. [-1 0 1] convolved with weights [1 1 1]")]
    PrewittGradient = 0x00000001,
    [Description("Sobel kernel, i.e. [-1 0 1] convolved with weights [1 2 1]")]
    SobelGradient = 0x00000002,
    [Description("Correlation with a straight edge")]
    CorrelatedGradient = 0x00000003,
    [Description("Derivative of Gaussian, sigma  = 1")]
    Canny1Gradient = 0x00000004,
    [Description("Derivative of Gaussian, sigma  = 1.5")]
    Canny15Gradient = 0x00000005,
    [Description("Derivative of Gaussian, sigma  = 2")]
    Canny2Gradient = 0x00000006,
    [Description("External mophological gradient (dilation minus source)")]
    ExternalGradient = 0x00000007,
    [Description("Internal mophological gradient (source minus erosion)")]
    InternalGradient = 0x00000008
}

/// <summary>
/// Implicit values run 0 to 3, so Saturate is the default. By the descriptions, an 8-bit result of
/// -20 becomes 0 under Saturate and 20 under Absolute.
/// </summary>
[Description("Arithmetic rule to be used when a pixel value goes out of the representable range")]
public enum GrayClipping
{
    [Description("The value is clamped to the representable range")]
    Saturate,
    [Description("Negative values are turned to positive")]
    Absolute,
    [Description("Positive values are clamped to zero")]
    Negative,
    [Description("A rescaling of the output range is applied; this rescaling is operation-dependent")]
    Rescale
}

/// <summary>
/// RunData is a plain value type with three 16-bit fields, so each coordinate is limited to -32768
/// to 32767. A default instance has all three fields at zero.
/// </summary>
[Description("Reserved; run descriptor")]
public struct RunData
{
    public short X0;
    public short X1;
    public short Y;
}

/// <summary>
/// default(SectionData) sets Type to 0, a value no SectionType member has. The counts and
/// measurements are plain numbers that nothing here keeps consistent with each other.
/// </summary>
[Description("Description of a Snake section; reserved for internal use")]
public struct SectionData
{
    /// <summary>
    /// Type may hold a single bit or a combination such as Corner, so matching any corner kind
    /// needs a mask test rather than equality with one member.
    /// </summary>
    public SectionType Type;
    public int BegSubsection;
    public int NumSubsections;
    public int BegProfile;
    public int NumProfiles;
    public int NumPoints;
    public int NumIntrusions;
    public int NumProtrusions;
    public double Deviation;
    public double MaxIntrusion;
    public double MaxProtrusion;
    public XY Beg;
    public XY End;
    public XY Center;
    public double Radius;
}

/// <summary>
/// x and y are unsigned 16-bit values from 0 to 65535, while Offset is a signed int. The struct
/// itself checks no range.
/// </summary>
[Description("Subpixel relocation data for use with the geometric transformations ")]
public struct MapPixel
{
    public int Offset;
    public ushort x;
    public ushort y;
}

/// <summary>
/// All six fields are doubles, so default(Pose) leaves Scale at 0 rather than 1, and Score and
/// Contrast at 0 as well.
/// </summary>
[Description("Location information for a template instance")]
public struct Pose
{
    /// sub-pixel location delivered by the registration process
    public double X;
    public double Y;
    /// rotation angle off the nominal position at the same point
    public double Angle;
    public double Scale;
    public double Score;
    public double Contrast;
}

/// <summary>
/// Code holds a single UTF-16 char, so a character outside the Basic Multilingual Plane cannot be
/// stored in it. Every double field defaults to 0 and Class defaults to 0.
/// </summary>
[Description("Trained character descriptor")]
public struct FontCharImage
{
    public char Code;
    public int Class;
    public bool WhiteOnBlack;
    public double M;
    public double MP;
    public double MPP;
    public double NPP;
    public double M2;
    public double MP2;
    public double NPP2;
    public double M4;
    public double MP4;
    public double NPP4;
    public double SafeScore;
}

/// <summary>
/// default(Pose3) sets the four distance statistics to 0. The dXYZ fields are left at whatever that
/// type's default is.
/// </summary>
[Description("Description of an object pose in 3D, by means of a rotation and a translation")]
public struct Pose3
{
    public dXYZ XFormX;
    public dXYZ XFormY;
    public dXYZ XFormZ;
    public dXYZ XForm;
    public double InlierDistanceMean;
    public double InlierDistanceDeviation;
    public double DistanceMean;
    public double DistanceDeviation;
}
#endregion
