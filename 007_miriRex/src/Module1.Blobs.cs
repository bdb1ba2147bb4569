using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Blobs..ctor
		public static miriRex.Blobs* alq(miriRex.Blobs* p0) => throw new NotImplementedException("alq");
		// Blobs.Segment
		public static int alr(miriRex.Blobs* p0, miriRex.Image* p1, bool p2, bool p3, int p4, int p5) => throw new NotImplementedException("alr");
		public static int alr(miriRex.Blobs* p0, miriRex.Region* p1, miriRex.Image* p2, bool p3, bool p4, int p5, int p6) => throw new NotImplementedException("alr");
		public static int alr(miriRex.Blobs* p0, int p1, miriRex.Image* p2, bool p3, bool p4, int p5, int p6) => throw new NotImplementedException("alr");
		public static int alr(miriRex.Blobs* p0, int p1, miriRex.Region* p2, miriRex.Image* p3, bool p4, bool p5, int p6, int p7) => throw new NotImplementedException("alr");
		public static void alr(miriRex.Blobs* p0, miriRex.Image* p1, int p2, int p3, bool p4, int p5, int p6, bool p7) => throw new NotImplementedException("alr");
		public static void alr(miriRex.Blobs* p0, int p1, int p2, miriRex.Image* p3, bool p4, bool p5, int p6, int p7) => throw new NotImplementedException("alr");
		public static void alr(miriRex.Blobs* p0, miriRex.Region* p1, miriRex.Image* p2, int p3, int p4, bool p5, int p6, int p7, bool p8) => throw new NotImplementedException("alr");
		public static void alr(miriRex.Blobs* p0, byte p1, byte p2, miriRex.Region* p3, miriRex.Image* p4, bool p5, bool p6, int p7, int p8) => throw new NotImplementedException("alr");
		public static void alr(miriRex.Blobs* p0, int p1, int p2, miriRex.Region* p3, miriRex.Image* p4, bool p5, bool p6, int p7, int p8) => throw new NotImplementedException("alr");
		// Blobs.Area
		public static int als(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("als");
		// Blobs.WorldArea
		public static double alt(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("alt");
		public static double alt(miriRex.Blobs* p0, miriRex.Geometry* p1, int p2) => throw new NotImplementedException("alt");
		// Blobs.FilledArea
		public static int alu(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("alu");
		// Blobs.ConvexArea
		public static int alv(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("alv");
		// Blobs.Border
		public static bool alz(miriRex.Blobs* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("alz");
		// Blobs.Perimeter
		public static int ame(miriRex.Blobs* p0, int p1, bool p2) => throw new NotImplementedException("ame");
		// Blobs.FullPerimeter
		public static int amf(miriRex.Blobs* p0, int p1, bool p2) => throw new NotImplementedException("amf");
		// Blobs.WindowBlob
		public static int amg(miriRex.Blobs* p0, int p1, int p2, int p3, int p4, int p5) => throw new NotImplementedException("amg");
		// Blobs.RegionBlob
		public static int amh(miriRex.Blobs* p0, int p1, miriRex.Region* p2) => throw new NotImplementedException("amh");
		// Blobs.Median
		public static int amk(miriRex.Blobs* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("amk");
		// Blobs.Minimum
		public static int aml(miriRex.Blobs* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("aml");
		// Blobs.Maximum
		public static int amm(miriRex.Blobs* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("amm");
		// Blobs.Mass
		public static int amn(miriRex.Blobs* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("amn");
		// Blobs.PixelHistogram
		public static void amq(miriRex.Blobs* p0, int p1, miriRex.Image* p2, miriRex.Histogram* p3, bool p4) => throw new NotImplementedException("amq");
		// Blobs.Outline
		public static void amr(miriRex.Blobs* p0, int p1, miriRex.Image* p2, miriRex.Path* p3) => throw new NotImplementedException("amr");
		// Blobs.ConvexHull
		public static void ams(miriRex.Blobs* p0, int p1, miriRex.Image* p2, miriRex.Path* p3) => throw new NotImplementedException("ams");
		// Blobs.Evaluate
		public static void amt(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3) => throw new NotImplementedException("amt");
		public static void amt(miriRex.Blobs* p0, miriRex.Geometry* p1, miriRex.Features p2, miriRex.Image* p3, int p4) => throw new NotImplementedException("amt");
		// Blobs.ByFeatureSelect
		public static void amu(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, float p3, float p4, miriRex.SelectionMode p5, miriRex.RangeMode p6) => throw new NotImplementedException("amu");
		public static void amu(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3, int p4, miriRex.SelectionMode p5, miriRex.RangeMode p6) => throw new NotImplementedException("amu");
		// Blobs.BorderSelect
		public static void amv(miriRex.Blobs* p0, miriRex.Image* p1, miriRex.SelectionMode p2) => throw new NotImplementedException("amv");
		public static void amv(miriRex.Blobs* p0, miriRex.Region* p1, bool p2, miriRex.SelectionMode p3) => throw new NotImplementedException("amv");
		// Blobs.BoxInWindowSelect
		public static void amw(miriRex.Blobs* p0, int p1, int p2, int p3, int p4, miriRex.SelectionMode p5, miriRex.RangeMode p6) => throw new NotImplementedException("amw");
		// Blobs.BlobInWindowSelect
		public static void amx(miriRex.Blobs* p0, int p1, int p2, int p3, int p4, miriRex.SelectionMode p5, miriRex.RangeMode p6) => throw new NotImplementedException("amx");
		// Blobs.BlobInRegionSelect
		public static void amy(miriRex.Blobs* p0, miriRex.Region* p1, miriRex.SelectionMode p2, miriRex.RangeMode p3) => throw new NotImplementedException("amy");
		// Blobs.ByFeatureFirst
		public static int amz(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("amz");
		// Blobs.ByFeatureSort
		public static void ana(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("ana");
		// Blobs.Convexify
		public static void anb(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("anb");
		// Blobs.AppendUserFeature
		public static int anc(miriRex.Blobs* p0, miriRex.PixelTypes p1) => throw new NotImplementedException("anc");
		// Blobs.Type
		public static int ane(miriRex.Blobs* p0, miriRex.Features p1) => throw new NotImplementedException("ane");
		// Blobs.UnicodeName
		public static sbyte* anf(miriRex.Blobs* p0, miriRex.Features p1) => throw new NotImplementedException("anf");
		// Blobs.IsComputed
		public static bool ang(miriRex.Blobs* p0, int p1, miriRex.Features p2) => throw new NotImplementedException("ang");
		// Blobs.IntFeature
		public static int* anh(miriRex.Blobs* p0, int p1, miriRex.Features p2) => throw new NotImplementedException("anh");
		// Blobs.FloatFeature
		public static float* ani(miriRex.Blobs* p0, int p1, miriRex.Features p2) => throw new NotImplementedException("ani");
		// Blobs.StraightIndex
		public static int anj(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("anj");
		// Blobs.ClearBlobs
		public static void ank(miriRex.Blobs* p0) => throw new NotImplementedException("ank");
		// Blobs.AppendBlob
		public static void anl(miriRex.Blobs* p0, miriRex.Region* p1, bool p2) => throw new NotImplementedException("anl");
		public static void anl(miriRex.Blobs* p0, miriRex.Blobs* p1, int p2, bool p3) => throw new NotImplementedException("anl");
		// Blobs.FeatureAverage
		public static double anm(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3, bool p4) => throw new NotImplementedException("anm");
		// Blobs.FeatureDeviation
		public static double ann(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3) => throw new NotImplementedException("ann");
		// Blobs.FeatureMinimum
		public static double ano(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3) => throw new NotImplementedException("ano");
		// Blobs.FeatureMaximum
		public static double anp(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3) => throw new NotImplementedException("anp");
		// Blobs.FeatureQuantile
		public static double anq(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, double p3, int p4) => throw new NotImplementedException("anq");
		// Blobs.FeatureMode
		public static double ans(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3) => throw new NotImplementedException("ans");
		// Blobs.FeatureMinimumIndex
		public static int ant(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3) => throw new NotImplementedException("ant");
		// Blobs.FeatureMaximumIndex
		public static int anu(miriRex.Blobs* p0, miriRex.Features p1, miriRex.Image* p2, int p3) => throw new NotImplementedException("anu");
		// Blobs.DrawBlob
		public static void anv(miriRex.Blobs* p0, int p1, bool p2, bool p3) => throw new NotImplementedException("anv");
		// Blobs.DrawBox
		public static void anw(miriRex.Blobs* p0, int p1, bool p2) => throw new NotImplementedException("anw");
		// Blobs.DrawTiltedBox
		public static void anx(miriRex.Blobs* p0, double p1, int p2, bool p3) => throw new NotImplementedException("anx");
		// Blobs.DrawCenter
		public static void any(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("any");
		// Blobs.DrawEllipse
		public static void anz(miriRex.Blobs* p0, int p1, bool p2) => throw new NotImplementedException("anz");
		// Blobs.DrawHull
		public static void aoa(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("aoa");
		// Blobs.DrawCentroid
		public static void aob(miriRex.Blobs* p0, miriRex.Image* p1, int p2) => throw new NotImplementedException("aob");
		// Blobs.DrawEllipsoid
		public static void aoc(miriRex.Blobs* p0, miriRex.Image* p1, int p2, bool p3) => throw new NotImplementedException("aoc");
		// Blobs.DrawFeretBox
		public static void aod(miriRex.Blobs* p0, int p1, bool p2) => throw new NotImplementedException("aod");
		// Blobs.DrawDiametralBox
		public static void aoe(miriRex.Blobs* p0, int p1, bool p2) => throw new NotImplementedException("aoe");
		// Blobs.DrawOutline
		public static void aof(miriRex.Blobs* p0, int p1, bool p2) => throw new NotImplementedException("aof");
		// Blobs.HitBlob
		public static int aog(miriRex.Blobs* p0, int p1, int p2, int p3) => throw new NotImplementedException("aog");
		// Blobs.NumBlobRuns
		public static int aoi(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("aoi");
		// Blobs.ToImage
		public static void aok(miriRex.Blobs* p0, int p1, int p2, miriRex.Image* p3) => throw new NotImplementedException("aok");
		// Blobs.WhichFeature
		public static int aol(miriRex.Blobs* p0, int p1) => throw new NotImplementedException("aol");
		// Blobs.CopyToClipboard
		public static void aom(miriRex.Blobs* p0, int p1, int p2) => throw new NotImplementedException("aom");
		// Blobs.HitBlobIndex
		public static int fd;
		// Blobs.ReleaseNative
		public static void ha(miriRex.Blobs* p0) => throw new NotImplementedException("ha");
	}
}
