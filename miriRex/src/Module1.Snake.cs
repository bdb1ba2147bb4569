using System;
using System.Collections.Generic;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// A vertex of a snake axis: a section endpoint (HCorner, SCorner), the middle point of an arc or a point of a spline
		internal struct SnakeVertex {
			public double X, Y;
			public miriRex.SectionType Type;
			public SnakeVertex(double X, double Y, miriRex.SectionType Type) { this.X = X; this.Y = Y; this.Type = Type; }
		}

		// A section runs from a corner to the next one; End passes the last vertex when a closed snake wraps
		internal struct SnakeSection {
			public int Beg, End;
			public miriRex.SectionType Type;                                                // Corner for a straight segment
		}

		// A point of the axis, traced about every pixel: its arc length, its section and the vertex before it
		internal struct AxisPoint {
			public double X, Y, S;
			public int Section, Vertex;
		}

		// The engine's state of a snake; a snake gauge keeps its snake part first, and its measurements here
		internal sealed class SnakeState {
			public List<SnakeVertex> Vertices = new List<SnakeVertex>();
			public List<SnakeVertex> Original = new List<SnakeVertex>();            // the location that Register restores
			public miriRex.SectionType HitType;
			public double DragX, DragY;                                              // the image point last hit or dragged
			public bool Gauge;
			public List<SnakeProfile> Profiles = new List<SnakeProfile>();          // the last inspection of a gauge
		}

		static SnakeState SnakeOf(miriRex.Snake* This) => State<SnakeState>(&This->State);

		static bool IsCorner(miriRex.SectionType Type) => Type == miriRex.SectionType.HCorner || Type == miriRex.SectionType.SCorner;

		// Snake.Close
		public static void Close(miriRex.Snake* This, bool Enable) {
			var V = SnakeOf(This).Vertices;
			if (!Enable && V.Count > 0) SnakeEnds(V);
			This->Closed = Enable;
			SnakeEdited(This);
		}

		// The ends of an open snake are corners
		static void SnakeEnds(List<SnakeVertex> V) {
			foreach (int i in new[] { 0, V.Count - 1 })
				if (!IsCorner(V[i].Type)) V[i] = new SnakeVertex(V[i].X, V[i].Y, miriRex.SectionType.HCorner);
		}

		// Snake.HitType
		public static miriRex.SectionType HitType(miriRex.Snake* This) => SnakeOf(This).HitType;

		// Snake.Clear
		public static void miriRex_Snake__Clear(miriRex.Snake* This) {
			SnakeOf(This).Vertices.Clear();
			This->Closed = false;
			This->Handle = 0;
			This->HitIndex = -1;
			SnakeEdited(This);
		}

		// Snake..ctor
		public static miriRex.Snake* miriRex_Snake__ctor(miriRex.Snake* This) {
			*This = default;
			This->HitIndex = -1;
			return This;
		}

		// Snake.Delete: refused when the remaining vertices make no valid snake
		public static void miriRex_Snake__Delete(miriRex.Snake* This) {
			var S = SnakeOf(This);
			if (This->Handle == 0) return;
			var Old = new List<SnakeVertex>(S.Vertices);
			S.Vertices.RemoveAt(This->HitIndex);
			if (!This->Closed && S.Vertices.Count > 0) SnakeEnds(S.Vertices);
			if (!SnakeValid(S.Vertices, This->Closed)) {
				S.Vertices = Old;
				return;
			}
			This->Handle = 0;
			This->HitIndex = -1;
			S.HitType = 0;
			SnakeEdited(This);
		}

		// Snake.Draw
		public static void miriRex_Snake__Draw(miriRex.Snake* This, bool Handles) {
			var S = SnakeOf(This);
			SnakeDrawAxis(SnakeTrace(S.Vertices, This->Closed));
			if (Handles) SnakeDrawHandles(S.Vertices);
		}

		// Snake.DrawPolyline
		public static void miriRex_Snake__DrawPolyline(miriRex.Snake* This, bool Vertices) {
			var V = SnakeOf(This).Vertices;
			if (V.Count > 1) Polyline(V.ConvertAll(P => Device(P.X, P.Y)).ToArray(), This->Closed, 0);
			if (Vertices) foreach (var P in V) Dot(P.X, P.Y, HandleSize);
		}

		// Snake.Register: back to the location it was edited or read at
		public static void Register(miriRex.Snake* This) {
			var S = SnakeOf(This);
			S.Vertices = new List<SnakeVertex>(S.Original);
			SnakeChanged(This);
		}

		// The original location is in world coordinates
		public static void Register(miriRex.Snake* This, miriRex.Geometry* Transform) {
			var S = SnakeOf(This);
			S.Vertices = S.Original.ConvertAll(P => {
				miriRex.Geometry.ToImage(Transform, P.X, P.Y, out double X, out double Y);
				return new SnakeVertex(X, Y, P.Type);
			});
			SnakeChanged(This);
		}

		// The original location moves with the template, from where it was trained to the location found, rotated and scaled about its center
		public static void Register(miriRex.Snake* This, miriRex.Locator* Search, int Index) {
			var S = SnakeOf(This);
			LocatorPose(Search, Index, out double Xt, out double Yt, out double Xo, out double Yo, out double Angle, out double Scale);
			double C = Scale * Math.Cos(Angle), Sn = Scale * Math.Sin(Angle);
			S.Vertices = S.Original.ConvertAll(P => new SnakeVertex(Xo + C * (P.X - Xt) - Sn * (P.Y - Yt), Yo + Sn * (P.X - Xt) + C * (P.Y - Yt), P.Type));
			SnakeChanged(This);
		}

		// Snake.Retype: Corner makes a sharp corner; the elliptic type is reserved
		public static bool Retype(miriRex.Snake* This, miriRex.SectionType Type, bool CheckOnly) {
			var S = SnakeOf(This);
			if (This->Handle == 0 || Type == miriRex.SectionType.Elliptic) return false;
			if (Type == miriRex.SectionType.Corner) Type = miriRex.SectionType.HCorner;
			var Old = S.Vertices[This->HitIndex];
			S.Vertices[This->HitIndex] = new SnakeVertex(Old.X, Old.Y, Type);
			bool Valid = SnakeValid(S.Vertices, This->Closed);
			if (CheckOnly || !Valid) {
				S.Vertices[This->HitIndex] = Old;
				return Valid;
			}
			This->Handle = (int)Type;
			S.HitType = Type;
			SnakeEdited(This);
			return true;
		}

		// Snake.Release
		public static void miriRex_Snake__dtor(miriRex.Snake* This) => FreeState(&This->State);

		// Snake.HitHandle: the vertex within reach of the cursor (device coordinates), else the curve
		public static miriRex.DraggingHandles miriRex_Snake__HitHandle(miriRex.Snake* This, int CursorX, int CursorY) {
			var S = SnakeOf(This);
			double X = ToImageX(CursorX), Y = ToImageY(CursorY), Reach = HandleSize / Zoom;
			This->Handle = 0;
			This->HitIndex = -1;
			S.HitType = 0;
			for (int i = 0; i < S.Vertices.Count; i++) {
				double Distance = Math.Max(Math.Abs(S.Vertices[i].X - X), Math.Abs(S.Vertices[i].Y - Y));
				if (Distance <= Reach) {
					Reach = Distance;
					This->HitIndex = i;
					This->Handle = (int)(S.HitType = S.Vertices[i].Type);
				}
			}
			if (This->HitIndex < 0) {
				var Trace = SnakeTrace(S.Vertices, This->Closed);
				var Sections = SnakeSections(S.Vertices, This->Closed);
				for (int k = 1; k < Trace.Count; k++) {
					double Distance = SegmentDistance(X, Y, Trace[k - 1], Trace[k]);
					if (Distance <= Reach) {
						Reach = Distance;
						This->HitIndex = Trace[k].Vertex;
						S.HitType = Sections[Trace[k].Section].Type;
					}
				}
			}
			S.DragX = X;
			S.DragY = Y;
			return (miriRex.DraggingHandles)This->Handle;
		}

		static double SegmentDistance(double X, double Y, AxisPoint A, AxisPoint B) {
			double Dx = B.X - A.X, Dy = B.Y - A.Y, L2 = Dx * Dx + Dy * Dy;
			double T = L2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((X - A.X) * Dx + (Y - A.Y) * Dy) / L2));
			return Math.Sqrt(Math.Pow(A.X + T * Dx - X, 2) + Math.Pow(A.Y + T * Dy - Y, 2));
		}

		// Snake.Drag: the vertex found by HitHandle follows the cursor
		public static void miriRex_Snake__Drag(miriRex.Snake* This, int CursorX, int CursorY) {
			var S = SnakeOf(This);
			if (This->Handle == 0) return;
			double X = ToImageX(CursorX), Y = ToImageY(CursorY);
			var P = S.Vertices[This->HitIndex];
			S.Vertices[This->HitIndex] = new SnakeVertex(P.X + X - S.DragX, P.Y + Y - S.DragY, P.Type);
			S.DragX = X;
			S.DragY = Y;
			SnakeEdited(This);
		}

		// Snake.Insert: into the curve found by HitHandle (a spline point in a spline, else a corner), else after the last vertex
		public static void miriRex_Snake__Insert(miriRex.Snake* This, int CursorX, int CursorY) {
			var S = SnakeOf(This);
			double X = ToImageX(CursorX), Y = ToImageY(CursorY);
			int At = S.Vertices.Count;
			var Type = miriRex.SectionType.HCorner;
			if (This->Handle == 0 && This->HitIndex >= 0) {
				At = This->HitIndex + 1;
				if (S.HitType == miriRex.SectionType.Spline) Type = miriRex.SectionType.Spline;
			}
			S.Vertices.Insert(At, new SnakeVertex(X, Y, Type));
			This->HitIndex = At;
			This->Handle = (int)(S.HitType = Type);
			S.DragX = X;
			S.DragY = Y;
			SnakeEdited(This);
		}

		// Snake.Assess: the step and slope that Fraction percent of the edges of the last inspection reach, the span they keep within
		public static void miriRex_Snake__Assess(miriRex.Snake* This, double Fraction, out int Step, out int Slope, out int Span, out int Raising, out int Falling) {
			var Edges = new List<SnakeEdge>();
			foreach (var P in SnakeOf(This).Profiles) {
				if (P.First != null) Edges.Add(P.First);
				if (P.Second != null) Edges.Add(P.Second);
			}
			Raising = Edges.FindAll(E => E.Raising).Count;
			Falling = Edges.Count - Raising;
			double Q = Math.Max(0, Math.Min(1, Fraction / 100));
			Step = Quantile(Edges.ConvertAll(E => E.Step), 1 - Q);
			Slope = Quantile(Edges.ConvertAll(E => E.Slope), 1 - Q);
			Span = Quantile(Edges.ConvertAll(E => (double)E.Span), Q);
		}

		static int Quantile(List<double> Values, double Q) {
			if (Values.Count == 0) return 0;
			Values.Sort();
			return (int)Math.Round(Values[(int)Math.Round(Q * (Values.Count - 1))]);
		}

		// The snake was edited: this is now its original location
		static void SnakeEdited(miriRex.Snake* This) {
			var S = SnakeOf(This);
			S.Original = new List<SnakeVertex>(S.Vertices);
			SnakeChanged(This);
		}

		// The length of the axis, and the number of sections of a gauge
		static void SnakeChanged(miriRex.Snake* This) {
			var S = SnakeOf(This);
			var Trace = SnakeTrace(S.Vertices, This->Closed);
			This->Length = Trace.Count == 0 ? 0 : (int)Math.Round(Trace[Trace.Count - 1].S);
			if (S.Gauge) ((miriRex.SnakeGauge*)This)->NumSections = SnakeSections(S.Vertices, This->Closed).Count;
		}

		// A snake has a corner, corners at the ends when open, and a single middle point in each arc
		static bool SnakeValid(List<SnakeVertex> V, bool Closed) {
			if (V.Count == 0) return true;
			if (!V.Exists(P => IsCorner(P.Type)) || !Closed && (!IsCorner(V[0].Type) || !IsCorner(V[V.Count - 1].Type))) return false;
			return SnakeSections(V, Closed).TrueForAll(Section => Section.Type != miriRex.SectionType.Circular || Section.End - Section.Beg == 2);
		}

		static List<SnakeSection> SnakeSections(List<SnakeVertex> V, bool Closed) {
			var List = new List<SnakeSection>();
			int N = V.Count, First = V.FindIndex(P => IsCorner(P.Type));
			if (N < 2 || First < 0) return List;
			int Last = Closed ? First + N : N - 1;
			for (int Beg = First; Beg < Last;) {
				int End = Beg + 1;
				while (End < Last && !IsCorner(V[End % N].Type)) End++;
				var Type = End - Beg == 1 ? miriRex.SectionType.Corner : miriRex.SectionType.Spline;
				for (int i = Beg + 1; i < End; i++)
					if (V[i % N].Type == miriRex.SectionType.Circular) Type = miriRex.SectionType.Circular;
				List.Add(new SnakeSection { Beg = Beg, End = End, Type = Type });
				Beg = End;
			}
			return List;
		}

		// The axis traced about every pixel: segments, arcs through three points, Catmull-Rom splines
		static List<AxisPoint> SnakeTrace(List<SnakeVertex> V, bool Closed) {
			var Trace = new List<AxisPoint>();
			var Sections = SnakeSections(V, Closed);
			int N = V.Count;
			void Add(double X, double Y, int Section, int Vertex) {
				var Last = Trace.Count == 0 ? default : Trace[Trace.Count - 1];
				double D = Trace.Count == 0 ? 0 : Math.Sqrt((X - Last.X) * (X - Last.X) + (Y - Last.Y) * (Y - Last.Y));
				if (Trace.Count == 0 || D > 1e-9) Trace.Add(new AxisPoint { X = X, Y = Y, S = Last.S + D, Section = Section, Vertex = Vertex % N });
			}
			void Line(SnakeVertex A, SnakeVertex B, int Section, int Vertex) {
				int Steps = Math.Max(1, (int)Math.Ceiling(Math.Sqrt((B.X - A.X) * (B.X - A.X) + (B.Y - A.Y) * (B.Y - A.Y))));
				for (int j = 0; j <= Steps; j++) Add(A.X + (B.X - A.X) * j / Steps, A.Y + (B.Y - A.Y) * j / Steps, Section, Vertex);
			}
			for (int k = 0; k < Sections.Count; k++) {
				int Beg = Sections[k].Beg, End = Sections[k].End;
				if (Sections[k].Type == miriRex.SectionType.Corner) Line(V[Beg % N], V[End % N], k, Beg);
				else if (Sections[k].Type == miriRex.SectionType.Circular) {
					SnakeVertex A = V[Beg % N], M = V[(Beg + 1) % N], B = V[End % N];
					double D = 2 * (A.X * (M.Y - B.Y) + M.X * (B.Y - A.Y) + B.X * (A.Y - M.Y));
					if (Math.Abs(D) < 1e-9) {                                                     // aligned points: two segments
						Line(A, M, k, Beg);
						Line(M, B, k, Beg + 1);
						continue;
					}
					double A2 = A.X * A.X + A.Y * A.Y, M2 = M.X * M.X + M.Y * M.Y, B2 = B.X * B.X + B.Y * B.Y;
					double Xc = (A2 * (M.Y - B.Y) + M2 * (B.Y - A.Y) + B2 * (A.Y - M.Y)) / D, Yc = (A2 * (B.X - M.X) + M2 * (A.X - B.X) + B2 * (M.X - A.X)) / D;
					double R = Math.Sqrt((A.X - Xc) * (A.X - Xc) + (A.Y - Yc) * (A.Y - Yc)), A0 = Math.Atan2(A.Y - Yc, A.X - Xc), Turn = 2 * Math.PI;
					double Sweep = ((Math.Atan2(B.Y - Yc, B.X - Xc) - A0) % Turn + Turn) % Turn, ToM = ((Math.Atan2(M.Y - Yc, M.X - Xc) - A0) % Turn + Turn) % Turn;
					if (ToM > Sweep) {                                                            // the arc through M turns the other way
						Sweep -= Turn;
						ToM -= Turn;
					}
					int Steps = Math.Max(2, (int)Math.Ceiling(Math.Abs(Sweep) * R));
					for (int j = 0; j <= Steps; j++)
						Add(Xc + R * Math.Cos(A0 + Sweep * j / Steps), Yc + R * Math.Sin(A0 + Sweep * j / Steps), k, Math.Abs(Sweep * j / Steps) < Math.Abs(ToM) ? Beg : Beg + 1);
				} else {
					var Q = new List<SnakeVertex>();
					for (int i = Beg; i <= End; i++) Q.Add(V[i % N]);
					int m = Q.Count - 1;                                                          // a smooth corner takes its tangent across
					var Prev = V[Beg % N].Type == miriRex.SectionType.SCorner && (Closed || Beg > 0) ? V[(Beg - 1 + N) % N] : new SnakeVertex(2 * Q[0].X - Q[1].X, 2 * Q[0].Y - Q[1].Y, 0);
					var Next = V[End % N].Type == miriRex.SectionType.SCorner && (Closed || End < N - 1) ? V[(End + 1) % N] : new SnakeVertex(2 * Q[m].X - Q[m - 1].X, 2 * Q[m].Y - Q[m - 1].Y, 0);
					for (int i = 0; i < m; i++) {
						SnakeVertex P0 = i == 0 ? Prev : Q[i - 1], P1 = Q[i], P2 = Q[i + 1], P3 = i == m - 1 ? Next : Q[i + 2];
						int Steps = Math.Max(2, (int)Math.Ceiling(1.5 * Math.Sqrt((P2.X - P1.X) * (P2.X - P1.X) + (P2.Y - P1.Y) * (P2.Y - P1.Y))));
						for (int j = 0; j <= Steps; j++) {
							double T = (double)j / Steps, T2 = T * T, T3 = T2 * T;
							Add(0.5 * (2 * P1.X + (P2.X - P0.X) * T + (2 * P0.X - 5 * P1.X + 4 * P2.X - P3.X) * T2 + (3 * P1.X - P0.X - 3 * P2.X + P3.X) * T3),
								0.5 * (2 * P1.Y + (P2.Y - P0.Y) * T + (2 * P0.Y - 5 * P1.Y + 4 * P2.Y - P3.Y) * T2 + (3 * P1.Y - P0.Y - 3 * P2.Y + P3.Y) * T3), k, Beg + i);
						}
					}
				}
			}
			return Trace;
		}

		// The point at an arc length of the axis, its section, and its unit normal (the tangent of the section turned a quarter)
		static void SnakeAt(List<AxisPoint> Trace, double At, bool Closed, out double X, out double Y, out double Nx, out double Ny, out int Section) {
			double Length = Trace[Trace.Count - 1].S;
			At = Closed ? (At % Length + Length) % Length : At;
			int First = SnakeLocate(Trace, At, out X, out Y), Last = First;
			Section = Trace[First].Section;
			while (First > 1 && Trace[First - 1].Section == Section) First--;
			while (Last < Trace.Count - 1 && Trace[Last + 1].Section == Section) Last++;
			SnakeLocate(Trace, Math.Max(Trace[First - 1].S, At - 1), out double X0, out double Y0);
			SnakeLocate(Trace, Math.Min(Trace[Last].S, At + 1), out double X1, out double Y1);
			double L = Math.Max(1e-9, Math.Sqrt((X1 - X0) * (X1 - X0) + (Y1 - Y0) * (Y1 - Y0)));
			Nx = -(Y1 - Y0) / L;
			Ny = (X1 - X0) / L;
		}

		// The trace point that ends the piece holding an arc length
		static int SnakeLocate(List<AxisPoint> Trace, double At, out double X, out double Y) {
			At = Math.Max(0, Math.Min(Trace[Trace.Count - 1].S, At));
			int Lo = 0, Hi = Trace.Count - 1;
			while (Hi - Lo > 1) {
				int Mid = (Lo + Hi) / 2;
				if (Trace[Mid].S <= At) Lo = Mid;
				else Hi = Mid;
			}
			double T = (At - Trace[Lo].S) / Math.Max(1e-9, Trace[Hi].S - Trace[Lo].S);
			X = Trace[Lo].X + T * (Trace[Hi].X - Trace[Lo].X);
			Y = Trace[Lo].Y + T * (Trace[Hi].Y - Trace[Lo].Y);
			return Hi;
		}

		static void SnakeDrawAxis(List<AxisPoint> Trace) {
			if (Trace.Count > 1) Polyline(Trace.ConvertAll(P => Device(P.X, P.Y)).ToArray(), false, 0);
		}

		// Corners have square handles, arc and spline points round ones
		static void SnakeDrawHandles(List<SnakeVertex> V) {
			foreach (var P in V) Handle(P.X, P.Y, !IsCorner(P.Type), HandleSize);
		}
	}
}
