using System;
using System.Collections.Generic;
using System.Linq;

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
		public static void aks(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) => PutGrays(Src, Dst, Dilated(This, Src, Grays(Src)), miriRex.PixelTypes.Undefined);
		// Morpho.Erode
		public static void akt(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) => PutGrays(Src, Dst, Eroded(This, Src, Grays(Src)), miriRex.PixelTypes.Undefined);
		// Morpho.Open
		public static void aku(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) => PutGrays(Src, Dst, Opened(This, Src, Grays(Src)), miriRex.PixelTypes.Undefined);
		// Morpho.Close
		public static void akv(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) => PutGrays(Src, Dst, Closed(This, Src, Grays(Src)), miriRex.PixelTypes.Undefined);
		// Morpho.WhiteHat: the source less its opening; Binarize makes every positive response white
		public static void akw(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst, bool Binarize) {
			var F = Grays(Src);
			PutGrays(Src, Dst, Combine(F, Opened(This, Src, F), (A, B) => Binarize ? (A > B ? 255 : 0) : A - B), miriRex.PixelTypes.Undefined);
		}
		// Morpho.BlackHat: the closing less the source; Binarize makes every positive response white
		public static void akx(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst, bool Binarize) {
			var F = Grays(Src);
			PutGrays(Src, Dst, Combine(Closed(This, Src, F), F, (A, B) => Binarize ? (A > B ? 255 : 0) : A - B), miriRex.PixelTypes.Undefined);
		}
		// Morpho.Gradient: internal = source - eroded, external = dilated - source, else standard = dilated - eroded
		public static void aky(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst, miriRex.GradientTypes Type) {
			var F = Grays(Src);
			var Outer = Type == miriRex.GradientTypes.InternalGradient ? F : Dilated(This, Src, F);
			var Inner = Type == miriRex.GradientTypes.ExternalGradient ? F : Eroded(This, Src, F);
			PutGrays(Src, Dst, Combine(Outer, Inner, (A, B) => A - B), miriRex.PixelTypes.Undefined);
		}
		// Morpho.MidRange
		public static void akz(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) {
			var F = Grays(Src);
			PutGrays(Src, Dst, Combine(Dilated(This, Src, F), Eroded(This, Src, F), (A, B) => (A + B) / 2), miriRex.PixelTypes.Undefined);
		}
		// Morpho.PseudoMedian
		public static void ala(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) {
			var F = Grays(Src);
			PutGrays(Src, Dst, Combine(Closed(This, Src, F), Opened(This, Src, F), (A, B) => (A + B) / 2), miriRex.PixelTypes.Undefined);
		}
		// Morpho.Contrast
		public static void alb(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) {
			var F = Grays(Src);
			PutGrays(Src, Dst, Combine(Closed(This, Src, F), Opened(This, Src, F), (A, B) => A - B), miriRex.PixelTypes.Undefined);
		}
		// Morpho.Median
		public static void alc(miriRex.Morpho* This, miriRex.Image* Src, miriRex.Image* Dst) => ald(This, 50, Src, Dst);
		// Morpho.Rank: the value at Percent (0: the smallest, 100: the largest) of the sorted values within the structuring element
		public static void ald(miriRex.Morpho* This, double Percent, miriRex.Image* Src, miriRex.Image* Dst) =>
			PutGrays(Src, Dst, Neighborhood(This, Src, Grays(Src), false, V => {
				V.Sort();
				return V[(int)Math.Round(Math.Max(0, Math.Min(100, Percent)) / 100 * (V.Count - 1))];
			}), miriRex.PixelTypes.Undefined);
		// Morpho.BinaryThin: peels layers of the white pixels; the number of layers peeled
		public static int ale(miriRex.Image* Src, miriRex.Image* Dst, int MaxLayers, bool KeepEnds) {
			var White = Grays(Src).Select(V => V >= 128).ToArray();
			int Layers = Thin(White, Src->Width, Src->Height, MaxLayers, KeepEnds);
			PutGrays(Src, Dst, White.Select(B => B ? 255.0 : 0).ToArray(), miriRex.PixelTypes.Undefined);
			return Layers;
		}
		// Morpho.BinaryThick: peels layers of the black pixels; the number of layers peeled
		public static int alf(miriRex.Image* Src, miriRex.Image* Dst, int MaxLayers, bool KeepEnds) {
			var Black = Grays(Src).Select(V => V < 128).ToArray();
			int Layers = Thin(Black, Src->Width, Src->Height, MaxLayers, KeepEnds);
			PutGrays(Src, Dst, Black.Select(B => B ? 0 : 255.0).ToArray(), miriRex.PixelTypes.Undefined);
			return Layers;
		}
		// Morpho.Isophotes: the pixels at or above a level Level + k Step (Level alone when Step is not positive) with a neighbor below it, set to that level,
		// the rest black; the 4-neighbors are tested for 8-connected curves, the 8-neighbors for 4-connected ones
		public static void alg(int Level, int Step, bool Connexity8, miriRex.Image* Src, miriRex.Image* Dst) {
			int W = Src->Width, H = Src->Height;
			var F = Grays(Src);
			var Nb = Offsets(!Connexity8);
			PutGrays(Src, Dst, F.Select((V, i) => {
				double L = Step > 0 ? Level + Math.Floor((V - Level) / Step) * Step : Level;
				return V >= L && Around(i, W, H, Nb).Any(n => F[n] < L) ? L : 0;
			}).ToArray(), miriRex.PixelTypes.Undefined);
		}
		// Morpho.Watershed: the basins become the blobs of Dst; the number of basins
		public static int alh(bool Connexity8, miriRex.Image* Grd, miriRex.Blobs* Dst, int Noise) {
			var Label = Flood(Grd, Connexity8, Noise, out int Count);
			var Basins = new List<Run>[Count + 1];
			for (int Y = 0; Y < Grd->Height; Y++)
				for (int X = 0; X < Grd->Width; X++)
					if (Label[Y * Grd->Width + X] > 0) (Basins[Label[Y * Grd->Width + X]] = Basins[Label[Y * Grd->Width + X]] ?? new List<Run>()).Add(new Run(Y, X, X + 1));
			ank(Dst);
			for (int k = 1; k <= Count; k++) AppendRuns(Dst, Basins[k], Dst->DefaultClass);
			return Count;
		}
		// Binarize: the basins white, the watershed lines black; else the labels 1.. of the basins in a Gray16 image, 0 on the lines; the number of basins
		public static int alh(bool Connexity8, miriRex.Image* Grd, miriRex.Image* Dst, int Noise, bool Binarize) {
			var Label = Flood(Grd, Connexity8, Noise, out int Count);
			PutGrays(Grd, Dst, Label.Select(L => Binarize ? (L > 0 ? 255.0 : 0) : L).ToArray(), Binarize ? miriRex.PixelTypes.Gray : miriRex.PixelTypes.Gray16);
			return Count;
		}
		// The source with the watershed lines black, each basin replaced by its average when Average; the number of basins
		public static int alh(bool Connexity8, miriRex.Image* Grd, miriRex.Image* Src, miriRex.Image* Dst, int Noise, bool Average) {
			if (Grd->Width != Src->Width || Grd->Height != Src->Height) {
				Raise(miriRex.ErrorCodes.IncompatibleSize, "Morpho::Watershed", "The images differ in size");
				return 0;
			}
			var Label = Flood(Grd, Connexity8, Noise, out int Count).Select(L => (double)L).ToArray();
			var F = Grays(Src);
			PutGrays(Src, Dst, Combine(Label, Average ? RegionMeans(Label, F) : F, (L, V) => L > 0 ? V : 0), miriRex.PixelTypes.Undefined);
			return Count;
		}
		// Morpho.RegionalMaxima: a site per plateau with no brighter neighbor and at least MinGray, brightest first, at most MaxCount (all when not positive)
		public static void ali(int MinGray, int MaxCount, miriRex.Image* Src, miriRex.Path* Dst, bool Connexity8) => Peaks(Src, Dst, Connexity8, true, MinGray, MaxCount);
		// Morpho.RegionalMinima: a site per plateau with no darker neighbor and at most MaxGray, darkest first, at most MaxCount (all when not positive)
		public static void alj(int MaxGray, int MaxCount, miriRex.Image* Src, miriRex.Path* Dst, bool Connexity8) => Peaks(Src, Dst, Connexity8, false, MaxGray, MaxCount);
		// Morpho.GraphSegment: Felzenszwalb and Huttenlocher's merging of the pixel graph, edges weighted by the gray difference after a (2 Filter + 1)^2 mean;
		// two components join when the edge is within the largest inner edge of each plus Step / its size, then those under MinArea join their neighbors;
		// the labels 1.. of the regions in a Gray16 image
		public static void alk(miriRex.Image* Src, miriRex.Image* Dst, int Filter, double Step, int MinArea, bool Connexity8) {
			int W = Src->Width, H = Src->Height;
			var F = Grays(Src);
			var Mean = new miriRex.Morpho();
			akl(&Mean, 2 * Filter + 1, 2 * Filter + 1, 0);
			if (Filter > 0) F = Neighborhood(&Mean, Src, F, false, V => V.Average());
			var Forward = Offsets(Connexity8).Where(D => D.Item2 > 0 || D.Item2 == 0 && D.Item1 > 0).ToArray();
			var Edges = new List<Tuple<double, int, int>>();
			for (int i = 0; i < F.Length; i++)
				foreach (int n in Around(i, W, H, Forward)) Edges.Add(Tuple.Create(Math.Abs(F[i] - F[n]), i, n));
			Edges.Sort();
			var Parent = Enumerable.Range(0, F.Length).ToArray();
			var Size = Enumerable.Repeat(1, F.Length).ToArray();
			var Inner = new double[F.Length];
			int Find(int i) {
				while (Parent[i] != i) i = Parent[i] = Parent[Parent[i]];
				return i;
			}
			for (int Pass = 0; Pass < 2; Pass++)
				foreach (var E in Edges) {
					int A = Find(E.Item2), B = Find(E.Item3);
					if (A == B || (Pass == 0 ? E.Item1 > Math.Min(Inner[A] + Step / Size[A], Inner[B] + Step / Size[B]) : Size[A] >= MinArea && Size[B] >= MinArea)) continue;
					Parent[B] = A;
					Size[A] += Size[B];
					Inner[A] = E.Item1;
				}
			var Labels = new Dictionary<int, int>();
			PutGrays(Src, Dst, Enumerable.Range(0, F.Length).Select(i => {
				int Root = Find(i);
				if (!Labels.ContainsKey(Root)) Labels[Root] = Labels.Count + 1;
				return (double)Labels[Root];
			}).ToArray(), miriRex.PixelTypes.Gray16);
		}
		// Morpho.AverageRegions: the regions are the pixels of the same nonzero mask value; the pixels at 0 keep their source value
		public static void all(miriRex.Image* Msk, miriRex.Image* Src, miriRex.Image* Dst) {
			if (Msk->Width != Src->Width || Msk->Height != Src->Height) {
				Raise(miriRex.ErrorCodes.IncompatibleSize, "Morpho::AverageRegions", "The images differ in size");
				return;
			}
			PutGrays(Src, Dst, RegionMeans(Grays(Msk), Grays(Src)), miriRex.PixelTypes.Undefined);
		}
		// Morpho.Distance: the distance of each pixel to the nearest white (Above) or black pixel, in 4- or 8-connected steps, or Euclidean by the chamfer
		// of the 3 x 3 (Large: 5 x 5) neighborhood; rounded, at most 255, in a Gray image
		public static void alm(miriRex.Image* Src, miriRex.Image* Dst, bool Above, bool Euclidean, bool Connexity8, bool Large) {
			int W = Src->Width, H = Src->Height;
			var D = Grays(Src).Select(V => V >= 128 == Above ? 0 : double.PositiveInfinity).ToArray();
			double Diagonal = Euclidean ? Math.Sqrt(2) : 1, Knight = Math.Sqrt(5);
			var Mask = new List<Tuple<int, int, double>> { Tuple.Create(-1, 0, 1.0), Tuple.Create(0, -1, 1.0) };
			if (Connexity8 || Euclidean) Mask.AddRange(new[] { Tuple.Create(-1, -1, Diagonal), Tuple.Create(1, -1, Diagonal) });
			if (Euclidean && Large) Mask.AddRange(new[] { Tuple.Create(-2, -1, Knight), Tuple.Create(-1, -2, Knight), Tuple.Create(1, -2, Knight), Tuple.Create(2, -1, Knight) });
			for (int Pass = 0; Pass < 2; Pass++)
				for (int k = 0; k < D.Length; k++) {
					int i = Pass == 0 ? k : D.Length - 1 - k, S = Pass == 0 ? 1 : -1, X = i % W, Y = i / W;
					foreach (var M in Mask) {
						int Xn = X + S * M.Item1, Yn = Y + S * M.Item2;
						if (Xn >= 0 && Xn < W && Yn >= 0 && Yn < H) D[i] = Math.Min(D[i], D[Yn * W + Xn] + M.Item3);
					}
				}
			PutGrays(Src, Dst, D.Select(V => Math.Min(255, V)).ToArray(), miriRex.PixelTypes.Gray);
		}
		// Morpho.KillConnect: the white pixels with MinNeighbors to MaxNeighbors white 8-neighbors turn black
		public static void aln(int MinNeighbors, int MaxNeighbors, miriRex.Image* Src, miriRex.Image* Dst) {
			int W = Src->Width, H = Src->Height;
			var F = Grays(Src);
			var Nb = Offsets(true);
			PutGrays(Src, Dst, F.Select((V, i) => {
				int N = Around(i, W, H, Nb).Count(n => F[n] >= 128);
				return V >= 128 && N >= MinNeighbors && N <= MaxNeighbors ? 0 : V;
			}).ToArray(), miriRex.PixelTypes.Undefined);
		}

		// The gray levels of the window of an image, row by row
		static double[] Grays(miriRex.Image* I) {
			var F = new double[I->Width * I->Height];
			for (int Y = 0; Y < I->Height; Y++)
				for (int X = 0; X < I->Width; X++) F[Y * I->Width + X] = GetGray(I, X, Y);
			return F;
		}

		// Stores the gray levels F into Dst, which takes the size of Src and the given pixel type (Undefined: that of Src) unless it is Src
		static void PutGrays(miriRex.Image* Src, miriRex.Image* Dst, double[] F, miriRex.PixelTypes Type) {
			if (Dst != Src) afr(Dst, Src->Width, Src->Height, Type == miriRex.PixelTypes.Undefined ? (miriRex.PixelTypes)Src->Type : Type, null, 0, 0);
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++) SetGray(Dst, X, Y, F[Y * Src->Width + X]);
		}

		static double[] Combine(double[] A, double[] B, Func<double, double, double> Op) => A.Zip(B, Op).ToArray();

		// The values of F within the structuring element around each pixel (reflected for a dilation), leaving out what falls outside the image, reduced by Pick
		static double[] Neighborhood(miriRex.Morpho* Structel, miriRex.Image* Src, double[] F, bool Reflect, Func<List<double>, double> Pick) {
			int W = Src->Width, H = Src->Height, S = Reflect ? -1 : 1;
			var Rows = MorphoRows(Structel);
			var Out = new double[F.Length];
			var V = new List<double>();
			for (int Y = 0; Y < H; Y++)
				for (int X = 0; X < W; X++) {
					V.Clear();
					foreach (var R in Rows) {
						int Yr = Y + S * R.Item1, X0 = X + Math.Min(S * R.Item2, S * R.Item3), X1 = X + Math.Max(S * R.Item2, S * R.Item3);
						if (Yr >= 0 && Yr < H)
							for (int Xr = Math.Max(0, X0); Xr <= Math.Min(W - 1, X1); Xr++) V.Add(F[Yr * W + Xr]);
					}
					Out[Y * W + X] = V.Count > 0 ? Pick(V) : F[Y * W + X];
				}
			return Out;
		}

		static double[] Dilated(miriRex.Morpho* E, miriRex.Image* Src, double[] F) => Neighborhood(E, Src, F, true, V => V.Max());
		static double[] Eroded(miriRex.Morpho* E, miriRex.Image* Src, double[] F) => Neighborhood(E, Src, F, false, V => V.Min());
		static double[] Opened(miriRex.Morpho* E, miriRex.Image* Src, double[] F) => Dilated(E, Src, Eroded(E, Src, F));
		static double[] Closed(miriRex.Morpho* E, miriRex.Image* Src, double[] F) => Eroded(E, Src, Dilated(E, Src, F));

		// F with each pixel of a nonzero mask value replaced by the average of F over the pixels of that value
		static double[] RegionMeans(double[] Msk, double[] F) {
			var Mean = Enumerable.Range(0, F.Length).Where(i => Msk[i] != 0).GroupBy(i => Msk[i]).ToDictionary(G => G.Key, G => G.Average(i => F[i]));
			return F.Select((V, i) => Msk[i] != 0 ? Mean[Msk[i]] : V).ToArray();
		}

		// The 4- or 8-neighbor offsets
		static Tuple<int, int>[] Offsets(bool Connexity8) {
			var Four = new[] { Tuple.Create(1, 0), Tuple.Create(0, -1), Tuple.Create(-1, 0), Tuple.Create(0, 1) };
			return Connexity8 ? Four.Concat(new[] { Tuple.Create(1, -1), Tuple.Create(-1, -1), Tuple.Create(-1, 1), Tuple.Create(1, 1) }).ToArray() : Four;
		}

		// The indices of the neighbors of pixel i inside a W x H image
		static IEnumerable<int> Around(int i, int W, int H, Tuple<int, int>[] Nb) {
			int X = i % W, Y = i / W;
			foreach (var D in Nb)
				if (X + D.Item1 >= 0 && X + D.Item1 < W && Y + D.Item2 >= 0 && Y + D.Item2 < H) yield return i + D.Item2 * W + D.Item1;
		}

		// The plateaus of F with no lower (Maxima: no higher) neighbor, as lists of pixel indices
		static List<List<int>> Extrema(double[] F, int W, int H, Tuple<int, int>[] Nb, bool Maxima) {
			var Seen = new bool[F.Length];
			var Found = new List<List<int>>();
			for (int i = 0; i < F.Length; i++) {
				if (Seen[i]) continue;
				Seen[i] = true;
				var Plateau = new List<int> { i };
				bool Extremum = true;
				for (int k = 0; k < Plateau.Count; k++)
					foreach (int n in Around(Plateau[k], W, H, Nb))
						if (F[n] == F[i] && !Seen[n]) {
							Seen[n] = true;
							Plateau.Add(n);
						} else if (Maxima ? F[n] > F[i] : F[n] < F[i]) Extremum = false;
				if (Extremum) Found.Add(Plateau);
			}
			return Found;
		}

		// One site per regional extremum within the limit (the plateau pixel nearest to its centroid), strongest first
		static void Peaks(miriRex.Image* Src, miriRex.Path* Dst, bool Connexity8, bool Maxima, int Limit, int MaxCount) {
			int W = Src->Width;
			var F = Grays(Src);
			var Found = Extrema(F, W, Src->Height, Offsets(Connexity8), Maxima).Where(P => Maxima ? F[P[0]] >= Limit : F[P[0]] <= Limit).OrderBy(P => Maxima ? -F[P[0]] : F[P[0]]);
			uo(Dst);
			foreach (var P in MaxCount > 0 ? Found.Take(MaxCount) : Found) {
				double Cx = P.Average(i => i % W), Cy = P.Average(i => i / W);
				int Site = P.OrderBy(i => (i % W - Cx) * (i % W - Cx) + (i / W - Cy) * (i / W - Cy)).First();
				up(Dst, Site % W, Site / W);
			}
		}

		// Sequential thinning: each layer deletes, for the north, south, east and west borders in turn, the set pixels whose deletion keeps the topology
		// (Yokoi's 8-connectivity number is 1), end points too unless KeepEnds; at most MaxLayers layers (all when not positive); the number of layers peeled
		static int Thin(bool[] F, int W, int H, int MaxLayers, bool KeepEnds) {
			bool Set(int X, int Y) => X >= 0 && X < W && Y >= 0 && Y < H && F[Y * W + X];
			int[] Dx = { 1, 1, 0, -1, -1, -1, 0, 1 }, Dy = { 0, -1, -1, -1, 0, 1, 1, 1 };
			int Layers = 0;
			for (bool Peeled = true; Peeled && (MaxLayers <= 0 || Layers < MaxLayers); ) {
				Peeled = false;
				foreach (int d in new[] { 2, 6, 0, 4 }) {
					var Border = Enumerable.Range(0, F.Length).Where(i => F[i] && !Set(i % W + Dx[d], i / W + Dy[d])).ToList();
					foreach (int i in Border) {
						var Clear = Enumerable.Range(0, 8).Select(k => !Set(i % W + Dx[k], i / W + Dy[k])).ToArray();
						int Yokoi = 0;
						for (int k = 0; k < 8; k += 2) Yokoi += (Clear[k] ? 1 : 0) - (Clear[k] && Clear[k + 1] && Clear[(k + 2) % 8] ? 1 : 0);
						if (Yokoi != 1 || KeepEnds && Clear.Count(C => !C) == 1) continue;
						F[i] = false;
						Peeled = true;
					}
				}
				if (Peeled) Layers++;
			}
			return Layers;
		}

		// Meyer's flooding of Grd from its regional minima, those shallower than Noise filled up first (h-minima); the basin labels 1.., 0 on the watershed lines
		static int[] Flood(miriRex.Image* Grd, bool Connexity8, int Noise, out int Count) {
			int W = Grd->Width, H = Grd->Height;
			var G = Grays(Grd);
			var Nb = Offsets(Connexity8);
			// Reconstruction by erosion of G + Noise over G: the least, over the paths from any pixel, of the larger of its level + Noise and the highest level crossed
			var R = G.Select(V => V + Math.Max(0, Noise)).ToArray();
			var Queue = new SortedSet<Tuple<double, int>>(Enumerable.Range(0, R.Length).Select(i => Tuple.Create(R[i], i)));
			while (Queue.Count > 0) {
				var P = Queue.Min;
				Queue.Remove(P);
				foreach (int n in Around(P.Item2, W, H, Nb))
					if (Math.Max(P.Item1, G[n]) < R[n]) {
						Queue.Remove(Tuple.Create(R[n], n));
						R[n] = Math.Max(P.Item1, G[n]);
						Queue.Add(Tuple.Create(R[n], n));
					}
			}
			var Label = new int[R.Length];
			Count = 0;
			foreach (var Plateau in Extrema(R, W, H, Nb, false)) {
				Count++;
				foreach (int i in Plateau) Label[i] = Count;
			}
			var Queued = Label.Select(L => L > 0).ToArray();
			var Front = new SortedSet<Tuple<double, int, int>>();
			int Order = 0;
			void Enqueue(int i, double Level) {
				foreach (int n in Around(i, W, H, Nb))
					if (!Queued[n]) {
						Queued[n] = true;
						Front.Add(Tuple.Create(Math.Max(Level, G[n]), Order++, n));
					}
			}
			for (int i = 0; i < Label.Length; i++)
				if (Label[i] > 0) Enqueue(i, G[i]);
			while (Front.Count > 0) {
				var P = Front.Min;
				Front.Remove(P);
				var Labels = Around(P.Item3, W, H, Nb).Select(n => Label[n]).Where(L => L > 0).Distinct().ToList();
				if (Labels.Count > 1) continue;                                        // a watershed line
				Label[P.Item3] = Labels[0];
				Enqueue(P.Item3, P.Item1);
			}
			return Label;
		}
	}
}
