/*
 * Holds a 3D point in singles, laid out in field order so that it can mirror miriRex.fXYZ; the
 * pointer constructor copies the three coordinates out of a native point.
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
	[Description("3D points with single precision coordinates ")]
	public struct fXYZ
	{
		public Single X;
		public Single Y;
		public Single Z;

		#region Initialization
		[Description("Shallow copies a given fXYZ object; reserved for internal use")]
		public fXYZ(Single X, Single Y, Single Z)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}

		[Description("Shallow copies a given fXYZ object; reserved for internal use")]
		public unsafe fXYZ(miriRex.fXYZ* P)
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
