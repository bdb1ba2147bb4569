using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Poly..ctor
		public static miriRex.Poly* aoq(miriRex.Poly* p0) => throw new NotImplementedException("aoq");
		// Poly.Clear
		public static void aor(miriRex.Poly* p0) => throw new NotImplementedException("aor");
		// Poly.Append
		public static void aos(miriRex.Poly* p0, double p1, double p2) => throw new NotImplementedException("aos");
		// Poly.Smooth
		public static void aov(miriRex.Poly* p0, miriRex.Poly* p1, double p2) => throw new NotImplementedException("aov");
		// Poly.ConvexHull
		public static void apc(miriRex.Poly* p0, miriRex.Poly* p1, bool p2) => throw new NotImplementedException("apc");
		// Poly.Area
		public static double apd(miriRex.Poly* p0) => throw new NotImplementedException("apd");
		// Poly.Perimeter
		public static double ape(miriRex.Poly* p0) => throw new NotImplementedException("ape");
		// Poly.Draw
		public static void apk(miriRex.Poly* p0, int p1, bool p2) => throw new NotImplementedException("apk");
		// Poly.ClosestHandle
		public static int apl(miriRex.Poly* p0, int p1, int p2) => throw new NotImplementedException("apl");
		// Poly.Overlapping
		public static bool apn(miriRex.Poly* p0, miriRex.Poly* p1) => throw new NotImplementedException("apn");
		// Poly.Drag
		public static void apo(miriRex.Poly* p0, int p1, int p2) => throw new NotImplementedException("apo");
		// Poly.Insert
		public static void app(miriRex.Poly* p0, int p1, int p2, bool p3) => throw new NotImplementedException("app");
		// Poly.Delete
		public static void apq(miriRex.Poly* p0) => throw new NotImplementedException("apq");
		// Poly.Buffer
		public static void* apr(miriRex.Poly* p0) => throw new NotImplementedException("apr");
		// Poly.Read
		public static void aps(miriRex.Poly* p0, char* p1) => throw new NotImplementedException("aps");
		public static void aps(miriRex.Poly* p0, sbyte* p1) => throw new NotImplementedException("aps");
		// Poly.Write
		public static void apt(miriRex.Poly* p0, char* p1) => throw new NotImplementedException("apt");
		public static void apt(miriRex.Poly* p0, sbyte* p1) => throw new NotImplementedException("apt");
		// Poly.Release
		public static void ow(miriRex.aw* p0) => throw new NotImplementedException("ow");
	}
}
