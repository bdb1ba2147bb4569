using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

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

		// Region.Follow: the outer outline of the first 8-connected part of the region, by Moore neighbour tracing
		public static void aab(miriRex.Region* This, miriRex.Path* Outline) {
			uo(Outline);
			Outline->Closed = true;
			var Runs = RegionRuns(This);
			if (Runs.Count == 0) return;
			var Rows = Runs.ToLookup(R => R.Y);
			Func<int, int, bool> Inside = (X, Y) => Rows[Y].Any(R => R.X0 <= X && X < R.X1);
			int[] Dx = { 1, 1, 0, -1, -1, -1, 0, 1 }, Dy = { 0, -1, -1, -1, 0, 1, 1, 1 };  // counterclockwise from east
			var Sites = new List<Point> { new Point(Runs[0].X0, Runs[0].Y) };
			for (int Dir = 7; ; ) {
				var At = Sites[Sites.Count - 1];
				int First = (Dir + (Dir % 2 == 0 ? 7 : 6)) % 8, k = 0;
				while (k < 8 && !Inside(At.X + Dx[(First + k) % 8], At.Y + Dy[(First + k) % 8])) k++;
				if (k == 8) break;                                                   // a single pixel
				Dir = (First + k) % 8;
				var Next = new Point(At.X + Dx[Dir], At.Y + Dy[Dir]);
				if (Sites.Count >= 2 && Next == Sites[1] && At == Sites[0]) {
					Sites.RemoveAt(Sites.Count - 1);
					break;
				}
				Sites.Add(Next);
			}
			foreach (var P in Sites) up(Outline, P.X, P.Y);
		}

		// Region.Read: the text file of Write
		public static void aai(miriRex.Region* This, char* PathName) => ReadRegion(This, new string(PathName));
		public static void aai(miriRex.Region* This, sbyte* PathName) => ReadRegion(This, new string(PathName));
		// Region.Write: a header line, then a line "Y X0 X1" per run
		public static void aaj(miriRex.Region* This, char* PathName) => WriteRegion(This, new string(PathName));
		public static void aaj(miriRex.Region* This, sbyte* PathName) => WriteRegion(This, new string(PathName));

		const string RegionHeader = "miriRex Region";

		static void ReadRegion(miriRex.Region* This, string PathName) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "Region::Read", "Cannot open the file " + PathName);
				return;
			}
			var Lines = File.ReadAllLines(PathName);
			try {
				if (Lines.Length == 0 || Lines[0] != RegionHeader) throw new FormatException();
				SetRuns(This, Lines.Skip(1).Select(L => L.Split(' ')).Select(F => new Run(int.Parse(F[0]), int.Parse(F[1]), int.Parse(F[2]))).ToList());
			}
			catch (Exception E) when (E is FormatException || E is IndexOutOfRangeException) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Region::Read", "Unsupported file format " + PathName);
			}
		}

		static void WriteRegion(miriRex.Region* This, string PathName) {
			try {
				File.WriteAllLines(PathName, new[] { RegionHeader }.Concat(RegionRuns(This).Select(R => R.Y + " " + R.X0 + " " + R.X1)));
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Region::Write", "Cannot write the file " + PathName);
			}
		}

		// Region.Draw: the runs filled in FillColor
		public static void aal(miriRex.Region* This) => DrawRuns(RegionRuns(This), FillColor);

		// Region.DrawOutlines: the pixels of the region next to one outside; 8-connected outlines need a 4-neighbour outside
		public static void aam(miriRex.Region* This, bool Connexity8) {
			var Cross = new miriRex.Morpho();
			akl(&Cross, 3, 3, Connexity8 ? 1 : 0);
			DrawRuns(CombineRuns(RegionRuns(This), Morph(RegionRuns(This), MorphoRows(&Cross), false), (A, B) => A && !B), FillColor);
		}

		// The pixels of the runs, in the given color
		internal static void DrawRuns(List<Run> Runs, miriRex.PredefinedColors Color) =>
			Paint(G => {
				using (var B = new SolidBrush(ToColor(Color)))
					foreach (var R in Runs) {
						var P = Device(R.X0, R.Y);
						G.FillRectangle(B, P.X, P.Y, (float)((R.X1 - R.X0) * Zoom), (float)Zoom);
					}
			}, Color);

		// Region.ToImage: a void image first gets the extent of the region, in gray levels
		public static void aan(miriRex.Region* This, int Const, miriRex.Image* Dst) {
			var Runs = RegionRuns(This);
			if (Dst->Width == 0 || Dst->Height == 0)
				afr(Dst, Runs.Select(R => R.X1).DefaultIfEmpty().Max(), Runs.Select(R => R.Y + 1).DefaultIfEmpty().Max(), miriRex.PixelTypes.Gray, null, 0, 0);
			zz(This, Const, Dst);
		}

		// Region.Binarize: the threshold halfway of the mean grays below and above it (ISODATA)
		public static int zh(miriRex.Region* This, miriRex.Image* Src, bool Above) {
			int Threshold = abh(Src);
			BinarizeRuns(This, Threshold, Src, Above);
			return Threshold;
		}

		// A negative threshold asks for the best one (BestThreshold); the threshold used is returned
		public static int zh(miriRex.Region* This, int Threshold, miriRex.Image* Src, bool Above, int Label) {
			if (Threshold < 0) Threshold = abf(Src);
			BinarizeRuns(This, Threshold, Src, Above);
			return Threshold;
		}

		public static void zh(miriRex.Region* This, byte Background, byte Foreground, miriRex.Image* Src, bool Above, int Label) =>
			BinarizeRuns(This, (Background + Foreground + 1) / 2, Src, Above);

		// The pixels of the image window at or above the threshold (Above), else below it; the runs of a region carry no Label
		static void BinarizeRuns(miriRex.Region* This, int Threshold, miriRex.Image* Src, bool Above) {
			var Runs = new List<Run>();
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++)
					if (GetGray(Src, X, Y) >= Threshold == Above) Runs.Add(new Run(Y, X, X + 1));
			SetRuns(This, Runs);
		}

		// Region.ImageAppend: the image window, which is the frame when there is none
		public static void zj(miriRex.Region* This, miriRex.Image* Src, int Label) => AppendRuns(This, RectangleRuns(0, 0, Src->Width, Src->Height));

		// Region.RegionAppend
		public static void zk(miriRex.Region* This, miriRex.Region* Src) => AppendRuns(This, RegionRuns(Src));

		// Region.BlobAppend
		public static void zl(miriRex.Region* This, miriRex.Blobs* Src, int BlobIndex) => AppendRuns(This, BlobRuns(Src, BlobIndex));

		// Region.PathAppend: the pixels inside the polygon of the sites (even-odd rule at the pixel centers) and on its sides
		public static void zm(miriRex.Region* This, miriRex.Path* Src, int Label) => AppendRuns(This, PolygonRuns(Src));

		static List<Run> PolygonRuns(miriRex.Path* Src) {
			short* S = (short*)wb(Src);
			int N = Src->Length;
			var Runs = new List<Run>();
			for (int i = 0; i < N; i++) {
				int Xa = S[2 * i], Ya = S[2 * i + 1], Xb = S[2 * ((i + 1) % N)], Yb = S[2 * ((i + 1) % N) + 1], Steps = Math.Max(1, Math.Max(Math.Abs(Xb - Xa), Math.Abs(Yb - Ya)));
				for (int t = 0; t <= Steps; t++) {
					int X = Xa + (int)Math.Round((double)(Xb - Xa) * t / Steps);
					Runs.Add(new Run(Ya + (int)Math.Round((double)(Yb - Ya) * t / Steps), X, X + 1));
				}
			}
			foreach (int Y in Runs.Select(R => R.Y).Distinct().ToList()) {
				var Crossings = new List<double>();
				for (int i = 0; i < N; i++) {
					double Xa = S[2 * i], Ya = S[2 * i + 1], Xb = S[2 * ((i + 1) % N)], Yb = S[2 * ((i + 1) % N) + 1];
					if (Ya <= Y != Yb <= Y) Crossings.Add(Xa + (Y - Ya) * (Xb - Xa) / (Yb - Ya));
				}
				Crossings.Sort();
				for (int k = 0; k + 1 < Crossings.Count; k += 2)
					Runs.Add(new Run(Y, (int)Math.Ceiling(Crossings[k]), (int)Math.Floor(Crossings[k + 1]) + 1));
			}
			return Runs;
		}

		// Region.QuadAppend: the pixels whose centers lie in the zone
		public static void zn(miriRex.Region* This, miriRex.Quad* Src, int Label) {
			var Outline = new List<PointD>();
			for (int i = 0; i <= 64; i++) {
				Outline.Add(QuadPoint(Src, Src->W * i / 64, 0));
				Outline.Add(QuadPoint(Src, Src->W * i / 64, Src->H));
			}
			var Runs = new List<Run>();
			for (int Y = (int)Math.Floor(Outline.Min(P => P.Y)); Y <= Outline.Max(P => P.Y); Y++)
				for (int X = (int)Math.Floor(Outline.Min(P => P.X)); X <= Outline.Max(P => P.X); X++) {
					var L = QuadCoordinates(Src, X + 0.5, Y + 0.5);
					if (L.X >= 0 && L.X <= Src->W && L.Y >= 0 && L.Y <= Src->H) Runs.Add(new Run(Y, X, X + 1));
				}
			AppendRuns(This, Runs);
		}

		static void AppendRuns(miriRex.Region* This, IEnumerable<Run> Runs) => SetRuns(This, RegionRuns(This).Concat(Runs).ToList());

		internal static List<Run> RectangleRuns(int X, int Y, int Width, int Height) =>
			Enumerable.Range(Y, Math.Max(0, Height)).Select(Row => new Run(Row, X, X + Width)).ToList();

		// Region.Invert: the rectangle less Src
		public static void zp(miriRex.Region* This, int X, int Y, int Width, int Height, miriRex.Region* Src, int Label) =>
			SetRuns(This, CombineRuns(RectangleRuns(X, Y, Width, Height), RegionRuns(Src), (A, B) => A && !B));

		// Region.Unite
		public static void zq(miriRex.Region* This, miriRex.Region* SrcA, miriRex.Region* SrcB, int Label) =>
			SetRuns(This, CombineRuns(RegionRuns(SrcA), RegionRuns(SrcB), (A, B) => A || B));

		// Region.Intersect
		public static void zr(miriRex.Region* This, miriRex.Region* SrcA, miriRex.Region* SrcB, int Label) =>
			SetRuns(This, CombineRuns(RegionRuns(SrcA), RegionRuns(SrcB), (A, B) => A && B));

		// Region.Subtract
		public static void zs(miriRex.Region* This, miriRex.Region* SrcA, miriRex.Region* SrcB, int Label) =>
			SetRuns(This, CombineRuns(RegionRuns(SrcA), RegionRuns(SrcB), (A, B) => A && !B));

		// Row by row, the stretches between the run ends of A and B whose membership of A and of B Keep accepts
		static List<Run> CombineRuns(List<Run> A, List<Run> B, Func<bool, bool, bool> Keep) {
			var RowsA = A.ToLookup(R => R.Y);
			var RowsB = B.ToLookup(R => R.Y);
			var Result = new List<Run>();
			foreach (int Y in RowsA.Select(G => G.Key).Union(RowsB.Select(G => G.Key))) {
				var Ends = RowsA[Y].Concat(RowsB[Y]).SelectMany(R => new[] { R.X0, R.X1 }).Distinct().OrderBy(X => X).ToList();
				for (int i = 0; i + 1 < Ends.Count; i++)
					if (Keep(RowsA[Y].Any(R => R.X0 <= Ends[i] && Ends[i] < R.X1), RowsB[Y].Any(R => R.X0 <= Ends[i] && Ends[i] < R.X1)))
						Result.Add(new Run(Y, Ends[i], Ends[i + 1]));
			}
			return Result;
		}

		// Region.Containment: Inside when the region lies in Src, Over when it covers Src, Outside when they are disjoint, else Onside
		public static int zt(miriRex.Region* This, miriRex.Region* Src) {
			int Common = CombineRuns(RegionRuns(This), RegionRuns(Src), (A, B) => A && B).Sum(R => R.X1 - R.X0);
			return (int)(Common == aac(This) ? miriRex.RangeMode.Inside : Common == aac(Src) ? miriRex.RangeMode.Over
				: Common == 0 ? miriRex.RangeMode.Outside : miriRex.RangeMode.Onside);
		}

		// Region.Erode: the pixels where the structuring element, centered on them, lies in Src
		public static void zu(miriRex.Region* This, miriRex.Region* Src, miriRex.Morpho* Structel, int Label) =>
			SetRuns(This, Morph(RegionRuns(Src), MorphoRows(Structel), false));

		// Region.Dilate: the pixels the structuring element covers when centered on a pixel of Src
		public static void zv(miriRex.Region* This, miriRex.Region* Src, miriRex.Morpho* Structel, int Label) =>
			SetRuns(This, Morph(RegionRuns(Src), MorphoRows(Structel), true));

		// Region.Gradient: the dilated less the eroded region; ExternalGradient: the dilated less Src; InternalGradient: Src less the eroded
		public static void zw(miriRex.Region* This, miriRex.Region* Src, miriRex.Morpho* Structel, miriRex.GradientTypes Type, int Label) {
			var Rows = MorphoRows(Structel);
			var Outer = Type == miriRex.GradientTypes.InternalGradient ? RegionRuns(Src) : Morph(RegionRuns(Src), Rows, true);
			var Inner = Type == miriRex.GradientTypes.ExternalGradient ? RegionRuns(Src) : Morph(RegionRuns(Src), Rows, false);
			SetRuns(This, CombineRuns(Outer, Inner, (A, B) => A && !B));
		}

		// Dilation: the union of the runs widened by each row of the element; erosion: the intersection of the runs narrowed by each row
		static List<Run> Morph(List<Run> Src, List<Tuple<int, int, int>> Element, bool Dilate) {
			List<Run> Result = null;
			foreach (var E in Element) {
				var Moved = Src.Select(R => Dilate ? new Run(R.Y + E.Item1, R.X0 + E.Item2, R.X1 + E.Item3) : new Run(R.Y - E.Item1, R.X0 - E.Item2, R.X1 - E.Item3)).ToList();
				Result = Result == null ? Moved : CombineRuns(Result, Moved, Dilate ? (Func<bool, bool, bool>)((A, B) => A || B) : (A, B) => A && B);
			}
			return Result ?? new List<Run>();
		}

		// Region.Convexify
		public static void zx(miriRex.Region* This, int Label) {
			var Hull = new miriRex.Path();
			zy(This, &Hull);
			SetRuns(This, PolygonRuns(&Hull));
			mp(&Hull.Handles);
		}

		// Region.ConvexHull: the hull of the pixels, as a closed path of vertices
		public static void zy(miriRex.Region* This, miriRex.Path* Hull) {
			uo(Hull);
			foreach (var P in ConvexHull(RegionRuns(This).SelectMany(R => new[] { new Point(R.X0, R.Y), new Point(R.X1 - 1, R.Y) }).ToList())) up(Hull, P.X, P.Y);
			Hull->Closed = true;
		}

		// Region.Fill: a gray level, or a 0xRRGGBB color in a color image
		public static void zz(miriRex.Region* This, int Value, miriRex.Image* Dst) {
			foreach (var R in RegionRuns(This))
				for (int X = Math.Max(R.X0, 0); R.Y >= 0 && R.Y < Dst->Height && X < Math.Min(R.X1, Dst->Width); X++)
					if (IsColor(Dst->Type)) SetColor(Dst, X, R.Y, Value & 255, Value >> 8 & 255, Value >> 16 & 255, 255);
					else SetGray(Dst, X, R.Y, Value);
		}

		// The pixel (X + SrcX, Y + SrcY) of Src goes to (X, Y) of Dst
		public static void zz(miriRex.Region* This, miriRex.Image* Src, miriRex.Image* Dst, int SrcX, int SrcY) {
			foreach (var R in RegionRuns(This))
				for (int X = Math.Max(R.X0, 0); R.Y >= 0 && R.Y < Dst->Height && X < Math.Min(R.X1, Dst->Width); X++) {
					int Xs = X + SrcX, Ys = R.Y + SrcY;
					if (Xs < 0 || Ys < 0 || Xs >= Src->Width || Ys >= Src->Height) continue;
					GetColor(Src, Xs, Ys, out int B, out int G, out int Rd, out int A);
					if (IsColor(Dst->Type)) SetColor(Dst, X, R.Y, B, G, Rd, A);
					else SetGray(Dst, X, R.Y, GetGray(Src, Xs, Ys));
				}
		}
	}
}
