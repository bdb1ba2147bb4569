using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// A blob: its runs in image-window coordinates, sorted by row, then column, and its feature values
		internal class Blob {
			public List<Run> Runs;
			public int Raw;                                                       // its index when it was made
			public bool Selected = true;
			public int* Values;                                                   // one int or float per feature slot, unmanaged so that a feature can be given by address
			public bool[] Computed;
		}

		// The engine's state of a Blobs object: the blobs in their current order, and the types of the user features
		internal class BlobSet {
			public List<Blob> Items = new List<Blob>();
			public List<miriRex.PixelTypes> UserTypes = new List<miriRex.PixelTypes>();
			public bool Connexity8 = true;
			public int Made;
		}

		const int FeatureCount = (int)miriRex.Features.FeatureCount, UserFeatureBase = (int)miriRex.Features.ReservedFeatureCount;
		static readonly int[] IntFeatures = { 0, 1, 3, 4, 6, 8, 18, 21, 22, 23, 30, 31, 32, 33 };
		static IntPtr FeatureNameText;

		static BlobSet BlobState(miriRex.Blobs* This) => State<BlobSet>(&This->State);

		static void Recount(miriRex.Blobs* This) {
			var S = BlobState(This);
			This->NumBlobs = S.Items.Count;
			This->NumSelectedBlobs = S.Items.Count(B => B.Selected);
		}

		// The blobs an index designates: one blob, or All, AllSelected, AllDeselected (-1, -2, -3)
		static List<int> Designated(miriRex.Blobs* This, int Index) {
			var Items = BlobState(This).Items;
			if (Index >= 0) return new List<int> { Index };
			return Enumerable.Range(0, Items.Count).Where(i => Index == -1 || Items[i].Selected == (Index == -2)).ToList();
		}

		// The runs of a blob, or of all the blobs a negative index designates, for Region.BlobAppend
		internal static List<Run> BlobRuns(miriRex.Blobs* This, int Index) =>
			Designated(This, Index).SelectMany(i => BlobState(This).Items[i].Runs).ToList();

		// Makes a blob of runs, sorted and merged, and appends it
		internal static void AppendRuns(miriRex.Blobs* This, List<Run> Runs, int Class) {
			var S = BlobState(This);
			var R = new miriRex.Region();
			SetRuns(&R, Runs);
			var B = new Blob { Runs = new List<Run>(RegionRuns(&R)), Raw = S.Made++ };
			FreeState(&R.Window);
			Allocate(S, B);
			SetValue(S, B, 0, Class);
			S.Items.Add(B);
			Recount(This);
		}

		// Gives a blob room for all the feature slots, keeping its values
		static void Allocate(BlobSet S, Blob B) {
			int Slots = FeatureCount + S.UserTypes.Count;
			var Values = (int*)@new((uint)(4 * Slots));
			var Computed = new bool[Slots];
			if (B.Values != null) {
				System.Buffer.MemoryCopy(B.Values, Values, 4 * Slots, 4 * B.Computed.Length);
				Array.Copy(B.Computed, Computed, B.Computed.Length);
				delete(B.Values);
			}
			B.Values = Values;
			B.Computed = Computed;
		}

		static int Slot(miriRex.Features Feature) {
			int F = (int)Feature;
			if (F >= FeatureCount && F < UserFeatureBase) Raise(miriRex.ErrorCodes.OutOfRange, "Blobs::Feature", "Reserved feature " + Feature);
			return F < FeatureCount ? F : F < UserFeatureBase ? 0 : FeatureCount + F - UserFeatureBase;
		}

		static bool IsInt(BlobSet S, int Slot) {
			if (Slot < FeatureCount) return Array.IndexOf(IntFeatures, Slot) >= 0;
			var Type = S.UserTypes[Slot - FeatureCount];
			return Type != miriRex.PixelTypes.Float && Type != miriRex.PixelTypes.Dble;
		}

		static void SetValue(BlobSet S, Blob B, int Slot, double Value) {
			if (IsInt(S, Slot)) B.Values[Slot] = (int)Math.Round(Value);
			else ((float*)B.Values)[Slot] = (float)Value;
			B.Computed[Slot] = true;
		}

		static double GetValue(BlobSet S, Blob B, int Slot) => IsInt(S, Slot) ? B.Values[Slot] : ((float*)B.Values)[Slot];

		// The value of a feature, computed first when it has not been
		static double Value(miriRex.Blobs* This, int Index, miriRex.Features Feature, miriRex.Image* Src) {
			var S = BlobState(This);
			var B = S.Items[Index];
			int F = Slot(Feature);
			if (!B.Computed[F]) ComputeFeature(S, B, F, Src, null);
			return GetValue(S, B, F);
		}

		// Computes the group of features that a feature belongs to; the gray features need Src, the world features a calibration
		static void ComputeFeature(BlobSet S, Blob B, int F, miriRex.Image* Src, miriRex.Geometry* Calibrator) {
			var R = B.Runs;
			if (F == 1) SetValue(S, B, 1, Area(R));
			else if (F == 2) SetValue(S, B, 2, WorldArea(R, Calibrator));
			else if (F >= 3 && F <= 7) {
				ShapeMeasures(R, S.Connexity8, out int Perimeter, out int FullPerimeter, out int Filled);
				var Outline = TraceOutline(R);                                       // circularity of the outline through the pixel centers
				double Length = 0, Twice = 0;
				for (int i = 0; i < Outline.Count; i++) {
					Point P = Outline[i], Q = Outline[(i + 1) % Outline.Count];
					Length += Distance(P, Q);
					Twice += (double)P.X * Q.Y - (double)Q.X * P.Y;
				}
				Store(S, B, 3, Perimeter, FullPerimeter, Length == 0 ? 0 : 2 * Math.PI * Math.Abs(Twice) / (Length * Length), Filled, (double)Area(R) / Filled);
			} else if (F >= 8 && F <= 11) {
				if (!B.Computed[6]) ComputeFeature(S, B, 6, Src, Calibrator);
				var Hull = ConvexHull(Sites(R));
				int Convex = Area(HullRuns(Hull));
				double Length = 0;
				for (int i = 0; i < Hull.Count; i++) Length += Distance(Hull[i], Hull[(i + 1) % Hull.Count]);
				Store(S, B, 8, Convex, Convex / GetValue(S, B, 6), Length, Length / GetValue(S, B, 3));
			} else if (F >= 12 && F <= 17) {
				Moments(R, null, out double Xc, out double Yc, out double Width, out double Height, out double Angle, out double Eccentricity);
				Store(S, B, 12, Xc, Yc, Width, Height, Angle * UnitAngle, Eccentricity);
			} else if (F >= 18 && F <= 23) {
				var Gray = Grays(R, Src);
				double Mass = Gray.Sum(V => (double)V), Mean = Gray.Count == 0 ? 0 : Mass / Gray.Count;
				double Deviation = Gray.Count == 0 ? 0 : Math.Sqrt(Gray.Sum(V => (V - Mean) * (V - Mean)) / Gray.Count);
				Gray.Sort();
				Store(S, B, 18, Mass, Mean, Deviation, Gray.Count == 0 ? 0 : Gray[(Gray.Count - 1) / 2], Gray.Count == 0 ? 0 : Gray[0], Gray.Count == 0 ? 0 : Gray[Gray.Count - 1]);
			} else if (F >= 24 && F <= 29) {
				Moments(R, Src, out double Xc, out double Yc, out double Width, out double Height, out double Angle, out double Eccentricity);
				Store(S, B, 24, Xc, Yc, Width, Height, Angle * UnitAngle, Eccentricity);
			} else if (F >= 30 && F <= 33 || F == 38) {
				var Box = BoundingBox(R);
				Store(S, B, 30, Box.X, Box.Y, Box.Width, Box.Height);
				SetValue(S, B, 38, (double)Box.Height / Box.Width);
			} else if (F >= 34 && F <= 37) {
				double X0 = double.MaxValue, Y0 = double.MaxValue, X1 = double.MinValue, Y1 = double.MinValue;
				foreach (var P in Corners(R)) {
					miriRex.Geometry.ToWorld(Calibrator, P.X, P.Y, out double Wx, out double Wy);
					X0 = Math.Min(X0, Wx); Y0 = Math.Min(Y0, Wy); X1 = Math.Max(X1, Wx); Y1 = Math.Max(Y1, Wy);
				}
				Store(S, B, 34, X0, Y0, X1 - X0, Y1 - Y0);
			} else if (F >= 39 && F <= 50) {
				ObliqueBoxes(R, F >= 45, out double Xc, out double Yc, out double Width, out double Height, out double Angle);
				Store(S, B, F >= 45 ? 45 : 39, Xc, Yc, Width, Height, Angle * UnitAngle, Height / Width);
			}
		}

		static void Store(BlobSet S, Blob B, int First, params double[] Values) {
			for (int i = 0; i < Values.Length; i++) SetValue(S, B, First + i, Values[i]);
		}

		static int Area(List<Run> Runs) => Runs.Sum(R => R.X1 - R.X0);

		static System.Drawing.Rectangle BoundingBox(List<Run> Runs) {
			int X0 = Runs.Min(R => R.X0), X1 = Runs.Max(R => R.X1), Y0 = Runs.Min(R => R.Y), Y1 = Runs.Max(R => R.Y) + 1;
			return new System.Drawing.Rectangle(X0, Y0, X1 - X0, Y1 - Y0);
		}

		// The gray levels of the blob pixels that lie in the image
		static List<int> Grays(List<Run> Runs, miriRex.Image* Src) {
			var Gray = new List<int>();
			foreach (var R in Runs)
				if (R.Y >= 0 && R.Y < Src->Height)
					for (int X = Math.Max(R.X0, 0); X < Math.Min(R.X1, Src->Width); X++) Gray.Add((int)GetGray(Src, X, R.Y));
			return Gray;
		}

		// Center and ellipse of inertia, weighted by the gray levels of Src when given; a pixel center is at (X + 0.5, Y + 0.5)
		static void Moments(List<Run> Runs, miriRex.Image* Src, out double Xc, out double Yc, out double Width, out double Height, out double Angle, out double Eccentricity) {
			double N = 0, Sx = 0, Sy = 0, Sxx = 0, Syy = 0, Sxy = 0;
			foreach (var R in Runs)
				for (int X = R.X0; X < R.X1; X++) {
					double W = 1;
					if (Src != null) W = X >= 0 && X < Src->Width && R.Y >= 0 && R.Y < Src->Height ? GetGray(Src, X, R.Y) : 0;
					double Px = X + 0.5, Py = R.Y + 0.5;
					N += W; Sx += W * Px; Sy += W * Py; Sxx += W * Px * Px; Syy += W * Py * Py; Sxy += W * Px * Py;
				}
			if (N == 0) {                                                           // no weight at all: the plain center
				Moments(Runs, null, out Xc, out Yc, out Width, out Height, out Angle, out Eccentricity);
				return;
			}
			Xc = Sx / N; Yc = Sy / N;
			double Mxx = Sxx / N - Xc * Xc, Myy = Syy / N - Yc * Yc, Mxy = Sxy / N - Xc * Yc;
			double Half = (Mxx + Myy) / 2, Root = Math.Sqrt((Mxx - Myy) * (Mxx - Myy) / 4 + Mxy * Mxy);
			double L1 = Half + Root, L2 = Math.Max(Half - Root, 0);
			Width = 4 * Math.Sqrt(L1);
			Height = 4 * Math.Sqrt(L2);
			Angle = Math.Atan2(2 * Mxy, Mxx - Myy) / 2;
			Eccentricity = L1 > 0 ? Math.Sqrt(1 - L2 / L1) : 0;
		}

		// The area that a calibration gives to the pixels of the runs
		static double WorldArea(List<Run> Runs, miriRex.Geometry* Calibrator) {
			double Area = 0;
			foreach (var R in Runs) {
				double[] X = { R.X0, R.X1, R.X1, R.X0 }, Y = { R.Y, R.Y, R.Y + 1, R.Y + 1 }, Wx = new double[4], Wy = new double[4];
				for (int i = 0; i < 4; i++) miriRex.Geometry.ToWorld(Calibrator, X[i], Y[i], out Wx[i], out Wy[i]);
				double Twice = 0;
				for (int i = 0; i < 4; i++) Twice += Wx[i] * Wy[(i + 1) % 4] - Wx[(i + 1) % 4] * Wy[i];
				Area += Math.Abs(Twice) / 2;
			}
			return Area;
		}

		// A blob painted over its bounding box with a margin of one pixel: 1 blob, 2 outer background, 0 hole
		class BlobMask {
			public int X, Y, Width, Height;
			public byte[] Cells;

			public BlobMask(List<Run> Runs, bool Connexity8) {
				var Box = BoundingBox(Runs);
				X = Box.X - 1; Y = Box.Y - 1; Width = Box.Width + 2; Height = Box.Height + 2;
				Cells = new byte[Width * Height];
				foreach (var R in Runs)
					for (int Px = R.X0; Px < R.X1; Px++) Cells[(R.Y - Y) * Width + Px - X] = 1;
				var Stack = new Stack<int>();                                         // the background outside, 4-connected around an 8-connected blob
				Stack.Push(0);
				Cells[0] = 2;
				while (Stack.Count > 0) {
					int C = Stack.Pop(), Cx = C % Width, Cy = C / Width;
					foreach (var D in Neighbors(!Connexity8)) {
						int Nx = Cx + D.X, Ny = Cy + D.Y;
						if (Nx < 0 || Ny < 0 || Nx >= Width || Ny >= Height || Cells[Ny * Width + Nx] != 0) continue;
						Cells[Ny * Width + Nx] = 2;
						Stack.Push(Ny * Width + Nx);
					}
				}
			}

			// The cell at image-window coordinates; outer background beyond the mask
			public int this[int Px, int Py] => Px < X || Py < Y || Px >= X + Width || Py >= Y + Height ? 2 : Cells[(Py - Y) * Width + Px - X];
		}

		// The eight neighbor steps clockwise from east (y down), or the four of them along the axes
		static readonly Point[] Steps = { new Point(1, 0), new Point(1, 1), new Point(0, 1), new Point(-1, 1), new Point(-1, 0), new Point(-1, -1), new Point(0, -1), new Point(1, -1) };

		static IEnumerable<Point> Neighbors(bool Eight) => Eight ? Steps : Steps.Where((P, i) => i % 2 == 0);

		// Outline pixels have a background neighbor: a 4-neighbor for 8-connected blobs, any neighbor for 4-connected ones;
		// Perimeter counts those next to the outer background, FullPerimeter those next to holes too
		static void ShapeMeasures(List<Run> Runs, bool Connexity8, out int Perimeter, out int FullPerimeter, out int FilledArea) {
			var M = new BlobMask(Runs, Connexity8);
			Perimeter = FullPerimeter = 0;
			FilledArea = M.Cells.Count(C => C != 2);
			foreach (var R in Runs)
				for (int X = R.X0; X < R.X1; X++) {
					bool Outer = false, Any = false;
					foreach (var D in Neighbors(!Connexity8)) {
						int C = M[X + D.X, R.Y + D.Y];
						Outer |= C == 2;
						Any |= C != 1;
					}
					if (Outer) Perimeter++;
					if (Any) FullPerimeter++;
				}
		}

		// The external outline, 8-connected, traced clockwise from the top left pixel (Moore neighbors) until its first step comes again
		static List<Point> TraceOutline(List<Run> Runs) {
			var M = new BlobMask(Runs, true);
			var Start = new Point(Runs[0].X0, Runs[0].Y);
			var Outline = new List<Point> { Start };
			Point C = Start;
			int Back = 4;                                                           // the step from the pixel to the background pixel last seen
			for (int Guard = 4 * Area(Runs) + 8; Guard > 0; Guard--) {
				int k = 1;
				for (; k <= 8; k++)
					if (M[C.X + Steps[(Back + k) % 8].X, C.Y + Steps[(Back + k) % 8].Y] == 1) break;
				if (k > 8) break;                                                   // a lone pixel
				int Step = (Back + k) % 8;
				var Previous = new Point(C.X + Steps[(Step + 7) % 8].X, C.Y + Steps[(Step + 7) % 8].Y);
				var From = C;
				C = new Point(C.X + Steps[Step].X, C.Y + Steps[Step].Y);
				Back = Array.IndexOf(Steps, new Point(Previous.X - C.X, Previous.Y - C.Y));
				if (From == Start && Outline.Count > 1 && C == Outline[1]) {              // the first step again: the outline is closed
					Outline.RemoveAt(Outline.Count - 1);
					break;
				}
				Outline.Add(C);
			}
			return Outline;
		}

		// The first and last pixel of each run, and the four corners of the pixels at both ends
		static List<Point> Sites(List<Run> Runs) => Runs.SelectMany(R => new[] { new Point(R.X0, R.Y), new Point(R.X1 - 1, R.Y) }).ToList();

		static List<Point> Corners(List<Run> Runs) =>
			Runs.SelectMany(R => new[] { new Point(R.X0, R.Y), new Point(R.X1, R.Y), new Point(R.X0, R.Y + 1), new Point(R.X1, R.Y + 1) }).ToList();

		// The convex hull by the monotone chain rule, without collinear points
		static List<Point> ConvexHull(List<Point> Points) {
			var P = Points.Distinct().OrderBy(Q => Q.X).ThenBy(Q => Q.Y).ToList();
			if (P.Count < 3) return P;
			var H = new Point[2 * P.Count];
			int k = 0;
			for (int i = 0; i < P.Count; i++) {
				while (k >= 2 && Cross(H[k - 2], H[k - 1], P[i]) <= 0) k--;
				H[k++] = P[i];
			}
			for (int i = P.Count - 2, Lower = k + 1; i >= 0; i--) {
				while (k >= Lower && Cross(H[k - 2], H[k - 1], P[i]) <= 0) k--;
				H[k++] = P[i];
			}
			return H.Take(k - 1).ToList();
		}

		static long Cross(Point O, Point A, Point B) => (long)(A.X - O.X) * (B.Y - O.Y) - (long)(A.Y - O.Y) * (B.X - O.X);

		static double Distance(Point A, Point B) => Math.Sqrt((double)(A.X - B.X) * (A.X - B.X) + (double)(A.Y - B.Y) * (A.Y - B.Y));

		// The pixels whose sites lie in a convex polygon, row by row
		static List<Run> HullRuns(List<Point> Hull) {
			var Runs = new List<Run>();
			for (int Y = Hull.Min(P => P.Y), Bottom = Hull.Max(P => P.Y); Y <= Bottom; Y++) {
				double Lo = double.MaxValue, Hi = double.MinValue;
				for (int i = 0; i < Hull.Count; i++) {
					Point A = Hull[i], B = Hull[(i + 1) % Hull.Count];
					if (Y < Math.Min(A.Y, B.Y) || Y > Math.Max(A.Y, B.Y)) continue;
					double X0 = A.Y == B.Y ? Math.Min(A.X, B.X) : A.X + (double)(Y - A.Y) * (B.X - A.X) / (B.Y - A.Y);
					double X1 = A.Y == B.Y ? Math.Max(A.X, B.X) : X0;
					Lo = Math.Min(Lo, X0);
					Hi = Math.Max(Hi, X1);
				}
				Runs.Add(new Run(Y, (int)Math.Ceiling(Lo - 1e-9), (int)Math.Floor(Hi + 1e-9) + 1));
			}
			return Runs;
		}

		// The Feret box (the narrowest, along an edge of the hull) or the diametral box (along the longest chord)
		static void ObliqueBoxes(List<Run> Runs, bool Diametral, out double Xc, out double Yc, out double Width, out double Height, out double Angle) {
			var Hull = ConvexHull(Corners(Runs));
			var Directions = new List<double>();
			if (Diametral) {
				double Longest = -1, Best = 0;
				for (int i = 0; i < Hull.Count; i++)
					for (int j = i + 1; j < Hull.Count; j++)
						if (Distance(Hull[i], Hull[j]) > Longest) {
							Longest = Distance(Hull[i], Hull[j]);
							Best = Math.Atan2(Hull[j].Y - Hull[i].Y, Hull[j].X - Hull[i].X);
						}
				Directions.Add(Best);
			} else
				for (int i = 0; i < Hull.Count; i++)
					Directions.Add(Math.Atan2(Hull[(i + 1) % Hull.Count].Y - Hull[i].Y, Hull[(i + 1) % Hull.Count].X - Hull[i].X));
			Xc = Yc = Width = Angle = 0;
			Height = double.MaxValue;
			foreach (double A in Directions) {
				ObliqueBox(Hull, A, out double X, out double Y, out double Along, out double Across);
				if (Across >= Height) continue;
				Xc = X; Yc = Y; Width = Along; Height = Across; Angle = A;
			}
			if (Height > Width) {
				double T = Width; Width = Height; Height = T;
				Angle += Math.PI / 2;
			}
			while (Angle > Math.PI / 2) Angle -= Math.PI;
			while (Angle <= -Math.PI / 2) Angle += Math.PI;
		}

		// The box of points along a direction: its center, length along and breadth across
		static void ObliqueBox(List<Point> Points, double Angle, out double Xc, out double Yc, out double Along, out double Across) {
			double C = Math.Cos(Angle), S = Math.Sin(Angle);
			double U0 = Points.Min(P => P.X * C + P.Y * S), U1 = Points.Max(P => P.X * C + P.Y * S);
			double V0 = Points.Min(P => -P.X * S + P.Y * C), V1 = Points.Max(P => -P.X * S + P.Y * C);
			double U = (U0 + U1) / 2, V = (V0 + V1) / 2;
			Xc = U * C - V * S;
			Yc = U * S + V * C;
			Along = U1 - U0;
			Across = V1 - V0;
		}

		// Labels the runs of the pixels of the classes that Class gives (-1: background), within Mask when given,
		// and keeps as blobs the connected ones whose area is in range
		static void SegmentBlobs(miriRex.Blobs* This, miriRex.Region* Mask, miriRex.Image* Src, Func<int, int, int> Class, bool Connexity8, int MinimumArea, int MaximumArea) {
			ank(This);
			BlobState(This).Connexity8 = Connexity8;
			var Runs = new List<Run>();
			var Classes = new List<int>();
			for (int Y = 0; Y < Src->Height; Y++)
				foreach (var Span in Spans(Mask, Src, Y))
					for (int X = Span.X0; X < Span.X1; ) {
						int C = Class(X, Y), X0 = X;
						while (++X < Span.X1 && Class(X, Y) == C) { }
						if (C < 0) continue;
						Runs.Add(new Run(Y, X0, X));
						Classes.Add(C);
					}
			foreach (var Group in Connect(Runs, Classes, Connexity8)) {
				var Blob = Group.Select(i => Runs[i]).ToList();
				int A = Area(Blob);
				if (A >= MinimumArea && A <= MaximumArea) AppendRuns(This, Blob, This->DefaultClass + Classes[Group[0]]);
			}
		}

		// The pixels of a row of the image, within the mask when given
		static IEnumerable<Run> Spans(miriRex.Region* Mask, miriRex.Image* Src, int Y) =>
			(Mask == null ? new List<Run> { new Run(Y, 0, Src->Width) } : RegionRuns(Mask).Where(R => R.Y == Y))
				.Select(R => new Run(Y, Math.Max(R.X0, 0), Math.Min(R.X1, Src->Width))).Where(R => R.X0 < R.X1);

		// Groups the runs (sorted by row, then column) that touch on adjacent rows and share a class; the groups come in raster order
		static List<List<int>> Connect(List<Run> Runs, List<int> Classes, bool Connexity8) {
			var Parent = Enumerable.Range(0, Runs.Count).ToList();
			int Touch = Connexity8 ? 1 : 0, PreviousStart = 0, PreviousEnd = 0;
			for (int Start = 0, End; Start < Runs.Count; PreviousStart = Start, PreviousEnd = End, Start = End) {
				for (End = Start; End < Runs.Count && Runs[End].Y == Runs[Start].Y; End++) { }
				if (PreviousEnd > PreviousStart && Runs[PreviousStart].Y == Runs[Start].Y - 1)
					for (int i = Start, j = PreviousStart; i < End; i++)
						for (int k = j; k < PreviousEnd && Runs[k].X0 < Runs[i].X1 + Touch; k++)
							if (Runs[k].X1 + Touch <= Runs[i].X0) j = k + 1;
							else if (Classes[k] == Classes[i]) Parent[Root(Parent, i)] = Root(Parent, k);
			}
			var Groups = new Dictionary<int, List<int>>();
			var Ordered = new List<List<int>>();
			for (int i = 0; i < Runs.Count; i++) {
				int Top = Root(Parent, i);
				if (!Groups.TryGetValue(Top, out var Group)) {
					Groups[Top] = Group = new List<int>();
					Ordered.Add(Group);
				}
				Group.Add(i);
			}
			return Ordered;
		}

		static int Root(List<int> Parent, int i) {
			while (Parent[i] != i) i = Parent[i] = Parent[Parent[i]];
			return i;
		}

		// The threshold that best separates the gray levels in two classes (largest variance between them)
		static int BestThreshold(miriRex.Region* Mask, miriRex.Image* Src) {
			var Count = new SortedDictionary<int, double>();
			for (int Y = 0; Y < Src->Height; Y++)
				foreach (var Span in Spans(Mask, Src, Y))
					for (int X = Span.X0; X < Span.X1; X++) {
						int V = (int)GetGray(Src, X, Y);
						Count[V] = Count.TryGetValue(V, out double N) ? N + 1 : 1;
					}
			double Total = Count.Values.Sum(), Sum = Count.Sum(P => P.Key * P.Value), N0 = 0, S0 = 0, Best = -1;
			int Threshold = Count.Count == 0 ? 0 : Count.Keys.First();
			foreach (var P in Count) {
				if (N0 > 0 && N0 < Total) {
					double M0 = S0 / N0, M1 = (Sum - S0) / (Total - N0), Between = N0 * (Total - N0) * (M0 - M1) * (M0 - M1);
					if (Between > Best) { Best = Between; Threshold = P.Key; }
				}
				N0 += P.Value;
				S0 += P.Key * P.Value;
			}
			return Threshold;
		}

		// Uniform thresholding: the pixels at or above the threshold, or below it
		static Func<int, int, int> Uniform(miriRex.Image* Src, int Threshold, bool Above) => (X, Y) => (GetGray(Src, X, Y) >= Threshold) == Above ? 0 : -1;

		// Blobs..ctor
		public static miriRex.Blobs* alq(miriRex.Blobs* This) {
			*This = default;
			return This;
		}

		// Blobs.Segment: automatic threshold, the threshold given, midway of two colors, adaptive, double thresholding, each within a mask or not
		public static int alr(miriRex.Blobs* This, miriRex.Image* Src, bool Above, bool Connexity8, int MinimumArea, int MaximumArea) =>
			alr(This, null, Src, Above, Connexity8, MinimumArea, MaximumArea);

		public static int alr(miriRex.Blobs* This, miriRex.Region* Mask, miriRex.Image* Src, bool Above, bool Connexity8, int MinimumArea, int MaximumArea) =>
			alr(This, BestThreshold(Mask, Src), Mask, Src, Above, Connexity8, MinimumArea, MaximumArea);

		public static int alr(miriRex.Blobs* This, int Threshold, miriRex.Image* Src, bool Above, bool Connexity8, int MinimumArea, int MaximumArea) =>
			alr(This, Threshold, null, Src, Above, Connexity8, MinimumArea, MaximumArea);

		public static int alr(miriRex.Blobs* This, int Threshold, miriRex.Region* Mask, miriRex.Image* Src, bool Above, bool Connexity8, int MinimumArea, int MaximumArea) {
			SegmentBlobs(This, Mask, Src, Uniform(Src, Threshold, Above), Connexity8, MinimumArea, MaximumArea);
			return Threshold;
		}

		public static void alr(miriRex.Blobs* This, miriRex.Image* Src, int BelowThreshold, int AboveThreshold, bool Connexity8, int MinimumArea, int MaximumArea, bool SameClass) =>
			alr(This, null, Src, BelowThreshold, AboveThreshold, Connexity8, MinimumArea, MaximumArea, SameClass);

		public static void alr(miriRex.Blobs* This, int Size, int Noise, miriRex.Image* Src, bool Above, bool Connexity8, int MinimumArea, int MaximumArea) =>
			alr(This, Size, Noise, null, Src, Above, Connexity8, MinimumArea, MaximumArea);

		// Double thresholding: the dark pixels (below the first threshold) and the light ones (at or above the second) make blobs
		// of two classes, or of one class when SameClass
		public static void alr(miriRex.Blobs* This, miriRex.Region* Mask, miriRex.Image* Src, int BelowThreshold, int AboveThreshold, bool Connexity8, int MinimumArea, int MaximumArea, bool SameClass) =>
			SegmentBlobs(This, Mask, Src, (X, Y) => {
				double V = GetGray(Src, X, Y);
				return V < BelowThreshold ? 0 : V >= AboveThreshold ? (SameClass ? 0 : 1) : -1;
			}, Connexity8, MinimumArea, MaximumArea);

		public static void alr(miriRex.Blobs* This, byte Background, byte Foreground, miriRex.Region* Mask, miriRex.Image* Src, bool Above, bool Connexity8, int MinimumArea, int MaximumArea) =>
			alr(This, (Background + Foreground + 1) / 2, Mask, Src, Above, Connexity8, MinimumArea, MaximumArea);

		// Adaptive thresholding: a pixel is compared with the mean of the Size x Size pixels around it, offset by Noise
		public static void alr(miriRex.Blobs* This, int Size, int Noise, miriRex.Region* Mask, miriRex.Image* Src, bool Above, bool Connexity8, int MinimumArea, int MaximumArea) {
			int W = Src->Width, H = Src->Height;
			var Sum = new double[(W + 1) * (H + 1)];
			for (int Y = 0; Y < H; Y++)
				for (int X = 0; X < W; X++)
					Sum[(Y + 1) * (W + 1) + X + 1] = GetGray(Src, X, Y) + Sum[Y * (W + 1) + X + 1] + Sum[(Y + 1) * (W + 1) + X] - Sum[Y * (W + 1) + X];
			SegmentBlobs(This, Mask, Src, (X, Y) => {
				int X0 = Math.Max(X - Size / 2, 0), Y0 = Math.Max(Y - Size / 2, 0), X1 = Math.Min(X0 + Size, W), Y1 = Math.Min(Y0 + Size, H);
				double Mean = (Sum[Y1 * (W + 1) + X1] - Sum[Y0 * (W + 1) + X1] - Sum[Y1 * (W + 1) + X0] + Sum[Y0 * (W + 1) + X0]) / ((X1 - X0) * (Y1 - Y0));
				return (Above ? GetGray(Src, X, Y) > Mean + Noise : GetGray(Src, X, Y) < Mean - Noise) ? 0 : -1;
			}, Connexity8, MinimumArea, MaximumArea);
		}

		// Blobs.Area
		public static int als(miriRex.Blobs* This, int Index) => Area(BlobState(This).Items[Index].Runs);

		// Blobs.WorldArea
		public static double alt(miriRex.Blobs* This, int Index) => alt(This, null, Index);

		public static double alt(miriRex.Blobs* This, miriRex.Geometry* Calibrator, int Index) => WorldArea(BlobState(This).Items[Index].Runs, Calibrator);

		// Blobs.FilledArea
		public static int alu(miriRex.Blobs* This, int Index) {
			ShapeMeasures(BlobState(This).Items[Index].Runs, BlobState(This).Connexity8, out int Perimeter, out int FullPerimeter, out int Filled);
			return Filled;
		}

		// Blobs.ConvexArea
		public static int alv(miriRex.Blobs* This, int Index) => Area(HullRuns(ConvexHull(Sites(BlobState(This).Items[Index].Runs))));

		// Blobs.Border
		public static bool alz(miriRex.Blobs* This, int Index, miriRex.Image* Src) {
			var Box = BoundingBox(BlobState(This).Items[Index].Runs);
			return Box.Left <= 0 || Box.Top <= 0 || Box.Right >= Src->Width || Box.Bottom >= Src->Height;
		}

		// Blobs.Perimeter
		public static int ame(miriRex.Blobs* This, int Index, bool Connexity8) {
			ShapeMeasures(BlobState(This).Items[Index].Runs, Connexity8, out int Perimeter, out int FullPerimeter, out int Filled);
			return Perimeter;
		}

		// Blobs.FullPerimeter
		public static int amf(miriRex.Blobs* This, int Index, bool Connexity8) {
			ShapeMeasures(BlobState(This).Items[Index].Runs, Connexity8, out int Perimeter, out int FullPerimeter, out int Filled);
			return FullPerimeter;
		}

		// How much of the blob lies in the window or region, against the blob and the window or region areas
		static miriRex.RangeMode Relation(int Common, int BlobArea, int OtherArea) =>
			Common == BlobArea ? miriRex.RangeMode.Inside : Common == 0 ? miriRex.RangeMode.Outside : Common == OtherArea ? miriRex.RangeMode.Over : miriRex.RangeMode.Onside;

		// Whether a relation meets a range: Onside asks for any overlap
		static bool Meets(int Common, int BlobArea, int OtherArea, miriRex.RangeMode Range) {
			switch (Range) {
				case miriRex.RangeMode.Inside: return Common == BlobArea;
				case miriRex.RangeMode.Outside: return Common == 0;
				case miriRex.RangeMode.Over: return Common == OtherArea;
				default: return Common > 0;
			}
		}

		// The pixels two sorted run lists share
		static int Common(List<Run> A, List<Run> B) {
			int Count = 0, j = 0;
			foreach (var R in A) {
				while (j < B.Count && (B[j].Y < R.Y || B[j].Y == R.Y && B[j].X1 <= R.X0)) j++;
				for (int k = j; k < B.Count && B[k].Y == R.Y && B[k].X0 < R.X1; k++) Count += Math.Min(R.X1, B[k].X1) - Math.Max(R.X0, B[k].X0);
			}
			return Count;
		}

		static List<Run> WindowRuns(int X, int Y, int Width, int Height) => Enumerable.Range(Y, Math.Max(Height, 0)).Select(Row => new Run(Row, X, X + Width)).ToList();

		// Blobs.WindowBlob
		public static int amg(miriRex.Blobs* This, int Index, int X, int Y, int Width, int Height) {
			var Runs = BlobState(This).Items[Index].Runs;
			return (int)Relation(Common(Runs, WindowRuns(X, Y, Width, Height)), Area(Runs), Width * Height);
		}

		// Blobs.RegionBlob
		public static int amh(miriRex.Blobs* This, int Index, miriRex.Region* Src) {
			var Runs = BlobState(This).Items[Index].Runs;
			return (int)Relation(Common(Runs, RegionRuns(Src)), Area(Runs), aac(Src));
		}

		// Blobs.Median
		public static int amk(miriRex.Blobs* This, int Index, miriRex.Image* Src) {
			var Gray = Grays(BlobState(This).Items[Index].Runs, Src);
			Gray.Sort();
			return Gray.Count == 0 ? 0 : Gray[(Gray.Count - 1) / 2];
		}

		// Blobs.Minimum
		public static int aml(miriRex.Blobs* This, int Index, miriRex.Image* Src) => Grays(BlobState(This).Items[Index].Runs, Src).DefaultIfEmpty().Min();

		// Blobs.Maximum
		public static int amm(miriRex.Blobs* This, int Index, miriRex.Image* Src) => Grays(BlobState(This).Items[Index].Runs, Src).DefaultIfEmpty().Max();

		// Blobs.Mass
		public static int amn(miriRex.Blobs* This, int Index, miriRex.Image* Src) => Grays(BlobState(This).Items[Index].Runs, Src).Sum();

		// Blobs.PixelHistogram: one bin per gray level (three components for a color image), accumulated unless Clear
		public static void amq(miriRex.Blobs* This, int Index, miriRex.Image* Src, miriRex.Histogram* Dst, bool Clear) =>
			CountRuns(Dst, Src, BlobRuns(This, Index), Clear, "Blobs::PixelHistogram");

		// Blobs.Outline: the outline pixels of each blob, one blob after the other
		public static void amr(miriRex.Blobs* This, int Index, miriRex.Image* Src, miriRex.Path* Dst) {
			uo(Dst);
			foreach (int i in Designated(This, Index))
				foreach (var P in TraceOutline(BlobState(This).Items[i].Runs)) up(Dst, P.X, P.Y);
			Dst->Closed = true;
		}

		// Blobs.ConvexHull: the hull of the pixels of the blob(s)
		public static void ams(miriRex.Blobs* This, int Index, miriRex.Image* Src, miriRex.Path* Dst) {
			uo(Dst);
			foreach (var P in ConvexHull(Sites(BlobRuns(This, Index)))) up(Dst, P.X, P.Y);
			Dst->Closed = true;
		}

		// Blobs.Evaluate: computes the feature again, for a calibration when given (else the simple calibration)
		public static void amt(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) => amt(This, null, Feature, Src, Index);

		public static void amt(miriRex.Blobs* This, miriRex.Geometry* Calibrator, miriRex.Features Feature, miriRex.Image* Src, int Index) {
			var S = BlobState(This);
			foreach (int i in Designated(This, Index)) ComputeFeature(S, S.Items[i], Slot(Feature), Src, Calibrator);
		}

		// Changes the selection state of the blobs by whether they meet a test
		static void Select(miriRex.Blobs* This, Func<int, bool> Test, miriRex.SelectionMode Mode) {
			var Items = BlobState(This).Items;
			for (int i = 0; i < Items.Count; i++) {
				bool Meets = Test(i);
				switch (Mode) {
					case miriRex.SelectionMode.Add: if (Meets) Items[i].Selected = true; break;
					case miriRex.SelectionMode.Remove: if (Meets) Items[i].Selected = false; break;
					case miriRex.SelectionMode.Select: Items[i].Selected = Meets; break;
					case miriRex.SelectionMode.Deselect: Items[i].Selected = !Meets; break;
				}
			}
			Recount(This);
		}

		// Blobs.ByFeatureSelect: Inside the bounds (inclusive), or Outside
		public static void amu(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, float Minimum, float Maximum, miriRex.SelectionMode Selection, miriRex.RangeMode Range) =>
			Select(This, i => {
				double V = Value(This, i, Feature, Src);
				return (V >= Minimum && V <= Maximum) == (Range != miriRex.RangeMode.Outside);
			}, Selection);

		public static void amu(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Minimum, int Maximum, miriRex.SelectionMode Selection, miriRex.RangeMode Range) =>
			amu(This, Feature, Src, (float)Minimum, (float)Maximum, Selection, Range);

		// Blobs.BorderSelect: the blobs that touch the image edges, or have a pixel next to one out of the region
		public static void amv(miriRex.Blobs* This, miriRex.Image* Src, miriRex.SelectionMode Selection) => Select(This, i => alz(This, i, Src), Selection);

		public static void amv(miriRex.Blobs* This, miriRex.Region* Src, bool Connexity8, miriRex.SelectionMode Selection) {
			var Rows = RegionRuns(Src).ToLookup(R => R.Y);
			Func<int, int, bool> In = (X, Y) => Rows[Y].Any(R => X >= R.X0 && X < R.X1);
			Select(This, i => BlobState(This).Items[i].Runs.Any(R => Enumerable.Range(R.X0, R.X1 - R.X0).Any(X => Neighbors(Connexity8).Any(D => !In(X + D.X, R.Y + D.Y)))), Selection);
		}

		// Blobs.BoxInWindowSelect
		public static void amw(miriRex.Blobs* This, int X, int Y, int Width, int Height, miriRex.SelectionMode Selection, miriRex.RangeMode Range) =>
			Select(This, i => {
				var Box = BoundingBox(BlobState(This).Items[i].Runs);
				var Shared = System.Drawing.Rectangle.Intersect(Box, new System.Drawing.Rectangle(X, Y, Width, Height));
				return Meets(Shared.Width * Shared.Height, Box.Width * Box.Height, Width * Height, Range);
			}, Selection);

		// Blobs.BlobInWindowSelect
		public static void amx(miriRex.Blobs* This, int X, int Y, int Width, int Height, miriRex.SelectionMode Selection, miriRex.RangeMode Range) {
			var Window = WindowRuns(X, Y, Width, Height);
			Select(This, i => Meets(Common(BlobState(This).Items[i].Runs, Window), als(This, i), Width * Height, Range), Selection);
		}

		// Blobs.BlobInRegionSelect
		public static void amy(miriRex.Blobs* This, miriRex.Region* Src, miriRex.SelectionMode Selection, miriRex.RangeMode Range) =>
			Select(This, i => Meets(Common(BlobState(This).Items[i].Runs, RegionRuns(Src)), als(This, i), aac(Src), Range), Selection);

		// Blobs.ByFeatureFirst: the selected blob with the smallest value (or the largest), -1 when none is selected
		public static int amz(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, bool Increasing) {
			int First = -1;
			double Best = 0;
			foreach (int i in Designated(This, -2)) {
				double V = Value(This, i, Feature, Src);
				if (First < 0 || (Increasing ? V < Best : V > Best)) { First = i; Best = V; }
			}
			return First;
		}

		// Blobs.ByFeatureSort: the selected blobs come first, in the order of the feature, the others after them
		public static void ana(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, bool Increasing) {
			var Items = BlobState(This).Items;
			var Selected = Designated(This, -2).Select(i => new { Blob = Items[i], Value = Value(This, i, Feature, Src) });
			var Sorted = (Increasing ? Selected.OrderBy(P => P.Value) : Selected.OrderByDescending(P => P.Value)).Select(P => P.Blob).ToList();
			Sorted.AddRange(Items.Where(B => !B.Selected));
			Items.Clear();
			Items.AddRange(Sorted);
		}

		// Blobs.Convexify
		public static void anb(miriRex.Blobs* This, int Index) {
			var S = BlobState(This);
			foreach (int i in Designated(This, Index)) {
				var B = S.Items[i];
				B.Runs = HullRuns(ConvexHull(Sites(B.Runs)));
				for (int F = 1; F < FeatureCount; F++) B.Computed[F] = false;
			}
		}

		// Blobs.AppendUserFeature: its identifier follows the reserved ones
		public static int anc(miriRex.Blobs* This, miriRex.PixelTypes Type) {
			var S = BlobState(This);
			S.UserTypes.Add(Type);
			foreach (var B in S.Items) Allocate(S, B);
			return UserFeatureBase + S.UserTypes.Count - 1;
		}

		// Blobs.Type
		public static int ane(miriRex.Blobs* This, miriRex.Features Feature) =>
			(int)(IsInt(BlobState(This), Slot(Feature)) ? miriRex.PixelTypes.Int : miriRex.PixelTypes.Float);

		// Blobs.UnicodeName
		public static sbyte* anf(miriRex.Blobs* This, miriRex.Features Feature) => AsciiCopy(ref FeatureNameText, FeatureName(Slot(Feature)));

		// The names of the features in the order of their declaration, where each comes before the groups that share its value
		static readonly string[] FeatureNames = typeof(miriRex.Features).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Take(FeatureCount).Select(F => F.Name.Substring(4)).ToArray();

		static string FeatureName(int Slot) => Slot < FeatureCount ? FeatureNames[Slot] : "User" + (Slot - FeatureCount);

		// Blobs.IsComputed
		public static bool ang(miriRex.Blobs* This, int Index, miriRex.Features Feature) => BlobState(This).Items[Index].Computed[Slot(Feature)];

		// The place of a feature value; a shape feature is computed first, one that the engine does not compute (the matching
		// ones, the user's) counts as computed once given
		static int* FeatureValue(miriRex.Blobs* This, int Index, miriRex.Features Feature) {
			var S = BlobState(This);
			var B = S.Items[Index];
			int F = Slot(Feature);
			if (!B.Computed[F] && (F == 1 || F >= 3 && F < 18 || F >= 30 && F < 34 || F >= 38 && F <= 50)) ComputeFeature(S, B, F, null, null);
			if (F > 50) B.Computed[F] = true;
			return B.Values + F;
		}

		// Blobs.IntFeature
		public static int* anh(miriRex.Blobs* This, int Index, miriRex.Features Feature) => FeatureValue(This, Index, Feature);

		// Blobs.FloatFeature
		public static float* ani(miriRex.Blobs* This, int Index, miriRex.Features Feature) => (float*)FeatureValue(This, Index, Feature);

		// Blobs.StraightIndex
		public static int anj(miriRex.Blobs* This, int Index) => BlobState(This).Items[Index].Raw;

		// Blobs.ClearBlobs
		public static void ank(miriRex.Blobs* This) {
			var S = BlobState(This);
			foreach (var B in S.Items) delete(B.Values);
			S.Items.Clear();
			S.Made = 0;
			Recount(This);
		}

		// Blobs.AppendBlob: the whole region as one blob when Merge, else one blob per connected part of it
		public static void anl(miriRex.Blobs* This, miriRex.Region* Src, bool Merge) {
			var Runs = new List<Run>(RegionRuns(Src));
			foreach (var Group in Merge ? new List<List<int>> { Enumerable.Range(0, Runs.Count).ToList() } : Connect(Runs, Runs.Select(R => 0).ToList(), BlobState(This).Connexity8))
				AppendRuns(This, Group.Select(i => Runs[i]).ToList(), This->DefaultClass);
		}

		// AppendBlob from other blobs: one blob of them all when Merge, else a copy of each, with its class
		public static void anl(miriRex.Blobs* This, miriRex.Blobs* Src, int Index, bool Merge) {
			var From = BlobState(Src);
			var Chosen = Designated(Src, Index).Select(i => From.Items[i]).ToList();
			if (Merge && Chosen.Count > 0)
				AppendRuns(This, Chosen.SelectMany(B => B.Runs).ToList(), Chosen[0].Values[0]);
			else
				foreach (var B in Chosen) AppendRuns(This, new List<Run>(B.Runs), B.Values[0]);
		}

		// The values of a feature over the designated blobs
		static List<double> Values(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) =>
			Designated(This, Index).Select(i => Value(This, i, Feature, Src)).ToList();

		// Blobs.FeatureAverage: the sum unless Average
		public static double anm(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index, bool Average) {
			var V = Values(This, Feature, Src, Index);
			return V.Count == 0 ? 0 : Average ? V.Average() : V.Sum();
		}

		// Blobs.FeatureDeviation
		public static double ann(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) {
			var V = Values(This, Feature, Src, Index);
			if (V.Count == 0) return 0;
			double Mean = V.Average();
			return Math.Sqrt(V.Sum(X => (X - Mean) * (X - Mean)) / V.Count);
		}

		// Blobs.FeatureMinimum
		public static double ano(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) => Values(This, Feature, Src, Index).DefaultIfEmpty().Min();

		// Blobs.FeatureMaximum
		public static double anp(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) => Values(This, Feature, Src, Index).DefaultIfEmpty().Max();

		// Blobs.FeatureQuantile: Percent from 0 to 100
		public static double anq(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, double Percent, int Index) {
			var V = Values(This, Feature, Src, Index);
			V.Sort();
			return V.Count == 0 ? 0 : V[(int)Math.Round(Math.Max(0, Math.Min(100, Percent)) / 100 * (V.Count - 1))];
		}

		// Blobs.FeatureMode: the most frequent value, the smallest of equally frequent ones
		public static double ans(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) =>
			Values(This, Feature, Src, Index).GroupBy(V => V).OrderByDescending(G => G.Count()).ThenBy(G => G.Key).Select(G => G.Key).FirstOrDefault();

		// Blobs.FeatureMinimumIndex
		public static int ant(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) {
			var Indices = Designated(This, Index);
			return Indices.Count == 0 ? -1 : Indices.OrderBy(i => Value(This, i, Feature, Src)).First();
		}

		// Blobs.FeatureMaximumIndex
		public static int anu(miriRex.Blobs* This, miriRex.Features Feature, miriRex.Image* Src, int Index) {
			var Indices = Designated(This, Index);
			return Indices.Count == 0 ? -1 : Indices.OrderByDescending(i => Value(This, i, Feature, Src)).First();
		}

		// Blobs.DrawBlob: its pixels in the line color, with its index and/or class at its center
		public static void anv(miriRex.Blobs* This, int Index, bool Label, bool Class) {
			foreach (int i in Designated(This, Index)) {
				DrawRuns(BlobState(This).Items[i].Runs, LineColor);
				if (Label || Class)
					DrawText(Value(This, i, miriRex.Features.BlobCenterX, null), Value(This, i, miriRex.Features.BlobCenterY, null),
						Label && Class ? i + ":" + BlobState(This).Items[i].Values[0] : Label ? i.ToString() : BlobState(This).Items[i].Values[0].ToString());
			}
		}

		// Blobs.DrawBox
		public static void anw(miriRex.Blobs* This, int Index, bool Centers) {
			foreach (int i in Designated(This, Index)) {
				var Bounds = BoundingBox(BlobState(This).Items[i].Runs);
				Box(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
				if (Centers) Cross(Bounds.X + Bounds.Width / 2.0, Bounds.Y + Bounds.Height / 2.0, 2 * HandleSize);
			}
		}

		// Blobs.DrawTiltedBox
		public static void anx(miriRex.Blobs* This, double Angle, int Index, bool Centers) {
			foreach (int i in Designated(This, Index)) {
				ObliqueBox(Corners(BlobState(This).Items[i].Runs), Angle * AngleUnit, out double Xc, out double Yc, out double Along, out double Across);
				Rectangle(Xc, Yc, Along, Across, Angle);
				if (Centers) Cross(Xc, Yc, 2 * HandleSize);
			}
		}

		// Blobs.DrawCenter
		public static void any(miriRex.Blobs* This, int Index) {
			foreach (int i in Designated(This, Index))
				Cross(Value(This, i, miriRex.Features.BlobCenterX, null), Value(This, i, miriRex.Features.BlobCenterY, null), 2 * HandleSize);
		}

		// An ellipse, or a box, given by the five features from First: center, width, height and angle (in the unit of UnitAngle)
		static void DrawShape(miriRex.Blobs* This, int Index, miriRex.Features First, miriRex.Image* Src, bool Round, bool Centers) {
			var V = Enumerable.Range(0, 5).Select(k => Value(This, Index, First + k, Src)).ToArray();
			double Angle = V[4] / UnitAngle / AngleUnit;
			if (Round) Ellipse(V[0], V[1], V[2], V[3], Angle);
			else Rectangle(V[0], V[1], V[2], V[3], Angle);
			if (Centers) Cross(V[0], V[1], 2 * HandleSize);
		}

		// Blobs.DrawEllipse
		public static void anz(miriRex.Blobs* This, int Index, bool Centers) {
			foreach (int i in Designated(This, Index)) DrawShape(This, i, miriRex.Features.BlobCenterX, null, true, Centers);
		}

		// Blobs.DrawHull
		public static void aoa(miriRex.Blobs* This, int Index) {
			foreach (int i in Designated(This, Index)) DrawSites(ConvexHull(Sites(BlobState(This).Items[i].Runs)));
		}

		// A closed polygon through the centers of the pixels, or the pixel itself when it is alone
		static void DrawSites(List<Point> Sites) {
			if (Sites.Count == 1) Box(Sites[0].X, Sites[0].Y, 1, 1);
			else Polyline(Sites.Select(P => Device(P.X + 0.5, P.Y + 0.5)).ToArray(), true, 0);
		}

		// Blobs.DrawCentroid
		public static void aob(miriRex.Blobs* This, miriRex.Image* Src, int Index) {
			foreach (int i in Designated(This, Index))
				Cross(Value(This, i, miriRex.Features.BlobCentroidX, Src), Value(This, i, miriRex.Features.BlobCentroidY, Src), 2 * HandleSize);
		}

		// Blobs.DrawEllipsoid
		public static void aoc(miriRex.Blobs* This, miriRex.Image* Src, int Index, bool Centers) {
			foreach (int i in Designated(This, Index)) {
				Moments(BlobState(This).Items[i].Runs, Src, out double Xc, out double Yc, out double Width, out double Height, out double Angle, out double Eccentricity);
				Ellipse(Xc, Yc, Width, Height, Angle / AngleUnit);
				if (Centers) Cross(Xc, Yc, 2 * HandleSize);
			}
		}

		// Blobs.DrawFeretBox
		public static void aod(miriRex.Blobs* This, int Index, bool Centers) {
			foreach (int i in Designated(This, Index)) DrawShape(This, i, miriRex.Features.BlobFeretCenterX, null, false, Centers);
		}

		// Blobs.DrawDiametralBox
		public static void aoe(miriRex.Blobs* This, int Index, bool Centers) {
			foreach (int i in Designated(This, Index)) DrawShape(This, i, miriRex.Features.BlobDiametralCenterX, null, false, Centers);
		}

		// Blobs.DrawOutline: with the blob index at its center
		public static void aof(miriRex.Blobs* This, int Index, bool Label) {
			foreach (int i in Designated(This, Index)) {
				DrawSites(TraceOutline(BlobState(This).Items[i].Runs));
				if (Label) DrawText(Value(This, i, miriRex.Features.BlobCenterX, null), Value(This, i, miriRex.Features.BlobCenterY, null), i.ToString());
			}
		}

		// Blobs.HitBlob: the blob under the cursor (device coordinates), -1 when none
		public static int aog(miriRex.Blobs* This, int X, int Y, int Index) {
			int Px = (int)Math.Floor(ToImageX(X)), Py = (int)Math.Floor(ToImageY(Y));
			fd = Designated(This, Index).Where(i => BlobState(This).Items[i].Runs.Any(R => R.Y == Py && Px >= R.X0 && Px < R.X1)).DefaultIfEmpty(-1).First();
			return fd;
		}

		// Blobs.NumBlobRuns
		public static int aoi(miriRex.Blobs* This, int Index) => BlobState(This).Items[Index].Runs.Count;

		// Blobs.ToImage: Const is a gray level, or a color 0xRRGGBB for a color image
		public static void aok(miriRex.Blobs* This, int Index, int Const, miriRex.Image* Dst) {
			foreach (var R in BlobRuns(This, Index))
				if (R.Y >= 0 && R.Y < Dst->Height)
					for (int X = Math.Max(R.X0, 0); X < Math.Min(R.X1, Dst->Width); X++)
						if (IsColor(Dst->Type)) SetColor(Dst, X, R.Y, Const & 255, Const >> 8 & 255, Const >> 16 & 255, 255);
						else SetGray(Dst, X, R.Y, Const);
		}

		// Blobs.WhichFeature
		public static int aol(miriRex.Blobs* This, int Index) => Index < FeatureCount ? Index : UserFeatureBase + Index - FeatureCount;

		// Blobs.CopyToClipboard: a row of feature names, then a row per blob; all the computed features unless one is given
		public static void aom(miriRex.Blobs* This, int FeatureColumn, int SampleRow) {
			var S = BlobState(This);
			var Rows = Designated(This, SampleRow);
			var Columns = FeatureColumn >= 0 ? new List<int> { Slot((miriRex.Features)FeatureColumn) }
				: Enumerable.Range(0, FeatureCount + S.UserTypes.Count).Where(F => Rows.Any(i => S.Items[i].Computed[F])).ToList();
			var Text = new StringBuilder("Blob");
			foreach (int F in Columns) Text.Append('\t').Append(FeatureName(F));
			foreach (int i in Rows) {
				Text.Append(Environment.NewLine).Append(i);
				foreach (int F in Columns) Text.Append('\t').Append(S.Items[i].Computed[F] ? GetValue(S, S.Items[i], F).ToString() : "");
			}
			Clipboard.SetText(Text.ToString());
		}

		// Blobs.HitBlobIndex
		public static int fd = -1;

		// Blobs.ReleaseNative
		public static void ha(miriRex.Blobs* This) {
			ank(This);
			FreeState(&This->State);
		}
	}
}
