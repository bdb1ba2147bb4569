/*
 * Gathers shared numeric limits and sentinel values, together with the enumerations for blob
 * selection, marking polarity and view, and the phases of a comparison inspection.
 */
using System.ComponentModel;
using miriRexNET;
using miriRex;

namespace miriRexNET
{
public struct Constant
	{
	/// <summary>
	/// The short and int limits are symmetric: each minimum is the negation of its maximum, giving
	/// -32767 and -2147483647 rather than the types' own MinValue.
	/// </summary>
	[Description("Smallest value for a signed short number")] public const short MinShort=-32767;
	[Description("Largest value for a signed short number")] public const short MaxShort=32767;
	[Description("Smallest value for a signed integer number")] public const int MinInt=-2147483647;
	[Description("Largest value for a signed integer number")] public const int MaxInt=2147483647;
	[Description("Smallest value for a signed float number")] public const float MinFloat=-3.4028235E+38F;
	[Description("Largest value for a signed float number")] public const float MaxFloat=3.4028235E+38F;

	/// <summary>
	/// Both sentinels equal int.MinValue, one below MinInt, so they fall outside the stated int
	/// range. Because they are equal, they cannot be told apart by value.
	/// </summary>
	[Description("Uninitialized or undefined value")] public const int NotInitialized=unchecked((int)0x80000000);
	[Description("Automatically determined value")] public const int Auto=unchecked((int)0x80000000);
	};

[Description("Pseudo-index that designates a collection of blobs")]
public enum BlobSelection
	{
	/// <summary>
	/// Negative pseudo-indices, so they cannot collide with any blob index of zero or more.
	/// </summary>
	[Description("All the blobs that were detected")] All=-1,
	[Description("All the blobs that are currently selected")] AllSelected=-2,
	[Description("All the blobs that are not currently selected")] AllDeselected=-3
	};

[Description("Contrast of the marking")]
public enum CodePolarities
	{
	/// <summary>
	/// AutoPolarity is 3, the bitwise OR of the two fixed polarities (1 and 2). CodeViews uses the
	/// same scheme with AutoView.
	/// </summary>
	[Description("Dark print on a light background")] BlackOnWhite=1,
	[Description("Light print on a dark background")] WhiteOnBlack=2,
	[Description("Both polarities are possible and automatically determined")] AutoPolarity=3
	};

[Description("Side from which the marking is seen")]
public enum CodeViews
	{
	[Description("Seen from the front")] Straight=1,
	[Description("Mirrored, as seen from the back")] Mirrored=2,
	[Description("Both sides are possible and automatically determined")] AutoView=3
	};

[Description("Inspection by comparison works in different processing phases")]
public enum ComparatorMode
	{
	/// <summary>
	/// Values run from 0 to 5 in the listed order, so a zero-initialized field reads as
	/// CompareIdle.
	/// </summary>
	[Description("The Comparator has not been initialized yet")] CompareIdle,
	[Description("The comparator is ready for alignment ROI adjustments")] EditingAligners,
	[Description("The comparator is ready for detection ROI adjustments")] EditingDetectors,
	[Description("The comparator is ready for inspections")] Trained,
	[Description("The comparator has performed alignment")] Aligned,
	[Description("The comparator has performed inspection")] Inspected
	};
}
