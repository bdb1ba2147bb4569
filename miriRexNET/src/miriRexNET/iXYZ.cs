/*
 * Holds a 3D point in 32-bit integers, laid out in field order so that it can mirror miriRex.iXYZ;
 * the pointer constructor copies the coordinates out of a native point.
 */
namespace miriRexNET
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Three 4-byte fields in sequence take 12 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[Description("3D points with integer coordinates ")]
	public struct iXYZ
	{
		public Int32 X;
		public Int32 Y;
		public Int32 Z;

		#region Initialization
		[Description("Shallow copies a given iXYZ object; reserved for internal use")]
		public iXYZ(Int32 X, Int32 Y, Int32 Z)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}

		[Description("Shallow copies a given iXYZ object; reserved for internal use")]
		public unsafe iXYZ(miriRex.iXYZ* P)
		{
			// P is dereferenced without a null check, and the values are copied, so later changes
			// to the native point don't reach this one.
			X = P->X;
			Y = P->Y;
			Z = P->Z;
		}
		#endregion
	}
}
