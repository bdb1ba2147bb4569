/*
 * Holds a 3D point in doubles, laid out in field order so that it can mirror miriRex.dXYZ; the
 * pointer constructor copies the three coordinates out of a native point.
 */
namespace miriRexNET
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;

	/// <summary>
	/// With Pack 8 there is no padding: three 8-byte fields take 24 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	[Description("3D points with double precision coordinates")]
	public struct dXYZ
	{
		public Double X;
		public Double Y;
		public Double Z;

		#region Constructors
		[Description("Shallow copies a given dXYZ object; reserved for internal use")]
		public dXYZ(Double X, Double Y, Double Z)
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}

		[Description("Shallow copies a given dXYZ object; reserved for internal use")]
		public unsafe dXYZ(miriRex.dXYZ* P)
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
