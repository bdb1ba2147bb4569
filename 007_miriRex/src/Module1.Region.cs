using System;
using System.Collections.Generic;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Region..ctor
		public static miriRex.Region* zd(miriRex.Region* This) {
			*This = default;
			return This;
		}

		// Region.Release: frees the runs
		public static void ajc(void* Window) => FreeState((void**)Window);

		// Region.Clear
		public static void ze(miriRex.Region* This) => SetRuns(This, new List<Run>());

		// Region.Area
		public static int aac(miriRex.Region* This) {
			int Area = 0;
			foreach (var R in RegionRuns(This)) Area += R.X1 - R.X0;
			return Area;
		}

		// A run: the pixels X0 <= X < X1 of row Y; a region keeps its runs sorted by row, then column, and disjoint
		internal struct Run {
			public int Y, X0, X1;
			public Run(int Y, int X0, int X1) { this.Y = Y; this.X0 = X0; this.X1 = X1; }
		}

		internal static List<Run> RegionRuns(miriRex.Region* This) => State<List<Run>>(&This->Window);

		// Replaces the runs, sorting and merging them
		internal static void SetRuns(miriRex.Region* This, List<Run> Runs) {
			Runs.Sort((A, B) => A.Y != B.Y ? A.Y.CompareTo(B.Y) : A.X0.CompareTo(B.X0));
			var Merged = new List<Run>();
			foreach (var R in Runs) {
				if (R.X1 <= R.X0) continue;
				int Last = Merged.Count - 1;
				if (Last >= 0 && Merged[Last].Y == R.Y && R.X0 <= Merged[Last].X1)
					Merged[Last] = new Run(R.Y, Merged[Last].X0, Math.Max(Merged[Last].X1, R.X1));
				else
					Merged.Add(R);
			}
			var Store = RegionRuns(This);
			Store.Clear();
			Store.AddRange(Merged);
			This->NumRuns = Merged.Count;
		}

		// Region.Follow
		public static void aab(miriRex.Region* p0, miriRex.Path* p1) => throw new NotImplementedException("aab");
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
