/*
 * Plain value types for 2D coordinates. XY holds doubles and can be built from a Site, whose short
 * fields widen exactly. Site and Limits store short integers, limited to -32768 through 32767.
 */
using System.ComponentModel;
using miriRex;

namespace miriRexNET {
	[Description("Point-coordinates in the 2D plane, using real values")]
	public struct XY {
		public double X;
		public double Y;
		/// <summary>
		/// Static, so it is shared by all XY values and is not part of each value's data.
		/// </summary>
		public static DraggingHandles Handle;

		[Description("Creates an uninitialized XY object")]
		public XY(Site S) {
			X = S.X;
			Y = S.Y;
		}

		[Description("Creates an uninitialized XY object")]
		public XY(double X, double Y) {
			this.X = X;
			this.Y = Y;
		}
	}
}

namespace miriRexNET {
	[Description("Site coordinates, a pair of short integers")]
	public struct Site {
		public short X;
		public short Y;
	}

	[Description("A character box: upper left corner and size, in pixels")]
	public struct Limits {
		public short X;
		public short Y;
		public short Width;
		public short Height;
	}
}
