/*
 * Declares opaque fixed-size value types that mirror native C++ classes, so managed code can hold
 * their bytes without seeing any fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace miriRex {
[StructLayout( LayoutKind.Sequential, Size = 16272 )]
[NativeCppClass]
[UnsafeValueType]
internal struct Comparator
{
	/// <summary>
	/// This field only sets eight-byte alignment; the Size attribute supplies the full 16272 bytes.
	/// </summary>
	private long alignment;

	[StructLayout( LayoutKind.Sequential, Size = 56 )]
	[NativeCppClass]
	internal struct GridNode
	{
		private long alignment;
	}
	
	[StructLayout( LayoutKind.Sequential, Size = 16 )]
	[NativeCppClass]
	internal struct ROIParameters
	{
		private int alignment;
	}
}

}
