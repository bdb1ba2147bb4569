using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Poly..ctor
		public static miriRex.Poly* aoq(miriRex.Poly* This) {
			*This = default;
			// Index -1 means no current vertex; Drag, Insert and Delete check it before use.
			This->Index = -1;
			return This;
		}

		// Poly.Clear
		public static void aor(miriRex.Poly* This) {
			// The block and Capacity are kept, so appending after Clear reuses the store.
			This->Length = 0;
			This->Index = -1;
		}

		// Poly.Append: the store grows by doubling
		public static void aos(miriRex.Poly* This, double X, double Y) {
			if (This->Length >= This->Capacity) {
				// Growth starts at 16 vertices and then doubles. A vertex is two doubles, 16
				// bytes, so 32 vertices take 512 bytes.
				int Capacity = Math.Max(16, 2 * This->Capacity);
				var Block = (double*)@new((uint)(16 * Capacity));
				// Only the 16 * Length bytes in use are copied. Before the first growth there is
				// nothing to copy.
				if (This->Vertices.Memory != null) System.Buffer.MemoryCopy(This->Vertices.Memory, Block, 16 * Capacity, 16 * This->Length);
				delete(This->Vertices.Memory);
				This->Vertices.Memory = Block;
				This->Capacity = Capacity;
			}
			// Vertex k sits at doubles 2k and 2k + 1.
			double* At = (double*)This->Vertices.Memory + 2 * This->Length++;
			At[0] = X;
			At[1] = Y;
		}

		// Poly.Smooth: Douglas-Peucker, keeps the vertices that deviate more than Deviation from the simplified outline
		public static void aov(miriRex.Poly* This, miriRex.Poly* Dst, double Deviation) {
			var V = PolyVertices(This);
			bool Closed = This->Closed;
			// A closed outline repeats its first vertex at the end so the closing side is
			// simplified like the others.
			if (Closed && V.Count > 2) V.Add(V[0]);
			var Keep = new bool[V.Count];
			if (V.Count > 0) Keep[0] = Keep[V.Count - 1] = true;
			var Spans = new Stack<Tuple<int, int>>();
			// Two vertices or fewer stay as they are. A span is split at its farthest inner vertex
			// until no vertex lies strictly beyond Deviation.
			if (V.Count > 2) Spans.Push(Tuple.Create(0, V.Count - 1));
			while (Spans.Count > 0) {
				var S = Spans.Pop();
				int Far = -1;
				double Largest = Deviation;
				for (int i = S.Item1 + 1; i < S.Item2; i++) {
					double D = PolySegmentDistance(V[i], V[S.Item1], V[S.Item2]);
					if (D > Largest) { Largest = D; Far = i; }
				}
				if (Far < 0) continue;
				Keep[Far] = true;
				Spans.Push(Tuple.Create(S.Item1, Far));
				Spans.Push(Tuple.Create(Far, S.Item2));
			}
			var Kept = new List<PointD>();
			for (int i = 0; i < V.Count; i++) if (Keep[i]) Kept.Add(V[i]);
			// Drops the repeated first vertex. The append above always leaves at least four
			// entries, so this matches it.
			if (Closed && V.Count > 3) Kept.RemoveAt(Kept.Count - 1);
			SetPolyVertices(Dst, Kept);
			Dst->Closed = Closed;
		}

		// Poly.ConvexHull: Melkman's linear scan for a Simple (not self-crossing) polyline, else the monotone chain
		public static void apc(miriRex.Poly* This, miriRex.Poly* Dst, bool Simple) {
			var V = PolyVertices(This);
			var Hull = new List<PointD>();
			if (V.Count < 3)
				Hull.AddRange(V);
			else if (Simple) {
				var Deque = new LinkedList<PointD>();
				int Start = 2;                                                      // past the run of vertices in line with the first two
				while (Start < V.Count && PolyCross(V[0], V[1], V[Start]) == 0) Start++;
				// All vertices lie on the line through the first two, so the result is the segment
				// from the first to the last vertex.
				if (Start == V.Count) {
					SetPolyVertices(Dst, new List<PointD> { V[0], V[V.Count - 1] });
					Dst->Closed = true;
					return;
				}
				// B is the last vertex still on that line, so A, B and Third make the first
				// triangle of nonzero area.
				PointD Third = V[Start], A = V[0], B = V[Start - 1];
				// The deque holds the hull counterclockwise with Third at both ends. A and B swap
				// when needed to keep that order.
				bool Left = PolyCross(A, B, Third) > 0;
				Deque.AddLast(Third);
				Deque.AddLast(Left ? A : B);
				Deque.AddLast(Left ? B : A);
				Deque.AddLast(Third);
				for (int i = Start + 1; i < V.Count; i++) {
					var P = V[i];
					// A vertex left of both the last side and the first side is inside the current
					// hull.
					if (PolyCross(Deque.Last.Previous.Value, Deque.Last.Value, P) > 0 && PolyCross(Deque.First.Value, Deque.First.Next.Value, P) > 0) continue;
					while (Deque.Count > 2 && PolyCross(Deque.Last.Previous.Value, Deque.Last.Value, P) <= 0) Deque.RemoveLast();
					Deque.AddLast(P);
					while (Deque.Count > 2 && PolyCross(P, Deque.First.Value, Deque.First.Next.Value) <= 0) Deque.RemoveFirst();
					Deque.AddFirst(P);
				}
				// Drops the copy of the front kept at the back, so each hull vertex appears once.
				Deque.RemoveLast();
				Hull.AddRange(Deque);
			} else {
				var Sorted = new List<PointD>(V);
				Sorted.Sort((A, B) => A.X != B.X ? A.X.CompareTo(B.X) : A.Y.CompareTo(B.Y));
				foreach (var Pass in new[] { Sorted, PolyReversed(Sorted) }) {
					// Base keeps popping within the current chain. A cross of zero pops too, so
					// collinear points are left out.
					int Base = Hull.Count;
					foreach (var P in Pass) {
						while (Hull.Count >= Base + 2 && PolyCross(Hull[Hull.Count - 2], Hull[Hull.Count - 1], P) <= 0) Hull.RemoveAt(Hull.Count - 1);
						Hull.Add(P);
					}
					// The last point of one chain starts the other, so it is dropped to avoid a
					// duplicate.
					Hull.RemoveAt(Hull.Count - 1);
				}
			}
			SetPolyVertices(Dst, Hull);
			Dst->Closed = true;
		}

		// Poly.Area: the shoelace formula, the polygon taken as closed
		public static double apd(miriRex.Poly* This) {
			var V = PolyVertices(This);
			double Sum = 0;
			for (int i = 0; i < V.Count; i++) {
				// The index wraps, so the closing side always counts whatever Closed says. The
				// unit square (0,0), (1,0), (1,1), (0,1) sums to 2, an area of 1.
				var A = V[i]; var B = V[(i + 1) % V.Count];
				Sum += A.X * B.Y - B.X * A.Y;
			}
			return Math.Abs(Sum) / 2;
		}

		// Poly.Perimeter: the closing side counts when Closed
		public static double ape(miriRex.Poly* This) {
			var V = PolyVertices(This);
			double Sum = 0;
			int Sides = This->Closed ? V.Count : V.Count - 1;
			for (int i = 0; i < Sides; i++) Sum += PolyDistance(V[i], V[(i + 1) % V.Count]);
			return Sum;
		}

		// Poly.Draw: the sides when Edges, and the vertices as handles of VertexSize pixels
		public static void apk(miriRex.Poly* This, int VertexSize, bool Edges) {
			var V = PolyVertices(This);
			if (Edges && V.Count > 1) Polyline(V.ConvertAll(P => Device(P.X, P.Y)).ToArray(), This->Closed && V.Count > 2, 0);
			if (VertexSize > 0)
				foreach (var P in V) Handle(P.X, P.Y, false, VertexSize);
		}

		// Poly.ClosestHandle: the vertex nearest to the cursor (device coordinates); the handle is hit when within reach
		public static int apl(miriRex.Poly* This, int CursorX, int CursorY) {
			var V = PolyVertices(This);
			var C = new PointD(ToImageX(CursorX), ToImageY(CursorY));
			This->Index = -1;
			double Nearest = double.MaxValue;
			for (int i = 0; i < V.Count; i++) {
				double D = PolyDistance(V[i], C);
				// Ties keep the first vertex. Index is set even when out of reach; only Handle
				// says whether it was hit.
				if (D < Nearest) { Nearest = D; This->Index = i; }
			}
			This->Handle = (int)(Nearest <= HandleSize / Zoom ? miriRex.DraggingHandles.AllHandle : miriRex.DraggingHandles.NoHandle);
			return This->Index;
		}

		// Poly.Overlapping: the sides cross, or one polygon holds a vertex of the other
		public static bool apn(miriRex.Poly* This, miriRex.Poly* Src) {
			var A = PolyVertices(This); var B = PolyVertices(Src);
			if (A.Count == 0 || B.Count == 0) return false;
			// Both are taken as closed here, and sides that only touch count as crossing.
			for (int i = 0; i < A.Count; i++)
				for (int j = 0; j < B.Count; j++)
					if (PolySidesCross(A[i], A[(i + 1) % A.Count], B[j], B[(j + 1) % B.Count])) return true;
			// With no sides crossing, they overlap only when one holds the other whole, so one
			// vertex of each is enough.
			return PolyInside(A, B[0]) || PolyInside(B, A[0]);
		}

		// Poly.Drag: the last vertex hit goes to the cursor
		public static void apo(miriRex.Poly* This, int CursorX, int CursorY) {
			if (This->Index < 0 || This->Index >= This->Length) return;
			double* At = (double*)This->Vertices.Memory + 2 * This->Index;
			At[0] = ToImageX(CursorX);
			At[1] = ToImageY(CursorY);
		}

		// Poly.Insert: a vertex at the cursor, before or after the last vertex hit (at the end when none)
		public static void app(miriRex.Poly* This, int CursorX, int CursorY, bool Before) {
			var V = PolyVertices(This);
			int At = This->Index < 0 || This->Index >= V.Count ? V.Count : Before ? This->Index : This->Index + 1;
			V.Insert(At, new PointD(ToImageX(CursorX), ToImageY(CursorY)));
			SetPolyVertices(This, V);
			// The new vertex becomes current, so repeated inserts go on from it.
			This->Index = At;
		}

		// Poly.Delete: the vertex found by the last ClosestHandle
		public static void apq(miriRex.Poly* This) {
			var V = PolyVertices(This);
			if (This->Index < 0 || This->Index >= V.Count) return;
			V.RemoveAt(This->Index);
			SetPolyVertices(This, V);
			// Reset so a repeated Delete does not remove the neighbour that took the index.
			This->Index = -1;
		}

		// Poly.Buffer
		public static void* apr(miriRex.Poly* This) => This->Vertices.Memory;

		// Poly.Read
		public static void aps(miriRex.Poly* This, char* PathName) => ReadPoly(This, new string(PathName));
		public static void aps(miriRex.Poly* This, sbyte* PathName) => ReadPoly(This, new string(PathName));

		// Poly.Write
		public static void apt(miriRex.Poly* This, char* PathName) => WritePoly(This, new string(PathName));
		public static void apt(miriRex.Poly* This, sbyte* PathName) => WritePoly(This, new string(PathName));

		// Poly.Release: frees the vertices
		public static void ow(miriRex.aw* Vertices) {
			delete(Vertices->Memory);
			Vertices->Memory = null;
		}

		static List<PointD> PolyVertices(miriRex.Poly* This) {
			var V = new List<PointD>(This->Length);
			double* At = (double*)This->Vertices.Memory;
			for (int i = 0; i < This->Length; i++) V.Add(new PointD(At[2 * i], At[2 * i + 1]));
			return V;
		}

		static void SetPolyVertices(miriRex.Poly* This, List<PointD> V) {
			// Length restarts but the block stays, so V may be a list read from this same polygon.
			This->Length = 0;
			foreach (var P in V) aos(This, P.X, P.Y);
		}

		static List<PointD> PolyReversed(List<PointD> V) {
			var R = new List<PointD>(V);
			R.Reverse();
			return R;
		}

		/// <summary>
		/// Positive when B lies left of the direction O to A. O (0,0), A (1,0), B (0,1) gives 1.
		/// </summary>
		static double PolyCross(PointD O, PointD A, PointD B) => (A.X - O.X) * (B.Y - O.Y) - (A.Y - O.Y) * (B.X - O.X);

		static double PolyDistance(PointD A, PointD B) => Math.Sqrt((A.X - B.X) * (A.X - B.X) + (A.Y - B.Y) * (A.Y - B.Y));

		// Distance from P to the segment AB
		static double PolySegmentDistance(PointD P, PointD A, PointD B) {
			double Dx = B.X - A.X, Dy = B.Y - A.Y, L = Dx * Dx + Dy * Dy;
			// T is clamped to 0..1 so the nearest point stays on the segment. A zero-length
			// segment measures to A.
			double T = L == 0 ? 0 : Math.Max(0, Math.Min(1, ((P.X - A.X) * Dx + (P.Y - A.Y) * Dy) / L));
			return PolyDistance(P, new PointD(A.X + T * Dx, A.Y + T * Dy));
		}

		/// <summary>
		/// Zero products let touching and collinear sides pass. The bounding-box test then rejects
		/// collinear sides that do not meet.
		/// </summary>
		static bool PolySidesCross(PointD A, PointD B, PointD C, PointD D) =>
			Math.Sign(PolyCross(A, B, C)) * Math.Sign(PolyCross(A, B, D)) <= 0 && Math.Sign(PolyCross(C, D, A)) * Math.Sign(PolyCross(C, D, B)) <= 0
			&& Math.Max(A.X, B.X) >= Math.Min(C.X, D.X) && Math.Max(C.X, D.X) >= Math.Min(A.X, B.X)
			&& Math.Max(A.Y, B.Y) >= Math.Min(C.Y, D.Y) && Math.Max(C.Y, D.Y) >= Math.Min(A.Y, B.Y);

		// Even-odd rule
		static bool PolyInside(List<PointD> V, PointD P) {
			bool In = false;
			// j trails i, so every side is tested, the closing one included. Only sides straddling
			// P.Y reach the division, so it never divides by zero.
			for (int i = 0, j = V.Count - 1; i < V.Count; j = i++)
				if ((V[i].Y > P.Y) != (V[j].Y > P.Y) && P.X < (V[j].X - V[i].X) * (P.Y - V[i].Y) / (V[j].Y - V[i].Y) + V[i].X) In = !In;
			return In;
		}

		// The file holds "Poly", the vertex count and the Closed flag, then one vertex a line
		static void WritePoly(miriRex.Poly* This, string PathName) {
			try {
				using (var W = new StreamWriter(PathName)) {
					// The invariant culture keeps "." as the separator, and R writes doubles that
					// read back to the same value.
					W.WriteLine(string.Format(CultureInfo.InvariantCulture, "Poly {0} {1}", This->Length, This->Closed ? 1 : 0));
					foreach (var P in PolyVertices(This)) W.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R}", P.X, P.Y));
				}
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Poly::Write", "Cannot write the file " + PathName);
			}
		}

		static void ReadPoly(miriRex.Poly* This, string PathName) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "Poly::Read", "Cannot open the file " + PathName);
				return;
			}
			string[] Lines = File.ReadAllLines(PathName);
			string[] Head = Lines.Length > 0 ? Lines[0].Split(' ') : new string[0];
			// Lines past the Count vertex lines are ignored.
			if (Head.Length != 3 || Head[0] != "Poly" || !int.TryParse(Head[1], out int Count) || Lines.Length < Count + 1) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Poly::Read", "Not a Poly file " + PathName);
				return;
			}
			var V = new List<PointD>();
			for (int i = 1; i <= Count; i++) {
				string[] XY = Lines[i].Split(' ');
				V.Add(new PointD(double.Parse(XY[0], CultureInfo.InvariantCulture), double.Parse(XY[1], CultureInfo.InvariantCulture)));
			}
			SetPolyVertices(This, V);
			This->Closed = Head[2] == "1";
			This->Index = -1;
		}
	}
}
