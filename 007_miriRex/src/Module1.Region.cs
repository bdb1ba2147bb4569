using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Region.Follow
		public static void aab(miriRex.Region* p0, miriRex.Path* p1) => throw new NotImplementedException("aab");
		// Region.Area
		public static int aac(miriRex.Region* p0) => throw new NotImplementedException("aac");
		// Region.Read
		public static void aai(miriRex.Region* p0, char* p1) => throw new NotImplementedException("aai");
		public static void aai(miriRex.Region* p0, sbyte* p1) => throw new NotImplementedException("aai");
		// Region.Write
		public static void aaj(miriRex.Region* p0, char* p1) => throw new NotImplementedException("aaj");
		public static void aaj(miriRex.Region* p0, sbyte* p1) => throw new NotImplementedException("aaj");
		// Region.Draw
		public static void aal(miriRex.Region* p0) => throw new NotImplementedException("aal");
		// Region.DrawOutlines
		public static void aam(miriRex.Region* p0, bool p1) => throw new NotImplementedException("aam");
		// Region.ToImage
		public static void aan(miriRex.Region* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("aan");
		// Region.Release
		public static void ajc(void* p0) => throw new NotImplementedException("ajc");
		// Region..ctor
		public static miriRex.Region* zd(miriRex.Region* p0) => throw new NotImplementedException("zd");
		// Region.Clear
		public static void ze(miriRex.Region* p0) => throw new NotImplementedException("ze");
		// Region.Binarize
		public static int zh(miriRex.Region* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("zh");
		public static int zh(miriRex.Region* p0, int p1, miriRex.Image* p2, bool p3, int p4) => throw new NotImplementedException("zh");
		public static void zh(miriRex.Region* p0, byte p1, byte p2, miriRex.Image* p3, bool p4, int p5) => throw new NotImplementedException("zh");
		// Region.ImageAppend
		public static void zj(miriRex.Region* p0, miriRex.Image* p1, int p2) => throw new NotImplementedException("zj");
		// Region.RegionAppend
		public static void zk(miriRex.Region* p0, miriRex.Region* p1) => throw new NotImplementedException("zk");
		// Region.BlobAppend
		public static void zl(miriRex.Region* p0, miriRex.Blobs* p1, int p2) => throw new NotImplementedException("zl");
		// Region.PathAppend
		public static void zm(miriRex.Region* p0, miriRex.Path* p1, int p2) => throw new NotImplementedException("zm");
		// Region.QuadAppend
		public static void zn(miriRex.Region* p0, miriRex.Quad* p1, int p2) => throw new NotImplementedException("zn");
		// Region.Invert
		public static void zp(miriRex.Region* p0, int p1, int p2, int p3, int p4, miriRex.Region* p5, int p6) => throw new NotImplementedException("zp");
		// Region.Unite
		public static void zq(miriRex.Region* p0, miriRex.Region* p1, miriRex.Region* p2, int p3) => throw new NotImplementedException("zq");
		// Region.Intersect
		public static void zr(miriRex.Region* p0, miriRex.Region* p1, miriRex.Region* p2, int p3) => throw new NotImplementedException("zr");
		// Region.Subtract
		public static void zs(miriRex.Region* p0, miriRex.Region* p1, miriRex.Region* p2, int p3) => throw new NotImplementedException("zs");
		// Region.Containment
		public static int zt(miriRex.Region* p0, miriRex.Region* p1) => throw new NotImplementedException("zt");
		// Region.Erode
		public static void zu(miriRex.Region* p0, miriRex.Region* p1, miriRex.Morpho* p2, int p3) => throw new NotImplementedException("zu");
		// Region.Dilate
		public static void zv(miriRex.Region* p0, miriRex.Region* p1, miriRex.Morpho* p2, int p3) => throw new NotImplementedException("zv");
		// Region.Gradient
		public static void zw(miriRex.Region* p0, miriRex.Region* p1, miriRex.Morpho* p2, miriRex.GradientTypes p3, int p4) => throw new NotImplementedException("zw");
		// Region.Convexify
		public static void zx(miriRex.Region* p0, int p1) => throw new NotImplementedException("zx");
		// Region.ConvexHull
		public static void zy(miriRex.Region* p0, miriRex.Path* p1) => throw new NotImplementedException("zy");
		// Region.Fill
		public static void zz(miriRex.Region* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("zz");
		public static void zz(miriRex.Region* p0, miriRex.Image* p1, miriRex.Image* p2, int p3, int p4) => throw new NotImplementedException("zz");
	}
}
