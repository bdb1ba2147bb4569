using System;
using System.Collections.Generic;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Morpho..ctor: the 3 x 3 square
		public static miriRex.Morpho* akk(miriRex.Morpho* This) {
			*This = default;
			akl(This, 3, 3, 0);
			return This;
		}

		// Morpho.Set: a Width x Height box centered at (Width / 2, Height / 2), less Diagonal rows of pixels at each corner
		public static void akl(miriRex.Morpho* This, int Width, int Height, int Diagonal) {
			This->Width = Width;
			This->Height = Height;
			This->Diagonal = Diagonal;
		}

		// Morpho.Box
		public static void akm(miriRex.Morpho* This, int Width, int Height) => akl(This, Width, Height, 0);
		// Morpho.Square
		public static void akn(miriRex.Morpho* This, int Size) => akl(This, Size, Size, 0);
		// Morpho.Octagon: the corners of a regular octagon cut a fraction 1 / (2 + sqrt 2) of the side
		public static void ako(miriRex.Morpho* This, int Size) => akl(This, Size, Size, (int)Math.Round(Size / (2 + Math.Sqrt(2))));
		// Morpho.Diamond
		public static void akp(miriRex.Morpho* This, int Size) => akl(This, Size, Size, Size / 2);
		// Morpho.Horizontal
		public static void akq(miriRex.Morpho* This, int Width) => akl(This, Width, 1, 0);
		// Morpho.Vertical
		public static void akr(miriRex.Morpho* This, int Height) => akl(This, 1, Height, 0);

		// The rows of the structuring element: vertical offset, then the first and last horizontal offsets from its center
		internal static List<Tuple<int, int, int>> MorphoRows(miriRex.Morpho* This) {
			var Rows = new List<Tuple<int, int, int>>();
			int W = This->Width, H = This->Height;
			for (int j = 0; j < H; j++) {
				int Cut = Math.Max(0, This->Diagonal - Math.Min(j, H - 1 - j));
				if (2 * Cut < W) Rows.Add(Tuple.Create(j - H / 2, Cut - W / 2, W - 1 - Cut - W / 2));
			}
			return Rows;
		}

		// Morpho.Dilate
		public static void aks(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("aks");
		// Morpho.Erode
		public static void akt(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("akt");
		// Morpho.Open
		public static void aku(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("aku");
		// Morpho.Close
		public static void akv(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("akv");
		// Morpho.WhiteHat
		public static void akw(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("akw");
		// Morpho.BlackHat
		public static void akx(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("akx");
		// Morpho.Gradient
		public static void aky(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2, miriRex.GradientTypes p3) => throw new NotImplementedException("aky");
		// Morpho.MidRange
		public static void akz(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("akz");
		// Morpho.PseudoMedian
		public static void ala(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("ala");
		// Morpho.Contrast
		public static void alb(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("alb");
		// Morpho.Median
		public static void alc(miriRex.Morpho* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("alc");
		// Morpho.Rank
		public static void ald(miriRex.Morpho* p0, double p1, miriRex.Image* p2, miriRex.Image* p3) => throw new NotImplementedException("ald");
		// Morpho.BinaryThin
		public static int ale(miriRex.Image* p0, miriRex.Image* p1, int p2, bool p3) => throw new NotImplementedException("ale");
		// Morpho.BinaryThick
		public static int alf(miriRex.Image* p0, miriRex.Image* p1, int p2, bool p3) => throw new NotImplementedException("alf");
		// Morpho.Isophotes
		public static void alg(int p0, int p1, bool p2, miriRex.Image* p3, miriRex.Image* p4) => throw new NotImplementedException("alg");
		// Morpho.Watershed
		public static int alh(bool p0, miriRex.Image* p1, miriRex.Blobs* p2, int p3) => throw new NotImplementedException("alh");
		public static int alh(bool p0, miriRex.Image* p1, miriRex.Image* p2, int p3, bool p4) => throw new NotImplementedException("alh");
		public static int alh(bool p0, miriRex.Image* p1, miriRex.Image* p2, miriRex.Image* p3, int p4, bool p5) => throw new NotImplementedException("alh");
		// Morpho.RegionalMaxima
		public static void ali(int p0, int p1, miriRex.Image* p2, miriRex.Path* p3, bool p4) => throw new NotImplementedException("ali");
		// Morpho.RegionalMinima
		public static void alj(int p0, int p1, miriRex.Image* p2, miriRex.Path* p3, bool p4) => throw new NotImplementedException("alj");
		// Morpho.GraphSegment
		public static void alk(miriRex.Image* p0, miriRex.Image* p1, int p2, double p3, int p4, bool p5) => throw new NotImplementedException("alk");
		// Morpho.AverageRegions
		public static void all(miriRex.Image* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("all");
		// Morpho.Distance
		public static void alm(miriRex.Image* p0, miriRex.Image* p1, bool p2, bool p3, bool p4, bool p5) => throw new NotImplementedException("alm");
		// Morpho.KillConnect
		public static void aln(int p0, int p1, miriRex.Image* p2, miriRex.Image* p3) => throw new NotImplementedException("aln");
	}
}
