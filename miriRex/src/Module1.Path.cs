using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Path..ctor
		public static miriRex.Path* un(miriRex.Path* This) {
			*This = default;
			This->HitIndex = -1;
			return This;
		}

		// Path.Release: frees the sites
		public static void mp(void* Handles) {
			delete(*(void**)Handles);
			*(void**)Handles = null;
		}

		// Path.Clear
		public static void uo(miriRex.Path* This) => This->Length = 0;

		// Path.Append
		public static void up(miriRex.Path* This, int X, int Y) {
			int Capacity = This->Handles == null ? 0 : *(int*)This->Handles;
			if (This->Length >= Capacity) {
				Capacity = Math.Max(16, 2 * Capacity);
				var Block = (int*)@new((uint)(8 + 4 * Capacity));
				*Block = Capacity;
				if (This->Handles != null) System.Buffer.MemoryCopy(wb(This), Block + 2, 4 * Capacity, 4 * This->Length);
				delete(This->Handles);
				This->Handles = Block;
			}
			short* Site = (short*)wb(This) + 2 * This->Length++;
			Site[0] = (short)X;
			Site[1] = (short)Y;
		}

		// Path.Buffer: the sites, X and Y shorts, after a block header holding the capacity
		public static void* wb(miriRex.Path* This) => This->Handles == null ? null : (int*)This->Handles + 2;

		// Path.PolygonToRaster: the 8-connected digital segments joining the vertices (Bresenham), closing the loop when Closed
		public static void uq(miriRex.Path* This, miriRex.Path* Dst) {
			var V = PathSites(This);
			bool Closed = This->Closed;
			uo(Dst);
			Dst->Closed = Closed;
			for (int i = 0; i < (Closed ? V.Length : V.Length - 1); i++) {
				int X0 = (int)V[i].X, Y0 = (int)V[i].Y, X1 = (int)V[(i + 1) % V.Length].X, Y1 = (int)V[(i + 1) % V.Length].Y;
				int Dx = Math.Abs(X1 - X0), Dy = -Math.Abs(Y1 - Y0), Sx = X0 < X1 ? 1 : -1, Sy = Y0 < Y1 ? 1 : -1, E = Dx + Dy;
				while (X0 != X1 || Y0 != Y1) {                                      // each segment without its end, which starts the next
					up(Dst, X0, Y0);
					int E2 = 2 * E;
					if (E2 >= Dy) { E += Dy; X0 += Sx; }
					if (E2 <= Dx) { E += Dx; Y0 += Sy; }
				}
			}
			if (V.Length > 0 && (!Closed || Dst->Length == 0)) up(Dst, (int)V[V.Length - 1].X, (int)V[V.Length - 1].Y);
		}

		// Path.Smooth
		public static void uu(miriRex.Path* This, miriRex.Path* Dst, double Deviation) {
			bool Closed = This->Closed;
			SetPathSites(Dst, Simplify(PathSites(This), Closed, Deviation), Closed);
		}

		// Path.ConvexHull: Andrew's monotone chain; Simple keeps the corners only, else also the sites along the sides
		public static void vd(miriRex.Path* This, miriRex.Path* Dst, bool Simple) {
			var V = PathSites(This).Distinct().OrderBy(P => P.X).ThenBy(P => P.Y).ToArray();
			var Hull = new List<PointD>();
			for (int Pass = 0; Pass < 2; Pass++) {                              // the lower chain, then the upper one
				int Base = Hull.Count;
				foreach (var P in Pass == 0 ? V : V.Reverse()) {
					while (Hull.Count >= Base + 2 && Turn(Hull[Hull.Count - 2], Hull[Hull.Count - 1], P) <= (Simple ? 0 : -1))   // sites are whole pixels
						Hull.RemoveAt(Hull.Count - 1);
					Hull.Add(P);
				}
				if (Hull.Count > 1) Hull.RemoveAt(Hull.Count - 1);
			}
			SetPathSites(Dst, Hull, true);
		}

		// Path.Area: the shoelace formula over the polygon of the sites
		public static int ve(miriRex.Path* This) {
			var V = PathSites(This);
			double Sum = 0;
			for (int i = 0; i < V.Length; i++)
				Sum += V[i].X * V[(i + 1) % V.Length].Y - V[(i + 1) % V.Length].X * V[i].Y;
			return (int)Math.Round(Math.Abs(Sum) / 2);
		}

		// Path.Perimeter: the Euclidean lengths of the segments, else their chessboard lengths (the count of 8-neighbour moves)
		public static double vf(miriRex.Path* This, bool Euclidean) {
			var V = PathSites(This);
			double Length = 0;
			for (int i = 0; i < (This->Closed ? V.Length : V.Length - 1); i++) {
				double Dx = Math.Abs(V[(i + 1) % V.Length].X - V[i].X), Dy = Math.Abs(V[(i + 1) % V.Length].Y - V[i].Y);
				Length += Euclidean ? Math.Sqrt(Dx * Dx + Dy * Dy) : Math.Max(Dx, Dy);
			}
			return Length;
		}

		// Path.Mass: over the sites inside the image
		public static int vj(miriRex.Path* This, miriRex.Image* Src) {
			double Mass = 0;
			foreach (var P in PathSites(This))
				if (P.X >= 0 && P.Y >= 0 && P.X < Src->Width && P.Y < Src->Height) Mass += GetGray(Src, (int)P.X, (int)P.Y);
			return (int)Mass;
		}

		// Path.GrayHistogram: one bin per gray level, counting the sites inside the image
		public static void vp(miriRex.Path* This, miriRex.Image* Src, miriRex.Histogram* Dst, bool Clear) {
			if (Clear || Dst->Base.Length == 0) {
				ProfileSet(&Dst->Base, 256, miriRex.PixelTypes.Int, null, 0);
				for (int i = 0; i < 256; i++) *(int*)ProfileSample(&Dst->Base, i) = 0;
			}
			foreach (var P in PathSites(This))
				if (P.X >= 0 && P.Y >= 0 && P.X < Src->Width && P.Y < Src->Height)
					(*(int*)ProfileSample(&Dst->Base, (int)Math.Max(0, Math.Min(255, GetGray(Src, (int)P.X, (int)P.Y)))))++;
		}

		// Path.Vectorize: the vertices of a closed polyline within Deviation of the chain; the arcs of an ArcPath are straight (radius 0)
		public static void vq(miriRex.Path* This, miriRex.ArcPath* Dst, double Deviation) {
			var Vertices = Simplify(PathSites(This), true, Deviation);
			ArcPathClear(Dst);
			foreach (var P in Vertices) ArcPathAppend(Dst, (int)P.X, (int)P.Y, 0);
			Dst->Closed = true;
		}

		public static void vq(miriRex.Path* This, miriRex.Path* Dst, double Deviation) =>
			SetPathSites(Dst, Simplify(PathSites(This), true, Deviation), true);

		// Path.Draw: with square handles of VertexSize at the vertices when Edges
		public static void vr(miriRex.Path* This, int VertexSize, bool Edges) {
			var V = PathSites(This);
			if (V.Length > 1) Polyline(V.Select(P => Device(P.X, P.Y)).ToArray(), This->Closed, 0);
			if (Edges)
				foreach (var P in V) Handle(P.X, P.Y, false, VertexSize);
		}

		// Path.HitHandle: AllHandle when a vertex is within reach of the cursor, given in device coordinates
		public static int vs(miriRex.Path* This, int CursorX, int CursorY) {
			int I = ClosestSite(PathSites(This), CursorX, CursorY, out double Distance);
			This->HitIndex = I >= 0 && Distance <= HandleSize / Zoom ? I : -1;
			return This->Handle = (int)(This->HitIndex >= 0 ? miriRex.DraggingHandles.AllHandle : miriRex.DraggingHandles.NoHandle);
		}

		// Path.ClosestHandle: also the vertex that Drag, Insert and Delete then take
		public static int vt(miriRex.Path* This, int CursorX, int CursorY) => This->HitIndex = ClosestSite(PathSites(This), CursorX, CursorY, out _);

		// Path.Overlapping: two sides cross, or one polygon holds a vertex of the other
		public static bool vv(miriRex.Path* This, miriRex.Path* Src) {
			PointD[] A = PathSites(This), B = PathSites(Src);
			if (A.Length == 0 || B.Length == 0) return false;
			for (int i = 0; i < A.Length; i++)
				for (int j = 0; j < B.Length; j++)
					if (Crossing(A[i], A[(i + 1) % A.Length], B[j], B[(j + 1) % B.Length])) return true;
			return Inside(A, B[0]) || Inside(B, A[0]);
		}

		// Path.Drag
		public static void vw(miriRex.Path* This, int CursorX, int CursorY) {
			if (This->HitIndex < 0 || This->HitIndex >= This->Length) return;
			short* Site = (short*)wb(This) + 2 * This->HitIndex;
			Site[0] = (short)Math.Round(ToImageX(CursorX));
			Site[1] = (short)Math.Round(ToImageY(CursorY));
		}

		// Path.Insert: the cursor position, before or after the last vertex hit, which it becomes
		public static void vx(miriRex.Path* This, int CursorX, int CursorY, bool Before) {
			var V = PathSites(This).ToList();
			int I = Math.Max(0, Math.Min(V.Count, Before ? This->HitIndex : This->HitIndex + 1));
			V.Insert(I, new PointD(Math.Round(ToImageX(CursorX)), Math.Round(ToImageY(CursorY))));
			SetPathSites(This, V, This->Closed);
			This->HitIndex = I;
		}

		// Path.Delete: the last vertex hit, or found closest
		public static void vy(miriRex.Path* This) {
			if (This->HitIndex < 0 || This->HitIndex >= This->Length) return;
			var V = PathSites(This).ToList();
			V.RemoveAt(This->HitIndex);
			SetPathSites(This, V, This->Closed);
			This->HitIndex = -1;
			This->Handle = (int)miriRex.DraggingHandles.NoHandle;
		}

		// Path.Read
		public static void vz(miriRex.Path* This, char* PathName) => ReadPath(This, new string(PathName));
		public static void vz(miriRex.Path* This, sbyte* PathName) => ReadPath(This, new string(PathName));

		// Path.Write
		public static void wa(miriRex.Path* This, char* PathName) => WritePath(This, new string(PathName));
		public static void wa(miriRex.Path* This, sbyte* PathName) => WritePath(This, new string(PathName));

		// The file: a line "Path <length> <closed 0|1>", then a line "<x> <y>" per site
		static void ReadPath(miriRex.Path* This, string PathName) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "Path::Read", "Cannot open the file " + PathName);
				return;
			}
			try {
				string[] Lines = File.ReadAllLines(PathName), Header = Lines[0].Split(' ');
				if (Header[0] != "Path") throw new FormatException();
				var V = new List<PointD>();
				for (int i = 1; i <= int.Parse(Header[1]); i++) {
					string[] Site = Lines[i].Split(' ');
					V.Add(new PointD(int.Parse(Site[0]), int.Parse(Site[1])));
				}
				SetPathSites(This, V, Header[2] == "1");
			}
			catch (Exception E) when (E is FormatException || E is IndexOutOfRangeException) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Path::Read", "Unsupported file format " + PathName);
			}
			catch (IOException) {
				Raise(miriRex.ErrorCodes.CannotRead, "Path::Read", "Cannot read the file " + PathName);
			}
		}

		static void WritePath(miriRex.Path* This, string PathName) {
			var Lines = new List<string> { "Path " + This->Length + " " + (This->Closed ? 1 : 0) };
			foreach (var P in PathSites(This)) Lines.Add((int)P.X + " " + (int)P.Y);
			try {
				File.WriteAllLines(PathName, Lines);
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Path::Write", "Cannot write the file " + PathName);
			}
		}

		static PointD[] PathSites(miriRex.Path* This) {
			var Sites = new PointD[This->Length];
			short* Site = (short*)wb(This);
			for (int i = 0; i < Sites.Length; i++) Sites[i] = new PointD(Site[2 * i], Site[2 * i + 1]);
			return Sites;
		}

		static void SetPathSites(miriRex.Path* Dst, IEnumerable<PointD> Sites, bool Closed) {
			uo(Dst);
			foreach (var P in Sites) up(Dst, (int)Math.Round(P.X), (int)Math.Round(P.Y));
			Dst->Closed = Closed;
		}

		// Douglas-Peucker: keeps the site farthest from the chord of a run when beyond Deviation, and splits there; a closed path starts at two far apart sites
		static List<PointD> Simplify(PointD[] V, bool Closed, double Deviation) {
			int N = V.Length;
			if (Closed && N > 2) {                                                  // turned to start at a far site, and closed by its repeat
				int Start = Farthest(V, V[0], 0, N);
				V = V.Skip(Start).Concat(V.Take(Start + 1)).ToArray();
			}
			var Keep = new bool[V.Length];
			if (N > 0) Keep[0] = Keep[V.Length - 1] = true;
			if (Closed && N > 2) {
				int Far = Farthest(V, V[0], 0, N);
				Keep[Far] = true;
				Split(V, 0, Far, Deviation, Keep);
				Split(V, Far, N, Deviation, Keep);
			} else
				Split(V, 0, V.Length - 1, Deviation, Keep);
			var Result = new List<PointD>();
			for (int i = 0; i < N; i++)
				if (Keep[i]) Result.Add(V[i]);
			return Result;
		}

		static void Split(PointD[] V, int I, int J, double Deviation, bool[] Keep) {
			int Far = -1;
			double Largest = Deviation;
			for (int k = I + 1; k < J; k++) {
				double D = SegmentDistance(V[k], V[I], V[J]);
				if (D > Largest) {
					Largest = D;
					Far = k;
				}
			}
			if (Far < 0) return;
			Keep[Far] = true;
			Split(V, I, Far, Deviation, Keep);
			Split(V, Far, J, Deviation, Keep);
		}

		static int Farthest(PointD[] V, PointD P, int From, int To) {
			int Far = From;
			for (int i = From; i < To; i++)
				if (Distance(V[i], P) > Distance(V[Far], P)) Far = i;
			return Far;
		}

		static double Distance(PointD A, PointD B) => Math.Sqrt((A.X - B.X) * (A.X - B.X) + (A.Y - B.Y) * (A.Y - B.Y));

		static double SegmentDistance(PointD P, PointD A, PointD B) {
			double L = (B.X - A.X) * (B.X - A.X) + (B.Y - A.Y) * (B.Y - A.Y);
			double T = L == 0 ? 0 : Math.Max(0, Math.Min(1, ((P.X - A.X) * (B.X - A.X) + (P.Y - A.Y) * (B.Y - A.Y)) / L));
			return Distance(P, new PointD(A.X + T * (B.X - A.X), A.Y + T * (B.Y - A.Y)));
		}

		// Twice the signed area of the triangle ABC
		static double Turn(PointD A, PointD B, PointD C) => (B.X - A.X) * (C.Y - A.Y) - (B.Y - A.Y) * (C.X - A.X);

		// Whether segments PQ and RS meet
		static bool Crossing(PointD P, PointD Q, PointD R, PointD S) {
			double D1 = Turn(R, S, P), D2 = Turn(R, S, Q), D3 = Turn(P, Q, R), D4 = Turn(P, Q, S);
			if (D1 == 0 && D2 == 0)                                                 // on one line: their extents overlap
				return Math.Max(P.X, Q.X) >= Math.Min(R.X, S.X) && Math.Max(R.X, S.X) >= Math.Min(P.X, Q.X)
					&& Math.Max(P.Y, Q.Y) >= Math.Min(R.Y, S.Y) && Math.Max(R.Y, S.Y) >= Math.Min(P.Y, Q.Y);
			return D1 * D2 <= 0 && D3 * D4 <= 0;
		}

		// Even-odd rule: a ray from P crosses the sides an odd number of times
		static bool Inside(PointD[] V, PointD P) {
			bool In = false;
			for (int i = 0, j = V.Length - 1; i < V.Length; j = i++)
				if ((V[i].Y > P.Y) != (V[j].Y > P.Y) && P.X < (V[j].X - V[i].X) * (P.Y - V[i].Y) / (V[j].Y - V[i].Y) + V[i].X) In = !In;
			return In;
		}

		// The site nearest to the cursor, given in device coordinates, and its distance in image pixels (the larger of both offsets, as a square handle); -1 when none
		static int ClosestSite(PointD[] Sites, int CursorX, int CursorY, out double Nearest) {
			double X = ToImageX(CursorX), Y = ToImageY(CursorY);
			int Closest = -1;
			Nearest = double.MaxValue;
			for (int i = 0; i < Sites.Length; i++) {
				double D = Math.Max(Math.Abs(Sites[i].X - X), Math.Abs(Sites[i].Y - Y));
				if (D < Nearest) {
					Nearest = D;
					Closest = i;
				}
			}
			return Closest;
		}
	}
}
