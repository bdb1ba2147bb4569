using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// An edge of a profile: a monotonic run of the gray values, at the subpixel crossing of its middle level
		internal sealed class SnakeEdge {
			public double T, Step, Slope;                                           // T: along the profile, from the axis
			public int Span;
			public bool Raising;
		}

		// A profile across the axis, its edges and the deviation from the ideal shape (positive: excess of matter)
		internal sealed class SnakeProfile {
			public double X, Y, Nx, Ny, Fitted, Width, Deviation;
			public int Section, Anomaly;                                            // Anomaly: -1 in an intrusion, 1 in a protrusion
			public bool Found, HasFit;
			public SnakeEdge First, Second;
		}

		// The edge selections of EdgeSelection; a selection of 0 or more takes the edge of that index
		const int SnakeBestSlope = -2147483647, SnakeBestStep = -2147483646, SnakeBestSpan = -2147483645, SnakeOverCenter = -2147483644;

		// SnakeGauge.Clear
		public static void air(miriRex.Snake* This) => miriRex_Snake__Clear(This);
		// SnakeGauge.Close
		public static void ais(miriRex.Snake* This, bool Enable) => Close(This, Enable);
		// SnakeGauge.Delete
		public static void aiv(miriRex.Snake* This) => miriRex_Snake__Delete(This);
		// SnakeGauge.Retype
		public static bool aiw(miriRex.Snake* This, miriRex.SectionType Type, bool CheckOnly) => Retype(This, Type, CheckOnly);
		// SnakeGauge.HitType
		public static miriRex.SectionType aiy(miriRex.Snake* This) => HitType(This);
		// SnakeGauge.Register
		public static void aiz(miriRex.Snake* This) => Register(This);
		public static void aiz(miriRex.Snake* This, miriRex.Geometry* Transform) => Register(This, Transform);
		public static void aiz(miriRex.Snake* This, miriRex.Locator* Search, int Index) => Register(This, Search, Index);
		// SnakeGauge.DrawPolyline
		public static void ajb(miriRex.Snake* This, bool Vertices) => miriRex_Snake__DrawPolyline(This, Vertices);

		// SnakeGauge..ctor
		public static miriRex.SnakeGauge* aqg(miriRex.SnakeGauge* This) {
			*This = default;
			SnakeOf(miriRex_Snake__ctor((miriRex.Snake*)This)).Gauge = true;
			This->Breadth = This->NominalWidth = 20;
			This->Density = 5;
			This->Thickness = 1;
			This->Noise = This->Noise2 = 4;
			This->Polarity = This->Polarity2 = (int)miriRex.Polarities.Both;
			This->Selection = This->Selection2 = SnakeBestStep;
			This->MaxDeviation = 5;
			return This;
		}

		// SnakeGauge.ClearAll
		public static void aqh(miriRex.SnakeGauge* This) {
			miriRex_Snake__Clear((miriRex.Snake*)This);
			// Clearing the snake leaves the profiles, so they are cleared here.
			SnakeOf((miriRex.Snake*)This).Profiles.Clear();
		}

		// SnakeGauge.InspectEdge
		public static void aqj(miriRex.SnakeGauge* This, miriRex.Image* Src, bool Fit) => SnakeInspect(This, Src, Fit, false);
		// SnakeGauge.InspectRibbon
		public static void aqk(miriRex.SnakeGauge* This, miriRex.Image* Src, bool Fit) => SnakeInspect(This, Src, Fit, true);

		// SnakeGauge.Type: Corner for a straight segment
		public static miriRex.SectionType aql(miriRex.SnakeGauge* This, int SectionIndex) {
			var Snake = (miriRex.Snake*)This;
			var Sections = SnakeSections(SnakeOf(Snake).Vertices, Snake->Closed);
			// An index out of range raises the error and gives 0.
			if (SectionIndex >= 0 && SectionIndex < Sections.Count) return Sections[SectionIndex].Type;
			Raise(miriRex.ErrorCodes.OutOfRange, "SnakeGauge::Type", "No such section");
			return 0;
		}

		// SnakeGauge.NumProfiles
		public static int aqm(miriRex.SnakeGauge* This, int SectionIndex) => SnakeProfiles(This, SectionIndex).Count;

		// SnakeGauge.Intrusions: the percentage of the profiles in intrusions
		public static double aqn(miriRex.SnakeGauge* This, int SectionIndex) => SnakePercentage(SnakeProfiles(This, SectionIndex), -1);
		// SnakeGauge.Protrusions
		public static double aqo(miriRex.SnakeGauge* This, int SectionIndex) => SnakePercentage(SnakeProfiles(This, SectionIndex), 1);

		// SnakeGauge.MaxIntrusion
		public static double aqp(miriRex.SnakeGauge* This, int SectionIndex) => SnakeProfiles(This, SectionIndex).Where(P => P.Found).Select(P => P.Deviation).DefaultIfEmpty().Min(D => Math.Min(D, 0));
		// SnakeGauge.MaxProtrusion
		public static double aqq(miriRex.SnakeGauge* This, int SectionIndex) => SnakeProfiles(This, SectionIndex).Where(P => P.Found).Select(P => P.Deviation).DefaultIfEmpty().Max(D => Math.Max(D, 0));

		// SnakeGauge.Deviation: root-mean-square or mean absolute
		public static double aqr(miriRex.SnakeGauge* This, int SectionIndex) {
			var D = SnakeProfiles(This, SectionIndex).Where(P => P.Found).Select(P => P.Deviation).ToList();
			// With no profile found, the deviation is 0.
			if (D.Count == 0) return 0;
			// RMS is a flag: any nonzero value selects root-mean-square.
			return This->RMS != 0 ? Math.Sqrt(D.Average(V => V * V)) : D.Average(V => Math.Abs(V));
		}

		// The profiles of a section, or all of them for a negative index
		static List<SnakeProfile> SnakeProfiles(miriRex.SnakeGauge* This, int Section) =>
			SnakeOf((miriRex.Snake*)This).Profiles.FindAll(P => Section < 0 || P.Section == Section);

		/// <summary>
		/// The percentage is over all profiles, including those not found, whose Anomaly is 0. With
		/// no profiles it is 0.
		/// </summary>
		static double SnakePercentage(List<SnakeProfile> Profiles, int Anomaly) =>
			Profiles.Count == 0 ? 0 : 100.0 * Profiles.Count(P => P.Anomaly == Anomaly) / Profiles.Count;

		// SnakeGauge.Sample: one column per pixel along the axis, one row per pixel across, from -Breadth to Breadth
		public static void aqx(miriRex.SnakeGauge* This, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) {
			var Snake = (miriRex.Snake*)This;
			var Trace = SnakeTrace(SnakeOf(Snake).Vertices, Snake->Closed);
			if (Trace.Count < 2) return;
			// There is at least one column. Row B lies on the axis.
			int Width = Math.Max(1, (int)Math.Round(Trace[Trace.Count - 1].S)), B = (int)Math.Round(This->Breadth);
			afr(Dst, Width, 2 * B + 1, (miriRex.PixelTypes)Src->Type, null, 0, 0);
			for (int U = 0; U < Width; U++) {
				// Columns are sampled at their centers.
				SnakeAt(Trace, U + 0.5, Snake->Closed, out double X, out double Y, out double Nx, out double Ny, out int Section);
				for (int V = 0; V <= 2 * B; V++)
					SetGray(Dst, U, V, Interpolate ? Bilinear(Src, X + (V - B) * Nx - 0.5, Y + (V - B) * Ny - 0.5) : Nearest(Src, X + (V - B) * Nx, Y + (V - B) * Ny));
			}
		}

		// SnakeGauge.Read
		public static void aqy(miriRex.SnakeGauge* This, char* PathName) => SnakeRead(This, new string(PathName));
		public static void aqy(miriRex.SnakeGauge* This, sbyte* PathName) => SnakeRead(This, new string(PathName));
		// SnakeGauge.Write
		public static void aqz(miriRex.SnakeGauge* This, char* PathName) => SnakeWrite(This, new string(PathName));
		public static void aqz(miriRex.SnakeGauge* This, sbyte* PathName) => SnakeWrite(This, new string(PathName));

		// SnakeGauge.Draw: the axis, the ribbon sides at the breadth, the vertex handles, handles on the sides
		public static void arc(miriRex.SnakeGauge* This, bool Axis, bool Handles, bool BreadthHandles) {
			var Snake = (miriRex.Snake*)This;
			var S = SnakeOf(Snake);
			var Trace = SnakeTrace(S.Vertices, Snake->Closed);
			if (Axis) SnakeDrawAxis(Trace);
			if (Trace.Count > 1) {
				// PreciseDrawing samples every pixel.
				double Length = Trace[Trace.Count - 1].S, Step = fm ? 1 : Math.Max(1, This->Density), B = This->Breadth;
				foreach (int Side in new[] { -1, 1 }) {
					var Points = new List<PointF>();
					// Stepping past the end and clamping puts the last point exactly at the end:
					// Length 10 with Step 4 gives 0, 4, 8, 10.
					for (double At = 0; At < Length + Step; At += Step) {
						SnakeAt(Trace, Math.Min(At, Length), Snake->Closed, out double X, out double Y, out double Nx, out double Ny, out int Section);
						Points.Add(Device(X + Side * B * Nx, Y + Side * B * Ny));
					}
					Polyline(Points.ToArray(), false, 0);
					if (BreadthHandles) {
						SnakeAt(Trace, Length / 2, Snake->Closed, out double X, out double Y, out double Nx, out double Ny, out int Section);
						Handle(X + Side * B * Nx, Y + Side * B * Ny, false, HandleSize);
					}
				}
			}
			if (Handles) SnakeDrawHandles(S.Vertices);
		}

		// SnakeGauge.DrawEdge
		public static void ard(miriRex.SnakeGauge* This, bool Profiles, bool Crosses) => SnakeDrawEdges(This, Profiles, Crosses, P => P.First);

		// SnakeGauge.DrawRibbon
		public static void are(miriRex.SnakeGauge* This, bool Profiles, bool Crosses) {
			var Snake = (miriRex.Snake*)This;
			SnakeDrawAxis(SnakeTrace(SnakeOf(Snake).Vertices, Snake->Closed));
			SnakeDrawEdges(This, Profiles, Crosses, P => P.First);
			SnakeDrawEdges(This, false, Crosses, P => P.Second);
		}

		// SnakeGauge.DrawFit: where the profiles meet the fitted lines and circles
		public static void arf(miriRex.SnakeGauge* This) =>
			SnakePolylines(SnakeOf((miriRex.Snake*)This).Profiles, P => P.HasFit ? new PointF?(new PointF((float)(P.X + P.Fitted * P.Nx), (float)(P.Y + P.Fitted * P.Ny))) : null);

		// SnakeGauge.PreciseDrawing
		public static bool fm;

		// SnakeGauge.Release
		public static void ib(miriRex.SnakeGauge* This) => miriRex_Snake__dtor((miriRex.Snake*)This);

		// The edges found, joined along the axis; the profiles, crosses on the edges, dots on the anomalies
		static void SnakeDrawEdges(miriRex.SnakeGauge* This, bool Profiles, bool Crosses, Func<SnakeProfile, SnakeEdge> Edge) {
			var List = SnakeOf((miriRex.Snake*)This).Profiles;
			double B = This->Breadth;
			if (Profiles) foreach (var P in List) Line(P.X - B * P.Nx, P.Y - B * P.Ny, P.X + B * P.Nx, P.Y + B * P.Ny, 0);
			PointF? At(SnakeProfile P) => Edge(P) == null ? null : new PointF?(new PointF((float)(P.X + Edge(P).T * P.Nx), (float)(P.Y + Edge(P).T * P.Ny)));
			SnakePolylines(List, At);
			foreach (var P in List)
				if (At(P) is PointF E) {
					if (Crosses) Cross(E.X, E.Y, HandleSize);
					if (P.Anomaly != 0) Dot(E.X, E.Y, HandleSize);
				}
		}

		// Polylines through the points of consecutive profiles, broken where a profile has none or the section changes
		static void SnakePolylines(List<SnakeProfile> Profiles, Func<SnakeProfile, PointF?> At) {
			var Run = new List<PointF>();
			// The extra pass with a null point flushes the last run.
			for (int i = 0; i <= Profiles.Count; i++) {
				var P = i < Profiles.Count ? At(Profiles[i]) : null;
				// When P is null the index check is skipped, so Profiles[i] is never read past the
				// end.
				if (P == null || i > 0 && Profiles[i].Section != Profiles[i - 1].Section) {
					if (Run.Count > 1) Polyline(Run.ToArray(), false, 0);
					Run.Clear();
				}
				if (P != null) Run.Add(Device(P.Value.X, P.Value.Y));
			}
		}

		// Profiles every Density pixels along the axis, Thickness lines wide; one edge, or a pair of edges on either side of the axis
		static void SnakeInspect(miriRex.SnakeGauge* This, miriRex.Image* Src, bool Fit, bool Ribbon) {
			var Snake = (miriRex.Snake*)This;
			var S = SnakeOf(Snake);
			var Trace = SnakeTrace(S.Vertices, Snake->Closed);
			S.Profiles = new List<SnakeProfile>();
			if (Trace.Count < 2) return;
			int B = (int)Math.Round(This->Breadth), Thickness = Math.Max(1, This->Thickness);
			// F is reused for every profile; each entry is reset before its sum.
			var F = new double[2 * B + 1];
			// Profiles sit at the middle of each Density interval: Density 5 on a length of 23
			// gives 2.5, 7.5, 12.5, 17.5 and 22.5.
			for (double At = Math.Max(1, This->Density) / 2.0; At < Trace[Trace.Count - 1].S; At += Math.Max(1, This->Density)) {
				var P = new SnakeProfile();
				SnakeAt(Trace, At, Snake->Closed, out P.X, out P.Y, out P.Nx, out P.Ny, out P.Section);
				for (int i = 0; i <= 2 * B; i++) {
					F[i] = 0;
					for (int j = 0; j < Thickness; j++) {
						// The lines are centered on the profile: Thickness 3 gives -1, 0, 1 and
						// Thickness 2 gives -0.5, 0.5.
						double U = j - (Thickness - 1) / 2.0;                                     // along the axis
						// (Ny, -Nx) runs along the axis. The -0.5 moves to pixel centers for the
						// bilinear sampling. Dividing each sample by Thickness makes F the mean of
						// the lines.
						F[i] += Bilinear(Src, P.X + (i - B) * P.Nx + U * P.Ny - 0.5, P.Y + (i - B) * P.Ny - U * P.Nx - 0.5) / Thickness;
					}
				}
				var Edges = SnakeEdges(F, This->Noise);
				// Index B of the profile is on the axis, so after the shift T is signed from the
				// axis.
				Edges.ForEach(E => E.T -= B);
				// In ribbon mode the first edge must lie before the axis (T < 0). A limit of B + 1
				// admits every edge, because T never exceeds B.
				P.First = SnakeSelect(Edges, This->Polarity, This->MinimumStep, This->MinimumSlope, This->MaximumSpan, This->Selection, Ribbon ? 0 : B + 1);
				if (Ribbon) {
					Edges = SnakeEdges(F, This->Noise2);
					Edges.ForEach(E => E.T -= B);
					// The second edge is taken only on or after the axis.
					P.Second = SnakeSelect(Edges.FindAll(E => E.T >= 0), This->Polarity2, This->MinimumStep2, This->MinimumSlope2, This->MaximumSpan2, This->Selection2, B + 1);
				}
				// A ribbon profile counts only with both edges.
				P.Found = P.First != null && (!Ribbon || P.Second != null);
				S.Profiles.Add(P);
			}
			var Sections = SnakeSections(S.Vertices, Snake->Closed);
			for (int k = 0; k < Sections.Count; k++) {
				var List = S.Profiles.FindAll(P => P.Section == k && P.Found);
				if (Ribbon) {
					// First.T is negative and Second.T is not, so the width is their distance
					// apart.
					foreach (var P in List) P.Width = P.Second.T - P.First.T;
					// With Fit, the nominal is the section's own mean width, so its deviations
					// average to zero.
					double Nominal = Fit && List.Count > 0 ? List.Average(P => P.Width) : This->NominalWidth;
					foreach (var P in List) P.Deviation = P.Width - Nominal;
				} else {
					if (Fit && Sections[k].Type != miriRex.SectionType.Spline) SnakeFit(List, Sections[k].Type == miriRex.SectionType.Circular);
					// Positive deviation means excess of matter, whichever way the edge runs.
					// Without a fit, Fitted stays 0, so the deviation is measured from the axis.
					foreach (var P in List) P.Deviation = (P.First.T - P.Fitted) * (P.First.Raising ? -1 : 1);   // matter lies after a raising edge
				}
			}
			SnakeAnomalies(S.Profiles, This->MaxDeviation, Math.Max(1, This->Density), Snake->AnomaliesLength, Snake->Closed);
		}

		// Where each profile meets the least-squares line, or circle, of the edge points of its section
		static void SnakeFit(List<SnakeProfile> List, bool Circle) {
			var X = List.ConvertAll(P => P.X + P.First.T * P.Nx);
			var Y = List.ConvertAll(P => P.Y + P.First.T * P.Ny);
			// With fewer than 2 points, or 3 for a circle, no profile gets HasFit and Fitted stays
			// 0.
			if (List.Count < (Circle ? 3 : 2)) return;
			double Mx = X.Average(), My = Y.Average(), Sxx = 0, Syy = 0, Sxy = 0, Sxz = 0, Syz = 0, Sz = 0;
			for (int i = 0; i < List.Count; i++) {
				double U = X[i] - Mx, V = Y[i] - My, Z = U * U + V * V;
				Sxx += U * U; Syy += V * V; Sxy += U * V; Sxz += U * Z; Syz += V * Z; Sz += Z;
			}
			for (int i = 0; i < List.Count; i++) {
				var P = List[i];
				double T;
				if (!Circle) {                                                              // total least squares: the principal direction
					// A is the principal direction of the scatter, the line minimizing
					// perpendicular distances through the mean.
					double A = 0.5 * Math.Atan2(2 * Sxy, Sxx - Syy), Dx = Math.Cos(A), Dy = Math.Sin(A), Cross = P.Nx * Dy - P.Ny * Dx;
					// A profile parallel to the line never meets it.
					if (Math.Abs(Cross) < 1e-9) continue;
					// T solves (P + T N - M) × D = 0, so P + T N lies on the line.
					T = ((Mx - P.X) * Dy - (My - P.Y) * Dx) / Cross;
				} else {                                                                    // Kasa: U^2 + V^2 + D U + E V + F = 0, centered
					double Det = Sxx * Syy - Sxy * Sxy;
					// A zero determinant means the points are collinear, so there is no circle.
					if (Math.Abs(Det) < 1e-9) continue;
					// The coordinates are centered, so the sums of U and V are zero and F reduces
					// to -Sz / N.
					double D = -(Sxz * Syy - Syz * Sxy) / Det, E = -(Syz * Sxx - Sxz * Sxy) / Det, Fc = -Sz / List.Count;
					double Xc = Mx - D / 2, Yc = My - E / 2, R2 = D * D / 4 + E * E / 4 - Fc;
					// T solves |W + T N|² = R2 for a unit normal, a quadratic with
					// half-coefficient Half. A negative discriminant means the profile misses the
					// circle, and that profile keeps no fit.
					double Wx = P.X - Xc, Wy = P.Y - Yc, Half = P.Nx * Wx + P.Ny * Wy, Disc = Half * Half - (Wx * Wx + Wy * Wy - R2);
					if (Disc < 0) continue;
					double T0 = -Half - Math.Sqrt(Disc), T1 = -Half + Math.Sqrt(Disc);
					// Of the two crossings, take the one nearer the measured edge.
					T = Math.Abs(T0 - P.First.T) < Math.Abs(T1 - P.First.T) ? T0 : T1;
				}
				P.Fitted = T;
				P.HasFit = true;
			}
		}

		// Runs of profiles deviating beyond the maximum the same way, at least Length pixels long (around a closed snake)
		static void SnakeAnomalies(List<SnakeProfile> List, double MaxDeviation, int Density, int Length, bool Closed) {
			int N = List.Count, Start = 0;
			var Sign = List.ConvertAll(P => P.Found && Math.Abs(P.Deviation) > MaxDeviation ? Math.Sign(P.Deviation) : 0);
			// Around a closed snake, start at the first change of sign, so a run that wraps past
			// the last profile is measured as one run. If every sign is equal, Start reaches N and
			// is reset to 0.
			if (Closed) while (Start < N && Sign[Start] == Sign[(Start + N - 1) % N]) Start++;
			if (Start == N) Start = 0;
			for (int k = 0; k < N;) {
				int Run = 1;
				while (k + Run < N && Sign[(Start + k + Run) % N] == Sign[(Start + k) % N]) Run++;
				// A run counts only if its profiles cover the length: with Density 5 and
				// AnomaliesLength 20 it needs 4 profiles. Runs of sign 0 always give 0.
				for (int i = k; i < k + Run; i++) List[(Start + i) % N].Anomaly = Run * Density >= Length ? Sign[(Start + i) % N] : 0;
				k += Run;
			}
		}

		// The monotonic runs of a profile, between extrema that differ by more than the noise
		static List<SnakeEdge> SnakeEdges(double[] F, int Noise) {
			var Edges = new List<SnakeEdge>();
			int Lo = 0, Hi = 0, Start = 0, End = 0, Dir = 0;
			for (int i = 1; i < F.Length; i++) {
				if (Dir == 0) {
					if (F[i] < F[Lo]) Lo = i;
					if (F[i] > F[Hi]) Hi = i;
					// No direction is set until the values climb above the running minimum, or
					// fall below the running maximum, by more than the noise. The run starts at
					// that extremum.
					if (F[i] - F[Lo] > Noise) { Dir = 1; Start = Lo; End = i; }
					else if (F[Hi] - F[i] > Noise) { Dir = -1; Start = Hi; End = i; }
				} else if (Dir * (F[i] - F[End]) > 0) End = i;
				else if (Dir * (F[End] - F[i]) > Noise) {
					// A reversal beyond the noise closes the run at its extremum End, which also
					// starts the next run.
					Edges.Add(SnakeRun(F, Start, End, Noise));
					Start = End;
					End = i;
					Dir = -Dir;
				}
			}
			// The last run is kept even though it never reversed.
			if (Dir != 0) Edges.Add(SnakeRun(F, Start, End, Noise));
			return Edges;
		}

		// The run without its flat ends: its step, steepest slope, span, and where it crosses its middle level
		static SnakeEdge SnakeRun(double[] F, int A, int B, int Noise) {
			int Beg = A, End = B;
			while (Beg < End && Math.Abs(F[Beg + 1] - F[A]) <= Noise) Beg++;
			while (End > Beg && Math.Abs(F[End - 1] - F[B]) <= Noise) End--;
			var Edge = new SnakeEdge { T = Beg, Step = Math.Abs(F[B] - F[A]), Span = End - Beg, Raising = F[B] > F[A] };
			double Middle = (F[A] + F[B]) / 2;
			// The steepest slope is the largest difference between neighbouring samples, in gray
			// levels per pixel.
			for (int i = Beg; i < End; i++) Edge.Slope = Math.Max(Edge.Slope, Math.Abs(F[i + 1] - F[i]));
			for (int i = Beg; i < End; i++)
				if ((F[i] - Middle) * (F[i + 1] - Middle) <= 0 && F[i + 1] != F[i]) {
					Edge.T = i + (Middle - F[i]) / (F[i + 1] - F[i]);
					break;
				}
			return Edge;
		}

		// The edge of the polarity (none set: both) and thresholds (no maximum span: 0), by the selection, before a limit
		static SnakeEdge SnakeSelect(List<SnakeEdge> Edges, int Polarity, int MinimumStep, int MinimumSlope, int MaximumSpan, int Selection, double Before) {
			var Valid = Edges.FindAll(E => E.T < Before && (Polarity == 0 || (Polarity & (int)(E.Raising ? miriRex.Polarities.Raising : miriRex.Polarities.Falling)) != 0)
				&& E.Step >= MinimumStep && E.Slope >= MinimumSlope && (MaximumSpan <= 0 || E.Span <= MaximumSpan));
			// A selection of 0 or more indexes the valid edges in profile order, and gives null if
			// there are too few.
			if (Selection >= 0) return Selection < Valid.Count ? Valid[Selection] : null;
			// For SnakeOverCenter the score is -|T|, so the edge nearest the axis wins.
			Func<SnakeEdge, double> Score = Selection == SnakeBestSlope ? E => E.Slope : Selection == SnakeBestSpan ? E => E.Span : Selection == SnakeOverCenter ? E => -Math.Abs(E.T) : (Func<SnakeEdge, double>)(E => E.Step);
			// The ordering is stable, so ties keep the earliest edge. An empty list gives null.
			return Valid.OrderByDescending(Score).FirstOrDefault();
		}

		// Fields written and read as "Name value" lines: doubles, then the ints from Density (+64) to Selection2 (+116)
		static readonly string[] SnakeDoubles = { "Breadth", "NominalWidth", "MaxDeviation" };
		/// <summary>
		/// Byte offsets of the double fields in the gauge. The ints are read as one block of 14
		/// from +64, so SnakeInts must follow the field order: Selection2, the 14th, is at 64 + 13
		/// * 4 = 116.
		/// </summary>
		static readonly int[] SnakeDoubleOffsets = { 56, 120, 128 };
		static readonly string[] SnakeInts = { "Density", "Thickness", "MinimumStep", "MinimumSlope", "MaximumSpan", "Noise",
			"MinimumStep2", "MinimumSlope2", "MaximumSpan2", "Noise2", "Polarity", "Polarity2", "Selection", "Selection2" };

		// The engine's snake file: a header, Closed, the vertices (X Y Type), the parameters
		static void SnakeWrite(miriRex.SnakeGauge* This, string PathName) {
			var Snake = (miriRex.Snake*)This;
			var S = SnakeOf(Snake);
			var Text = new StringBuilder("miriRex SnakeGauge 1\n");
			Text.Append(FormattableString.Invariant($"Closed {(Snake->Closed ? 1 : 0)}\nVertices {S.Original.Count}\n"));
			// R formats doubles so they read back to the same value, and Invariant keeps the
			// decimal point.
			foreach (var V in S.Original) Text.Append(FormattableString.Invariant($"{V.X:R} {V.Y:R} {(int)V.Type}\n"));
			for (int i = 0; i < SnakeDoubles.Length; i++) Text.Append(FormattableString.Invariant($"{SnakeDoubles[i]} {*(double*)((byte*)This + SnakeDoubleOffsets[i]):R}\n"));
			for (int i = 0; i < SnakeInts.Length; i++) Text.Append(FormattableString.Invariant($"{SnakeInts[i]} {((int*)((byte*)This + 64))[i]}\n"));
			Text.Append(FormattableString.Invariant($"RMS {This->RMS}\nAnomaliesLength {Snake->AnomaliesLength}\n"));
			try {
				File.WriteAllText(PathName, Text.ToString());
			} catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "SnakeGauge::Write", E.Message);
			}
		}

		static void SnakeRead(miriRex.SnakeGauge* This, string PathName) {
			var Snake = (miriRex.Snake*)This;
			string[] Lines;
			try {
				Lines = File.ReadAllLines(PathName);
			} catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotOpen, "SnakeGauge::Read", E.Message);
				return;
			}
			// The header must match exactly.
			if (Lines.Length == 0 || Lines[0] != "miriRex SnakeGauge 1") {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "SnakeGauge::Read", "Not a snake gauge file");
				return;
			}
			var Vertices = new List<SnakeVertex>();
			var Values = new Dictionary<string, double>();
			try {
				for (int i = 1; i < Lines.Length; i++) {
					var Words = Lines[i].Split(' ');
					if (Words.Length < 2) continue;
					// Every other line is "Name value". A repeated name keeps its last value.
					Values[Words[0]] = double.Parse(Words[1], CultureInfo.InvariantCulture);
					if (Words[0] == "Vertices")
						for (int n = 0; n < Values["Vertices"]; n++) {
							// The vertex lines are consumed here so they are not parsed as names.
							// Missing or short lines throw IndexOutOfRangeException, which is
							// reported as a bad file.
							Words = Lines[++i].Split(' ');
							Vertices.Add(new SnakeVertex(double.Parse(Words[0], CultureInfo.InvariantCulture), double.Parse(Words[1], CultureInfo.InvariantCulture), (miriRex.SectionType)int.Parse(Words[2])));
						}
				}
			} catch (Exception E) when (E is FormatException || E is IndexOutOfRangeException) {
				Raise(miriRex.ErrorCodes.CannotRead, "SnakeGauge::Read", "Bad snake gauge file");
				return;
			}
			var S = SnakeOf(Snake);
			S.Vertices = Vertices;
			S.Profiles = new List<SnakeProfile>();
			// Without a Closed line the snake is open.
			Snake->Closed = Values.TryGetValue("Closed", out double Closed) && Closed != 0;
			for (int i = 0; i < SnakeDoubles.Length; i++)
				if (Values.TryGetValue(SnakeDoubles[i], out double V)) *(double*)((byte*)This + SnakeDoubleOffsets[i]) = V;
			for (int i = 0; i < SnakeInts.Length; i++)
				if (Values.TryGetValue(SnakeInts[i], out double V)) ((int*)((byte*)This + 64))[i] = (int)V;
			if (Values.TryGetValue("RMS", out double Rms)) This->RMS = (sbyte)Rms;
			if (Values.TryGetValue("AnomaliesLength", out double Length)) Snake->AnomaliesLength = (int)Length;
			// Handle and hit state refer to the old vertices, so they are reset.
			Snake->Handle = 0;
			Snake->HitIndex = -1;
			SnakeEdited(Snake);
		}
	}
}
