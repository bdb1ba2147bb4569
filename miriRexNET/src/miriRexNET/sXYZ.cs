/*
 * Holds a 3D point in 16-bit integers, laid out in field order so that it can mirror miriRex.sXYZ;
 * the pointer constructor copies the coordinates out of a native point.
 */
namespace miriRexNET
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Three 2-byte fields in sequence take 6 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[Description("3D points with short coordinates ")]
	public struct sXYZ
	{
		public Int16 X;
		public Int16 Y;
		public Int16 Z;

		#region Initialization
		[Description("Shallow copies a given sXYZ object; reserved for internal use")]
		public sXYZ(Int16 X, Int16 Y, Int16 Z)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}

		[Description("Shallow copies a given sXYZ object; reserved for internal use")]
		public unsafe sXYZ(miriRex.sXYZ* P)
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
