using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using miriRexNET;

namespace miriRex {
	public unsafe partial struct Geometry {
		static double SimpleFactor = 1;                                           // world units per pixel of the simple calibration

		// A mapping of the plane: two polynomials over the terms 1, x, y, xy, x², y², x²y, xy², x²y², over the common
		// denominator 1 + G x + H y, in normalized coordinates (x = (X - Xc) / S on input, U = Uc + T u on output)
		internal sealed class Mapping {
			public double[] U = new double[9], V = new double[9];
			public double G, H, Xc, Yc, S = 1, Uc, Vc, T = 1;

			public void Apply(double X, double Y, out double Wx, out double Wy) {
				double x = (X - Xc) / S, y = (Y - Yc) / S, D = 1 + G * x + H * y, u = 0, v = 0;
				for (int k = 0; k < 9; k++) {
					double B = Term(k, x, y);
					u += U[k] * B;
					v += V[k] * B;
				}
				Wx = Uc + T * u / D;
				Wy = Vc + T * v / D;
			}
		}

		// The engine's state of a geometry: its anchor pairs (source X, Y, destination X, Y) and its mappings both ways
		internal sealed class Calibration {
			public List<double[]> Anchors = new List<double[]>();
			public Mapping Forward, Reverse;
			public double DragX, DragY;
		}

		static Calibration StateOf(Geometry* G) => Module1.State<Calibration>(&G->State);

		static double Term(int k, double x, double y) {
			switch (k) {
				case 0: return 1;
				case 1: return x;
				case 2: return y;
				case 3: return x * y;
				case 4: return x * x;
				case 5: return y * y;
				case 6: return x * x * y;
				case 7: return x * y * y;
				default: return x * x * y * y;
			}
		}

		// Geometry.Affine: Dst keeps its size (that of Src when void); true when no pixel came from outside Src
		public static bool Affine(double TXx, double TXy, double TX, double TYx, double TYy, double TY, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) {
			var Copy = SourceCopy(Src);
			Prepare(Dst, Dst->Width > 0 ? Dst->Width : Src->Width, Dst->Height > 0 ? Dst->Height : Src->Height, Src->Type);
			bool NotClipped = true;
			for (int Y = 0; Y < Dst->Height; Y++)
				for (int X = 0; X < Dst->Width; X++)
					NotClipped &= Resample(&Copy, Dst, X, Y, TXx * X + TXy * Y + TX, TYx * X + TYy * Y + TY, Interpolate);
			Module1.aon(&Copy.Store);
			return NotClipped;
		}

		// Geometry.CalibrateTarget: the dots (or the squares of a chessboard) become anchors at their grid positions
		public static void CalibrateTarget(miriRex.Geometry* This, miriRex.RegistrationModels Model, miriRex.Image* Src, double GridStep, bool WhiteOnBlack, bool Chessboard, double OriginColumn, double OriginRow) {
			int W = Src->Width, H = Src->Height;
			double Min = double.MaxValue, Max = double.MinValue;
			for (int Y = 0; Y < H; Y++)
				for (int X = 0; X < W; X++) {
					double V = Module1.GetGray(Src, X, Y);
					Min = Math.Min(Min, V);
					Max = Math.Max(Max, V);
				}
			double Threshold = (Min + Max) / 2;
			var Seen = new bool[W * H];
			var Spots = new List<double[]>();
			var Stack = new Stack<int>();
			for (int Start = 0; Start < W * H; Start++) {
				bool Light = Module1.GetGray(Src, Start % W, Start / W) > Threshold;
				if (Seen[Start] || !Chessboard && Light != WhiteOnBlack) continue;
				double Sx = 0, Sy = 0, Area = 0;
				bool Border = false;
				Seen[Start] = true;
				Stack.Push(Start);
				while (Stack.Count > 0) {                                             // the 4-connected spot of the same class
					int P = Stack.Pop(), X = P % W, Y = P / W;
					Sx += X + 0.5; Sy += Y + 0.5; Area++;
					Border |= X == 0 || Y == 0 || X == W - 1 || Y == H - 1;
					foreach (int Q in new[] { X > 0 ? P - 1 : -1, X < W - 1 ? P + 1 : -1, Y > 0 ? P - W : -1, Y < H - 1 ? P + W : -1 })
						if (Q >= 0 && !Seen[Q] && Module1.GetGray(Src, Q % W, Q / W) > Threshold == Light) {
							Seen[Q] = true;
							Stack.Push(Q);
						}
				}
				if (!Border) Spots.Add(new[] { Sx / Area, Sy / Area, Area });
			}
			var Areas = Spots.ConvertAll(S => S[2]);
			Areas.Sort();
			double Median = Areas.Count > 0 ? Areas[Areas.Count / 2] : 0;
			Spots.RemoveAll(S => S[2] < Median / 2 || S[2] > Median * 2);        // the background and the noise are no grid spots
			var Cells = GridCells(Spots);
			var State = StateOf(This);
			State.Anchors.Clear();
			for (int i = 0; i < Spots.Count; i++)
				if (Cells[i] != null)
					State.Anchors.Add(new[] { Spots[i][0], Spots[i][1], (Cells[i][0] - OriginColumn) * GridStep, (Cells[i][1] - OriginRow) * GridStep });
			This->NumAnchors = State.Anchors.Count;
			ModelFit(This, Model, Src);
		}

		// The column and row of each spot, walking the lattice from the spot nearest to the middle; null when off the lattice
		static int[][] GridCells(List<double[]> Spots) {
			var Cells = new int[Spots.Count][];
			if (Spots.Count < 2) return Cells;
			double Mx = 0, My = 0;
			foreach (var S in Spots) { Mx += S[0] / Spots.Count; My += S[1] / Spots.Count; }
			int Seed = Nearest(Spots, Mx, My, double.MaxValue, -1);
			int First = Nearest(Spots, Spots[Seed][0], Spots[Seed][1], double.MaxValue, Seed);
			double Ax = Spots[First][0] - Spots[Seed][0], Ay = Spots[First][1] - Spots[Seed][1], Bx = 0, By = 0, Best = double.MaxValue;
			for (int i = 0; i < Spots.Count; i++) {                                    // the second step: the nearest spot off the first direction
				double Dx = Spots[i][0] - Spots[Seed][0], Dy = Spots[i][1] - Spots[Seed][1], D = Dx * Dx + Dy * Dy;
				if (i != Seed && D < Best && Math.Abs(Ax * Dy - Ay * Dx) > 0.5 * Math.Sqrt(D * (Ax * Ax + Ay * Ay))) {
					Best = D; Bx = Dx; By = Dy;
				}
			}
			if (Math.Abs(Ax) < Math.Abs(Bx)) { double T = Ax; Ax = Bx; Bx = T; T = Ay; Ay = By; By = T; }
			if (Ax < 0) { Ax = -Ax; Ay = -Ay; }
			if (By < 0) { Bx = -Bx; By = -By; }
			var Queue = new Queue<double[]>();                                         // spot, column, row, local steps
			Cells[Seed] = new[] { 0, 0 };
			Queue.Enqueue(new double[] { Seed, 0, 0, Ax, Ay, Bx, By });
			while (Queue.Count > 0) {
				var C = Queue.Dequeue();
				int P = (int)C[0];
				for (int Side = 0; Side < 4; Side++) {
					double Sign = Side % 2 == 0 ? 1 : -1, Sx = Sign * C[Side < 2 ? 3 : 5], Sy = Sign * C[Side < 2 ? 4 : 6];
					int Q = Nearest(Spots, Spots[P][0] + Sx, Spots[P][1] + Sy, 0.3 * Math.Sqrt(Sx * Sx + Sy * Sy), -1);
					if (Q < 0 || Cells[Q] != null) continue;
					Cells[Q] = new[] { (int)C[1] + (Side < 2 ? (int)Sign : 0), (int)C[2] + (Side < 2 ? 0 : (int)Sign) };
					var Next = new double[] { Q, Cells[Q][0], Cells[Q][1], C[3], C[4], C[5], C[6] };
					Next[Side < 2 ? 3 : 5] = Sign * (Spots[Q][0] - Spots[P][0]);          // the steps follow the distortion
					Next[Side < 2 ? 4 : 6] = Sign * (Spots[Q][1] - Spots[P][1]);
					Queue.Enqueue(Next);
				}
			}
			int MinColumn = int.MaxValue, MinRow = int.MaxValue;
			foreach (var C in Cells)
				if (C != null) { MinColumn = Math.Min(MinColumn, C[0]); MinRow = Math.Min(MinRow, C[1]); }
			foreach (var C in Cells)
				if (C != null) { C[0] -= MinColumn; C[1] -= MinRow; }
			return Cells;
		}

		// The spot nearest to (X, Y) within Reach, other than Except; -1 when none
		static int Nearest(List<double[]> Spots, double X, double Y, double Reach, int Except) {
			int Found = -1;
			for (int i = 0; i < Spots.Count; i++) {
				double D = Math.Sqrt((Spots[i][0] - X) * (Spots[i][0] - X) + (Spots[i][1] - Y) * (Spots[i][1] - Y));
				if (i != Except && D <= Reach) {
					Reach = D;
					Found = i;
				}
			}
			return Found;
		}

		// Geometry.Clear
		public static void Clear(miriRex.Geometry* This) {
			StateOf(This).Anchors.Clear();
			This->NumAnchors = 0;
		}

		// Geometry..ctor
		public static miriRex.Geometry* Create() => (Geometry*)Module1.@new((uint)sizeof(Geometry));

		// Geometry.DownSample: Filter averages the source pixels that each destination pixel covers
		public static void DownSample(int Width, int Height, miriRex.Image* Src, miriRex.Image* Dst, bool Filter) {
			var Copy = SourceCopy(Src);
			Prepare(Dst, Width, Height, Src->Type);
			double Sx = (double)Copy.Width / Width, Sy = (double)Copy.Height / Height;
			int Bytes = Module1.PixelBits((PixelTypes)Copy.Type) / 8;
			for (int Y = 0; Y < Height; Y++)
				for (int X = 0; X < Width; X++) {
					if (!Filter) {
						Resample(&Copy, Dst, X, Y, (X + 0.5) * Sx - 0.5, (Y + 0.5) * Sy - 0.5, false);
						continue;
					}
					int X0 = (int)(X * Sx), Y0 = (int)(Y * Sy), X1 = Math.Max(X0 + 1, (int)((X + 1) * Sx)), Y1 = Math.Max(Y0 + 1, (int)((Y + 1) * Sy));
					double Count = (X1 - X0) * (Y1 - Y0);
					if (ByteChannels(Copy.Type))
						for (int c = 0; c < Bytes; c++) {
							double Sum = 0;
							for (int j = Y0; j < Y1; j++)
								for (int i = X0; i < X1; i++) Sum += Copy.Buffer[j * Copy.Pitch + i * Bytes + c];
							Dst->Buffer[Y * Dst->Pitch + X * Bytes + c] = (byte)Math.Round(Sum / Count);
						}
					else {
						double Sum = 0;
						for (int j = Y0; j < Y1; j++)
							for (int i = X0; i < X1; i++) Sum += Module1.GetGray(&Copy, i, j);
						Module1.SetGray(Dst, X, Y, Sum / Count);
					}
				}
			Module1.aon(&Copy.Store);
		}

		// Geometry.Drag: the anchor follows the cursor
		public static void Drag(miriRex.Geometry* This, int CursorX, int CursorY, bool DstAnchors) =>
			Drag(This, CursorX, CursorY, double.NegativeInfinity, double.PositiveInfinity, double.PositiveInfinity, DstAnchors);

		// Within Width x Height
		public static void Drag(miriRex.Geometry* This, int CursorX, int CursorY, int Width, int Height, bool DstAnchors) =>
			Drag(This, CursorX, CursorY, 0, Width, Height, DstAnchors);

		static void Drag(Geometry* This, int CursorX, int CursorY, double Low, double Width, double Height, bool DstAnchors) {
			var State = StateOf(This);
			if (This->Handle == (int)DraggingHandles.NoHandle || This->AnchorIndex >= State.Anchors.Count) return;
			double X = Module1.CursorImageX(CursorX), Y = Module1.CursorImageY(CursorY);
			var A = State.Anchors[This->AnchorIndex];
			int At = DstAnchors ? 2 : 0;
			A[At] = Math.Max(Low, Math.Min(Width, A[At] + X - State.DragX));
			A[At + 1] = Math.Max(Low, Math.Min(Height, A[At + 1] + Y - State.DragY));
			State.DragX = X;
			State.DragY = Y;
		}

		// Geometry.DrawAnchors: a cross per anchor, and the axes of the world frame from its origin
		public static void DrawAnchors(miriRex.Geometry* This, bool Handles, bool DstAnchors, int Size, bool Origin) {
			foreach (var A in StateOf(This).Anchors) {
				double X = A[DstAnchors ? 2 : 0], Y = A[DstAnchors ? 3 : 1];
				Module1.Cross(X, Y, Size);
				if (Handles) Module1.Handle(X, Y, false, Module1.HandleWidth);
			}
			if (!Origin) return;
			double Ox = 0, Oy = 0, Ux = 1, Uy = 0, Vx = 0, Vy = 1;
			if (!DstAnchors) {
				ToImage(This, 0, 0, out Ox, out Oy);
				ToImage(This, 1, 0, out Ux, out Uy);
				ToImage(This, 0, 1, out Vx, out Vy);
				Ux -= Ox; Uy -= Oy; Vx -= Ox; Vy -= Oy;
			}
			double Lu = 4 * Size / Math.Sqrt(Ux * Ux + Uy * Uy), Lv = 4 * Size / Math.Sqrt(Vx * Vx + Vy * Vy);
			Module1.Line(Ox, Oy, Ox + Ux * Lu, Oy + Uy * Lu, 1);
			Module1.Line(Ox, Oy, Ox + Vx * Lv, Oy + Vy * Lv, 1);
		}

		// Geometry.Flip
		public static void Flip(miriRex.Image* Src, miriRex.Image* Dst) => Remap(Src, Dst, 2);

		// Geometry.HitHandle: AllHandle over an anchor, which becomes the AnchorIndex
		public static int HitHandle(miriRex.Geometry* This, int CursorX, int CursorY, bool DstAnchors) {
			var State = StateOf(This);
			double X = Module1.CursorImageX(CursorX), Y = Module1.CursorImageY(CursorY), Reach = Module1.HandleReach;
			This->Handle = (int)DraggingHandles.NoHandle;
			for (int i = 0; i < State.Anchors.Count; i++) {
				double Distance = Math.Max(Math.Abs(State.Anchors[i][DstAnchors ? 2 : 0] - X), Math.Abs(State.Anchors[i][DstAnchors ? 3 : 1] - Y));
				if (Distance <= Reach) {
					Reach = Distance;
					This->AnchorIndex = i;
					This->Handle = (int)DraggingHandles.AllHandle;
				}
			}
			State.DragX = X;
			State.DragY = Y;
			return This->Handle;
		}

		// Geometry.Mirror
		public static void Mirror(miriRex.Image* Src, miriRex.Image* Dst) => Remap(Src, Dst, 1);

		// Geometry.ModelFit: the direct mapping takes the source anchors to the destination anchors, the reverse one back
		public static void ModelFit(miriRex.Geometry* This, miriRex.RegistrationModels Model, miriRex.Image* Src) {
			var State = StateOf(This);
			var Forward = Fit(Model, State.Anchors, 0, 2);
			var Reverse = Fit(Model, State.Anchors, 2, 0);
			if (Forward == null || Reverse == null) {
				Module1.Raise(ErrorCodes.CannotPerform, "Geometry::ModelFit", "Too few or aligned anchor points for the model");
				return;
			}
			State.Forward = Forward;
			State.Reverse = Reverse;
			This->Model = (int)Model;
		}

		// Least squares fit of a model taking the anchor points at From to those at To; null when they do not determine it
		static Mapping Fit(RegistrationModels Model, List<double[]> Anchors, int From, int To) {
			var M = new Mapping();
			int N = Anchors.Count;
			if (N == 0) return null;
			double Mx = 0, My = 0, Mu = 0, Mv = 0;
			foreach (var A in Anchors) { Mx += A[From] / N; My += A[From + 1] / N; Mu += A[To] / N; Mv += A[To + 1] / N; }
			switch (Model) {
				case RegistrationModels.Translation:
					M.U[0] = Mu - Mx; M.U[1] = 1;
					M.V[0] = Mv - My; M.V[2] = 1;
					return M;
				case RegistrationModels.Scaling: {
					double Sxx = 0, Sxu = 0, Syy = 0, Syv = 0;
					foreach (var A in Anchors) {
						Sxx += (A[From] - Mx) * (A[From] - Mx); Sxu += (A[From] - Mx) * (A[To] - Mu);
						Syy += (A[From + 1] - My) * (A[From + 1] - My); Syv += (A[From + 1] - My) * (A[To + 1] - Mv);
					}
					if (Sxx == 0 || Syy == 0) return null;
					M.U[1] = Sxu / Sxx; M.U[0] = Mu - M.U[1] * Mx;
					M.V[2] = Syv / Syy; M.V[0] = Mv - M.V[2] * My;
					return M;
				}
				case RegistrationModels.Rotation: case RegistrationModels.Mirroring:
				case RegistrationModels.Similarity: case RegistrationModels.Reflection: {
					// u = P x - R y, v = R x + P y about the centroids, y reversed for the mirrored models
					double Sign = Model == RegistrationModels.Mirroring || Model == RegistrationModels.Reflection ? -1 : 1, Sa = 0, Sb = 0, Sq = 0;
					foreach (var A in Anchors) {
						double Dx = A[From] - Mx, Dy = Sign * (A[From + 1] - My), Du = A[To] - Mu, Dv = A[To + 1] - Mv;
						Sa += Dx * Du + Dy * Dv; Sb += Dx * Dv - Dy * Du; Sq += Dx * Dx + Dy * Dy;
					}
					if (Sq == 0) return null;
					double P = Sa / Sq, R = Sb / Sq, L = Math.Sqrt(P * P + R * R);
					if (Model == RegistrationModels.Rotation || Model == RegistrationModels.Mirroring) { P /= L; R /= L; }
					M.U[1] = P; M.U[2] = -R * Sign; M.U[0] = Mu - P * Mx - M.U[2] * My;
					M.V[1] = R; M.V[2] = P * Sign; M.V[0] = Mv - R * Mx - M.V[2] * My;
					return M;
				}
			}
			// The other models are linear in their coefficients (times the denominator), solved in normalized coordinates
			int Terms = Model == RegistrationModels.Affinity || Model == RegistrationModels.Perspective ? 3
				: Model == RegistrationModels.Quadratic || Model == RegistrationModels.General ? 6 : 9;
			bool Rational = Model == RegistrationModels.Perspective || Model == RegistrationModels.General || Model == RegistrationModels.Rational;
			double Sp = 0, St = 0;
			foreach (var A in Anchors) {
				Sp += ((A[From] - Mx) * (A[From] - Mx) + (A[From + 1] - My) * (A[From + 1] - My)) / N;
				St += ((A[To] - Mu) * (A[To] - Mu) + (A[To + 1] - Mv) * (A[To + 1] - Mv)) / N;
			}
			if (Sp == 0 || St == 0) return null;
			M.Xc = Mx; M.Yc = My; M.S = Math.Sqrt(Sp); M.Uc = Mu; M.Vc = Mv; M.T = Math.Sqrt(St);
			int K = 2 * Terms + (Rational ? 2 : 0);
			var Normal = new double[K, K + 1];
			var Row = new double[K + 1];
			foreach (var A in Anchors) {
				double x = (A[From] - Mx) / M.S, y = (A[From + 1] - My) / M.S, u = (A[To] - Mu) / M.T, v = (A[To + 1] - Mv) / M.T;
				for (int Axis = 0; Axis < 2; Axis++) {                                // one equation for u, one for v
					double w = Axis == 0 ? u : v;
					Array.Clear(Row, 0, K + 1);
					for (int k = 0; k < Terms; k++) Row[Axis * Terms + k] = Term(k, x, y);
					if (Rational) { Row[2 * Terms] = -w * x; Row[2 * Terms + 1] = -w * y; }
					Row[K] = w;
					for (int i = 0; i < K; i++)
						for (int j = 0; j <= K; j++) Normal[i, j] += Row[i] * Row[j];
				}
			}
			var Solution = Solve(Normal, K);
			if (Solution == null) return null;
			for (int k = 0; k < Terms; k++) { M.U[k] = Solution[k]; M.V[k] = Solution[Terms + k]; }
			if (Rational) { M.G = Solution[2 * Terms]; M.H = Solution[2 * Terms + 1]; }
			return M;
		}

		// Gaussian elimination with partial pivoting of a K x (K + 1) augmented system; null when singular
		static double[] Solve(double[,] A, int K) {
			for (int c = 0; c < K; c++) {
				int Pivot = c;
				for (int r = c + 1; r < K; r++) if (Math.Abs(A[r, c]) > Math.Abs(A[Pivot, c])) Pivot = r;
				if (Math.Abs(A[Pivot, c]) < 1e-10) return null;
				for (int j = 0; j <= K; j++) { double T = A[c, j]; A[c, j] = A[Pivot, j]; A[Pivot, j] = T; }
				for (int r = 0; r < K; r++) {
					if (r == c) continue;
					double F = A[r, c] / A[c, c];
					for (int j = c; j <= K; j++) A[r, j] -= F * A[c, j];
				}
			}
			var X = new double[K];
			for (int i = 0; i < K; i++) X[i] = A[i, K] / A[i, i];
			return X;
		}

		// Geometry.PureScaling
		public static void PureScaling(miriRex.Geometry* This, double WidthInPixels, double TrueWidth, double HeightInPixels, double TrueHeight) {
			var State = StateOf(This);
			State.Forward = new Mapping();
			State.Forward.U[1] = TrueWidth / WidthInPixels;
			State.Forward.V[2] = TrueHeight / HeightInPixels;
			State.Reverse = new Mapping();
			State.Reverse.U[1] = WidthInPixels / TrueWidth;
			State.Reverse.V[2] = HeightInPixels / TrueHeight;
			This->Model = (int)RegistrationModels.Scaling;
		}

		// Geometry.Read: the format of Write
		public static void Read(miriRex.Geometry* This, char* PathName) => ReadFile(This, new string(PathName));
		public static void Read(miriRex.Geometry* This, sbyte* PathName) => ReadFile(This, new string(PathName));

		static void ReadFile(Geometry* This, string PathName) {
			if (!File.Exists(PathName)) {
				Module1.Raise(ErrorCodes.CannotOpen, "Geometry::Read", "Cannot open the file " + PathName);
				return;
			}
			var Words = File.ReadAllText(PathName).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (Words.Length < 4 || Words[0] != "Geometry") {
				Module1.Raise(ErrorCodes.UnsupportedFormat, "Geometry::Read", "Not a geometry file " + PathName);
				return;
			}
			int At = 3;
			Func<double> Next = () => double.Parse(Words[At++], CultureInfo.InvariantCulture);
			Func<Mapping> NextMapping = () => {
				At++;
				if (Next() == 0) return null;
				var M = new Mapping();
				for (int k = 0; k < 9; k++) M.U[k] = Next();
				for (int k = 0; k < 9; k++) M.V[k] = Next();
				M.G = Next(); M.H = Next(); M.Xc = Next(); M.Yc = Next(); M.S = Next(); M.Uc = Next(); M.Vc = Next(); M.T = Next();
				return M;
			};
			var State = StateOf(This);
			try {
				int Model = (int)Next();
				At++;
				var Anchors = new List<double[]>();
				for (int i = (int)Next(); i > 0; i--) Anchors.Add(new[] { Next(), Next(), Next(), Next() });
				var Forward = NextMapping();
				var Reverse = NextMapping();
				This->Model = Model;
				This->NumAnchors = Anchors.Count;
				State.Anchors = Anchors;
				State.Forward = Forward;
				State.Reverse = Reverse;
			}
			catch (Exception E) when (E is FormatException || E is IndexOutOfRangeException) {
				Module1.Raise(ErrorCodes.CannotRead, "Geometry::Read", "Cannot read the file " + PathName);
			}
		}

		// Geometry.Register: each Dst pixel from the source point that the reverse mapping gives
		public static bool Register(miriRex.Geometry* This, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) => Map(This, false, Src, Dst, null, Interpolate);

		// Only the Dst pixels of the Clip region
		public static bool Register(miriRex.Geometry* This, miriRex.Image* Src, miriRex.Image* Dst, miriRex.Region* Clip, bool Interpolate) => Map(This, false, Src, Dst, Clip, Interpolate);

		// Geometry.ReverseRegister: each Dst pixel, in the source space, from the point that the direct mapping gives
		public static bool ReverseRegister(miriRex.Geometry* This, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) => Map(This, true, Src, Dst, null, Interpolate);

		// The Dst pixels (of the Clip region when given) through the direct or the reverse mapping; false when one falls outside Src
		static bool Map(miriRex.Geometry* This, bool Direct, miriRex.Image* Src, miriRex.Image* Dst, miriRex.Region* Clip, bool Interpolate) {
			var Copy = SourceCopy(Src);
			Prepare(Dst, Dst->Width > 0 ? Dst->Width : Src->Width, Dst->Height > 0 ? Dst->Height : Src->Height, Src->Type);
			bool NotClipped = true;
			foreach (var R in Clip == null ? Module1.RectangleRuns(0, 0, Dst->Width, Dst->Height) : Module1.RegionRuns(Clip))
				for (int X = Math.Max(0, R.X0); X < Math.Min(Dst->Width, R.X1); X++)
					if (R.Y >= 0 && R.Y < Dst->Height) NotClipped &= Through(This, Direct, &Copy, Dst, X, R.Y, Interpolate);
			Module1.aon(&Copy.Store);
			return NotClipped;
		}

		// Pixel (X, Y) of Dst through the direct or the reverse mapping, between pixel centers
		static bool Through(Geometry* This, bool Direct, Image* Src, Image* Dst, int X, int Y, bool Interpolate) {
			double Xs, Ys;
			if (Direct) ToWorld(This, X + 0.5, Y + 0.5, out Xs, out Ys);
			else ToImage(This, X + 0.5, Y + 0.5, out Xs, out Ys);
			return Resample(Src, Dst, X, Y, Xs - 0.5, Ys - 0.5, Interpolate);
		}

		// Geometry.SimpleCalibration: back to pixels
		public static void SimpleCalibration() => SimpleFactor = 1;
		public static void SimpleCalibration(double LengthInPixels, double TrueLength) => SimpleFactor = TrueLength / LengthInPixels;

		// Geometry.Transform: Map holds the source coordinates of each Dst pixel
		public static void Transform(miriRex.Image* Map, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) {
			var Type = (PixelTypes)Map->Type;
			if (Type != PixelTypes.GeoMap && Type != PixelTypes.FloatXY && Type != PixelTypes.DbleXY) {
				Module1.Raise(ErrorCodes.IncompatibleType, "Geometry::Transform", "The map must hold coordinate pairs");
				return;
			}
			var Copy = SourceCopy(Src);
			Prepare(Dst, Map->Width, Map->Height, Src->Type);
			for (int Y = 0; Y < Map->Height; Y++)
				for (int X = 0; X < Map->Width; X++) {
					byte* P = Map->Buffer + Y * Map->Pitch;
					if (Type == PixelTypes.DbleXY) Resample(&Copy, Dst, X, Y, ((double*)P)[2 * X], ((double*)P)[2 * X + 1], Interpolate);
					else Resample(&Copy, Dst, X, Y, ((float*)P)[2 * X], ((float*)P)[2 * X + 1], Interpolate);
				}
			Module1.aon(&Copy.Store);
		}

		// Geometry.Turn: clockwise, about the image center
		public static void Turn(int Quadrant, miriRex.Image* Src, miriRex.Image* Dst) => Remap(Src, Dst, 3 + ((Quadrant % 4) + 4) % 4);

		// Mirror (1), Flip (2), Turn by 0 to 3 quadrants (3 to 6): pixel copies into an image of the same size
		static void Remap(Image* Src, Image* Dst, int Kind) {
			var Copy = SourceCopy(Src);
			int W = Copy.Width, H = Copy.Height;
			double Cx = (W - 1) / 2.0, Cy = (H - 1) / 2.0;
			Prepare(Dst, W, H, Copy.Type);
			for (int Y = 0; Y < H; Y++)
				for (int X = 0; X < W; X++) {
					double Xs = Kind == 1 || Kind == 5 ? W - 1 - X : Kind == 4 ? Cx + Y - Cy : Kind == 6 ? Cx - Y + Cy : X;
					double Ys = Kind == 2 || Kind == 5 ? H - 1 - Y : Kind == 4 ? Cy - X + Cx : Kind == 6 ? Cy + X - Cx : Y;
					Resample(&Copy, Dst, X, Y, Xs, Ys, false);
				}
			Module1.aon(&Copy.Store);
		}

		// Geometry.Undistort: the rectified image covers the world outline of Src, with pixels of the simple calibration size
		public static void Undistort(miriRex.Geometry* This, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) {
			double X0 = double.MaxValue, Y0 = double.MaxValue, X1 = double.MinValue, Y1 = double.MinValue;
			for (int i = 0; i < 64; i++) {                                            // along the four sides
				double T = (i % 16) / 16.0, X = i / 16 == 0 ? T : i / 16 == 1 ? 1 : i / 16 == 2 ? 1 - T : 0, Y = i / 16 == 0 ? 0 : i / 16 == 1 ? T : i / 16 == 2 ? 1 : 1 - T;
				ToWorld(This, X * Src->Width, Y * Src->Height, out double Wx, out double Wy);
				X0 = Math.Min(X0, Wx); Y0 = Math.Min(Y0, Wy); X1 = Math.Max(X1, Wx); Y1 = Math.Max(Y1, Wy);
			}
			var Copy = SourceCopy(Src);
			Prepare(Dst, (int)Math.Ceiling((X1 - X0) / SimpleFactor), (int)Math.Ceiling((Y1 - Y0) / SimpleFactor), Src->Type);
			for (int Y = 0; Y < Dst->Height; Y++)
				for (int X = 0; X < Dst->Width; X++) {
					ToImage(This, X0 + (X + 0.5) * SimpleFactor, Y0 + (Y + 0.5) * SimpleFactor, out double Xs, out double Ys);
					Resample(&Copy, Dst, X, Y, Xs - 0.5, Ys - 0.5, Interpolate);
				}
			Module1.aon(&Copy.Store);
		}

		// Geometry.UpSample: Interpolate is bilinear, else each pixel is repeated
		public static void UpSample(int Width, int Height, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) {
			var Copy = SourceCopy(Src);
			Prepare(Dst, Width, Height, Src->Type);
			double Sx = (double)Copy.Width / Width, Sy = (double)Copy.Height / Height;
			for (int Y = 0; Y < Height; Y++)
				for (int X = 0; X < Width; X++)
					Resample(&Copy, Dst, X, Y, (X + 0.5) * Sx - 0.5, (Y + 0.5) * Sy - 0.5, Interpolate);
			Module1.aon(&Copy.Store);
		}

		// Geometry.Write: a text file of the model, the anchors and both mappings
		public static void Write(miriRex.Geometry* This, char* PathName) => WriteFile(This, new string(PathName));
		public static void Write(miriRex.Geometry* This, sbyte* PathName) => WriteFile(This, new string(PathName));

		static void WriteFile(Geometry* This, string PathName) {
			var State = StateOf(This);
			var Text = new System.Text.StringBuilder("Geometry 1\nModel " + This->Model + "\nAnchors " + State.Anchors.Count + "\n");
			Func<double, string> F = V => V.ToString("R", CultureInfo.InvariantCulture);
			foreach (var A in State.Anchors) Text.Append(F(A[0]) + " " + F(A[1]) + " " + F(A[2]) + " " + F(A[3]) + "\n");
			foreach (var M in new[] { State.Forward, State.Reverse }) {
				Text.Append(M == State.Forward ? "Forward " : "Reverse ").Append(M == null ? "0\n" : "1\n");
				if (M == null) continue;
				var Values = new List<double>(M.U);
				Values.AddRange(M.V);
				Values.AddRange(new[] { M.G, M.H, M.Xc, M.Yc, M.S, M.Uc, M.Vc, M.T });
				Text.Append(string.Join(" ", Values.ConvertAll(V => F(V)))).Append("\n");
			}
			try {
				File.WriteAllText(PathName, Text.ToString());
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Module1.Raise(ErrorCodes.CannotWrite, "Geometry::Write", "Cannot write the file " + PathName);
			}
		}

		// Geometry.Destroy
		public static void Delete(miriRex.Geometry* This) {
			Module1.FreeState(&This->State);
			Module1.delete(This);
		}

		// The transform of a geometry (null: the simple calibration) from image to world coordinates
		internal static void ToWorld(Geometry* G, double X, double Y, out double Wx, out double Wy) {
			var M = G == null ? null : StateOf(G).Forward;
			if (M != null) M.Apply(X, Y, out Wx, out Wy);
			else { Wx = X * SimpleFactor; Wy = Y * SimpleFactor; }
		}

		// The reverse transform, from world to image coordinates
		internal static void ToImage(Geometry* G, double Wx, double Wy, out double X, out double Y) {
			var M = G == null ? null : StateOf(G).Reverse;
			if (M != null) M.Apply(Wx, Wy, out X, out Y);
			else { X = Wx / SimpleFactor; Y = Wy / SimpleFactor; }
		}

		// A copy of the window of Src, so that Src and Dst may be the same image
		static Image SourceCopy(Image* Src) {
			var Copy = new Image();
			Module1.ConvertImage(Src, &Copy, PixelTypes.Undefined);
			return Copy;
		}

		static void Prepare(Image* Dst, int Width, int Height, int Type) {
			if (Dst->Width != Width || Dst->Height != Height || Dst->Type != Type)
				Module1.afr(Dst, Width, Height, (PixelTypes)Type, null, 0, 0);
		}

		static bool ByteChannels(int Type) => Type == (int)PixelTypes.Gray || Type == (int)PixelTypes.Rgb || Type == (int)PixelTypes.Rgba;

		// Sets pixel (X, Y) of Dst from Src at (Xs, Ys), pixel centers at whole coordinates; black and false outside Src
		static bool Resample(Image* Src, Image* Dst, int X, int Y, double Xs, double Ys, bool Interpolate) {
			int Bytes = ByteChannels(Src->Type) ? Module1.PixelBits((PixelTypes)Src->Type) / 8 : 0;
			byte* To = Dst->Buffer + Y * Dst->Pitch + X * Bytes;
			if (Xs <= -0.5 || Ys <= -0.5 || Xs >= Src->Width - 0.5 || Ys >= Src->Height - 0.5) {
				if (Bytes > 0) for (int c = 0; c < Bytes; c++) To[c] = 0;
				else Module1.SetGray(Dst, X, Y, 0);
				return false;
			}
			if (Bytes == 0) {
				int Xi = (int)Math.Floor(Xs + 0.5), Yi = (int)Math.Floor(Ys + 0.5);
				Module1.SetGray(Dst, X, Y, Interpolate ? Module1.Bilinear(Src, Xs, Ys) : Module1.GetGray(Src, Xi, Yi));
				return true;
			}
			double Cx = Math.Max(0, Math.Min(Src->Width - 1, Xs)), Cy = Math.Max(0, Math.Min(Src->Height - 1, Ys));
			int X0 = Interpolate ? (int)Cx : (int)Math.Floor(Xs + 0.5), Y0 = Interpolate ? (int)Cy : (int)Math.Floor(Ys + 0.5);
			int X1 = Math.Min(X0 + 1, Src->Width - 1), Y1 = Math.Min(Y0 + 1, Src->Height - 1);
			double Fx = Interpolate ? Cx - X0 : 0, Fy = Interpolate ? Cy - Y0 : 0;
			byte* R0 = Src->Buffer + Y0 * Src->Pitch, R1 = Src->Buffer + Y1 * Src->Pitch;
			for (int c = 0; c < Bytes; c++)
				To[c] = (byte)Math.Round((R0[X0 * Bytes + c] * (1 - Fx) + R0[X1 * Bytes + c] * Fx) * (1 - Fy) + (R1[X0 * Bytes + c] * (1 - Fx) + R1[X1 * Bytes + c] * Fx) * Fy);
			return true;
		}
	}
}

namespace miriRexNET {
	static unsafe partial class Module1 {
		// The cursor in image coordinates, and the reach of a handle, for Geometry.HitHandle and Geometry.Drag
		internal static double CursorImageX(int X) => ToImageX(X);
		internal static double CursorImageY(int Y) => ToImageY(Y);
		internal static double HandleReach => HandleSize / Zoom;
		internal const int HandleWidth = HandleSize;
	}
}
