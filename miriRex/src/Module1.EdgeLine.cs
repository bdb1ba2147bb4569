using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// EdgeArc.NumPoints, EdgeEllipse.NumPoints, EdgeLine.NumPoints, EdgeRectangle.NumPoints
		public static int aes(miriRex.EdgePoint* This, miriRex.Polarities Polarity) {
			int Count = 0;
			// Counts the edges of every profile from the last detection, not only the chosen ones.
			// An edge counts when its polarity shares a bit with the requested one.
			foreach (var E in State<List<Edge>>(&This->State))
				if ((E.Polarity & (int)Polarity) != 0) Count++;
			return Count;
		}

		// EdgeLine..ctor
		public static miriRex.EdgeLine* ajz(miriRex.EdgeLine* This) {
			This->Breadth = 1;
			This->MinimumStep = 20;
			This->Polarity = (int)miriRex.Polarities.Both;
			This->Width = 20;
			This->Density = 1;
			This->Oblique = true;
			This->SampleIndex = -1;                                                  // All
			return This;
		}

		// EdgeLine.Locate: the gauge takes its place along its reference line, with the given width
		public static void aka(miriRex.EdgeLine* This, double Width) {
			This->Width = Width;
			Layout(This);
		}

		// EdgeLine.Detect
		public static bool akb(miriRex.EdgeLine* This, miriRex.Image* Src, int EdgeIndex) => akb(This, Src, null, EdgeIndex);

		public static bool akb(miriRex.EdgeLine* This, miriRex.Image* Src, miriRex.Geometry* Calibrator, int EdgeIndex) {
			// Laid out first so that NumSamples and the sampled area follow any change to the
			// endpoints, width, density or clearance since the last layout.
			Layout(This);
			// All the edges found live in the EdgePoint state and the chosen points in the
			// EdgeLine state. Both are emptied so that a failed detection keeps nothing from the
			// previous one.
			var Edges = State<List<Edge>>(&((miriRex.EdgePoint*)This)->State);
			var Line = State<EdgeLineState>(&This->State);
			Edges.Clear();
			Line.Points.Clear();
			for (int k = 0; k < This->NumSamples; k++)
				if (This->SampleIndex < 0 || This->SampleIndex == k) {
					var Found = ProfileEdges(This, Src, k, out int Center);
					Edges.AddRange(Found);
					var Chosen = Select(Found, This->Polarity, EdgeIndex, Center);
					// The third value 1 enters the point into the fit; FitLine may turn it to 0
					// for an outlier.
					if (Chosen != null) Line.Points.Add(new[] { Chosen.X, Chosen.Y, 1 });
				}
			// One point is enough when a single profile is read, since FitLine then keeps the
			// direction of the reference line. Reading all profiles needs two points at least.
			Line.Fitted = Line.Points.Count >= (This->SampleIndex < 0 ? 2 : 1);
			This->NumFittedPoints = Line.Points.Count;
			// The results are zeroed before the early return, so a failed detection reports no
			// line and no deviation.
			This->NumDetectedPoints = 0;
			This->Deviation = This->RobustDeviation = This->FittedAngle = 0;
			This->FittedX0 = This->FittedY0 = This->FittedX1 = This->FittedY1 = 0;
			if (!Line.Fitted) return false;
			FitLine(This, Line);
			// The fitted ends are kept in world units through the calibrator, while the state
			// keeps them in image units.
			miriRex.Geometry.ToWorld(Calibrator, Line.X0, Line.Y0, out This->FittedX0, out This->FittedY0);
			miriRex.Geometry.ToWorld(Calibrator, Line.X1, Line.Y1, out This->FittedX1, out This->FittedY1);
			This->FittedAngle = Math.Atan2(This->FittedY1 - This->FittedY0, This->FittedX1 - This->FittedX0) * UnitAngle;
			return true;
		}

		// EdgeLine.Realign
		public static void akd(miriRex.EdgeLine* This) {
			var Line = State<EdgeLineState>(&This->State);
			// Nothing moves until a detection has fitted a line. The reference line then takes the
			// fitted ends, in image coordinates.
			if (!Line.Fitted) return;
			This->X0 = Line.X0; This->Y0 = Line.Y0;
			This->X1 = Line.X1; This->Y1 = Line.Y1;
			Layout(This);
		}

		// EdgeLine.Read: the format of Write
		public static void ake(miriRex.EdgeLine* This, char* PathName) => ReadEdgeLine(This, new string(PathName));
		public static void ake(miriRex.EdgeLine* This, sbyte* PathName) => ReadEdgeLine(This, new string(PathName));

		// EdgeLine.Write: a text file, one parameter a line
		public static void akf(miriRex.EdgeLine* This, char* PathName) => WriteEdgeLine(This, new string(PathName));
		public static void akf(miriRex.EdgeLine* This, sbyte* PathName) => WriteEdgeLine(This, new string(PathName));

		// EdgeLine.Draw: the sampled area, the reference line (arrowed along the line), the fitted line, the points
		public static void akg(miriRex.EdgeLine* This, bool Handles, bool Points) => akg(This, null, Handles, Points);

		public static void akg(miriRex.EdgeLine* This, miriRex.Geometry* Calibrator, bool Handles, bool Points) {
			Frame(This, out double Dx, out double Dy, out double Nx, out double Ny);
			// The sampled area reaches half the width on each side of the reference line.
			double H = This->Width / 2;
			Polyline(new[] { Device(This->X0 - H * Nx, This->Y0 - H * Ny), Device(This->X1 - H * Nx, This->Y1 - H * Ny),
				Device(This->X1 + H * Nx, This->Y1 + H * Ny), Device(This->X0 + H * Nx, This->Y0 + H * Ny) }, true, 0);
			Line(This->X0, This->Y0, This->X1, This->Y1, 1);
			var State = State<EdgeLineState>(&This->State);
			if (State.Fitted) {
				// The ends are mapped back with the calibrator given here, so one other than
				// Detect's places the line elsewhere.
				miriRex.Geometry.ToImage(Calibrator, This->FittedX0, This->FittedY0, out double X0, out double Y0);
				miriRex.Geometry.ToImage(Calibrator, This->FittedX1, This->FittedY1, out double X1, out double Y1);
				Line(X0, Y0, X1, Y1, 0);
			}
			// Points used by the fit are drawn as dots, rejected ones as crosses.
			if (Points)
				foreach (var P in State.Points)
					if (P[2] != 0) Dot(P[0], P[1], 3);
					else Cross(P[0], P[1], 5);                                        // an outlier
			if (Handles)
				foreach (var Hd in EdgeLineHandles(This))
					Handle(Hd.Item2, Hd.Item3, Hd.Item1 == miriRex.DraggingHandles.AllHandle, HandleSize);
		}

		// EdgeLine.HitHandle: an endpoint, the width handle, else the whole gauge when the cursor is over its area
		public static miriRex.DraggingHandles akh(miriRex.EdgeLine* This, int CursorX, int CursorY) {
			// Nearest starts at the handle size in image pixels, so only handles within that
			// square distance qualify. Each hit narrows it, and on a tie the later handle of
			// EdgeLineHandles wins.
			double X = ToImageX(CursorX), Y = ToImageY(CursorY), Nearest = HandleSize / Zoom;
			var Hit = miriRex.DraggingHandles.NoHandle;
			foreach (var Hd in EdgeLineHandles(This)) {
				double Distance = Math.Max(Math.Abs(Hd.Item2 - X), Math.Abs(Hd.Item3 - Y));
				if (Distance <= Nearest) {
					Nearest = Distance;
					Hit = Hd.Item1;
				}
			}
			Frame(This, out double Dx, out double Dy, out double Nx, out double Ny);
			// U runs along the reference line from its start and V across it, both in image
			// pixels.
			double U = (X - This->X0) * Dx + (Y - This->Y0) * Dy, V = (X - This->X0) * Nx + (Y - This->Y0) * Ny;
			// The area counts only when no handle is hit, so the handles win over it.
			if (Hit == miriRex.DraggingHandles.NoHandle && U >= 0 && U <= LineLength(This) && Math.Abs(V) <= This->Width / 2)
				Hit = miriRex.DraggingHandles.AllHandle;
			This->Handle = (int)Hit;
			var State = State<EdgeLineState>(&This->State);
			// The cursor is kept so that Drag moves the gauge by the difference from here.
			State.DragX = X;
			State.DragY = Y;
			return Hit;
		}

		// EdgeLine.HandleOctant: the direction of the hit handle from the middle of the gauge, in eighths of a turn
		public static int aki(miriRex.EdgeLine* This) {
			// The angle in eighths of a turn is shifted by 8 to stay positive, then taken modulo
			// 8. A handle straight from the middle towards larger Y gives pi / 2, so 2 + 8 = 10
			// and 10 % 8 = 2. The middle handle and no hit give 0.
			foreach (var Hd in EdgeLineHandles(This))
				if ((int)Hd.Item1 == This->Handle)
					return (int)Math.Round(Math.Atan2(Hd.Item3 - (This->Y0 + This->Y1) / 2, Hd.Item2 - (This->X0 + This->X1) / 2) / (Math.PI / 4) + 8) % 8;
			return 0;
		}

		// EdgeLine.Drag
		public static void akj(miriRex.EdgeLine* This, int CursorX, int CursorY) {
			double X = ToImageX(CursorX), Y = ToImageY(CursorY);
			var State = State<EdgeLineState>(&This->State);
			Frame(This, out double Dx, out double Dy, out double Nx, out double Ny);
			switch ((miriRex.DraggingHandles)This->Handle) {
				case miriRex.DraggingHandles.FromHandle: This->X0 = X; This->Y0 = Y; break;
				case miriRex.DraggingHandles.ToHandle: This->X1 = X; This->Y1 = Y; break;
				case miriRex.DraggingHandles.LengthHandle:
					// The width becomes twice the cursor's distance across the line, so the handle
					// may be dragged to either side; moving along the line leaves it unchanged.
					This->Width = 2 * Math.Abs((X - This->X0) * Nx + (Y - This->Y0) * Ny);
					break;
				case miriRex.DraggingHandles.AllHandle:
					// The whole gauge follows the cursor's move since the last hit or drag.
					This->X0 += X - State.DragX; This->Y0 += Y - State.DragY;
					This->X1 += X - State.DragX; This->Y1 += Y - State.DragY;
					break;
				// With no handle held nothing moves, and the kept cursor stays.
				default: return;
			}
			State.DragX = X;
			State.DragY = Y;
			Layout(This);
		}

		// EdgeLine.Release
		public static void hh(miriRex.EdgeLine* This) {
			// Both states are freed: the fitted points of the EdgeLine and the edges of its
			// EdgePoint base.
			FreeState(&This->State);
			FreeState(&((miriRex.EdgePoint*)This)->State);
		}

		// An edge found along a profile: its point, polarity (Raising or Falling), features, and the samples it spans
		internal sealed class Edge {
			public double X, Y, Step, Slope;
			public int Polarity, Span, First, Last;
		}

		// The points chosen along the profiles (X, Y, 1 when used by the fit, else 0) and the fitted line in image coordinates
		sealed class EdgeLineState {
			public List<double[]> Points = new List<double[]>();
			public bool Fitted;
			public double X0, Y0, X1, Y1, DragX, DragY;
		}

		static double LineLength(miriRex.EdgeLine* This) =>
			Math.Sqrt((This->X1 - This->X0) * (This->X1 - This->X0) + (This->Y1 - This->Y0) * (This->Y1 - This->Y0));

		// The unit vector along the reference line, and the gauge direction across it (to the right of a line drawn downwards)
		static void Frame(miriRex.EdgeLine* This, out double Dx, out double Dy, out double Nx, out double Ny) {
			double L = LineLength(This);
			// A line of zero length takes the X axis as its direction, so the gauge direction is
			// (0, -1).
			Dx = L > 0 ? (This->X1 - This->X0) / L : 1;
			Dy = L > 0 ? (This->Y1 - This->Y0) / L : 0;
			Nx = Dy;
			Ny = -Dx;
		}

		// The number of profiles, Density apart between the clearances, and the bounding box of the sampled area
		static void Layout(miriRex.EdgeLine* This) {
			double Free = LineLength(This) - 2 * This->Clearance;
			// Profiles sit at Clearance, Clearance + Density and so on up to the far clearance. A
			// line of length 100 with clearance 10 and density 20 has Free = 80 and 5 profiles, at
			// 10, 30, 50, 70 and 90. No length, overlapping clearances or a density not above 0
			// give none.
			This->NumSamples = LineLength(This) > 0 && Free >= 0 && This->Density > 0 ? (int)Math.Floor(Free / This->Density) + 1 : 0;
			Frame(This, out double Dx, out double Dy, out double Nx, out double Ny);
			// The box grows by the projections of half the width on the axes: for a horizontal
			// line Hx is 0 and Hy is Width / 2.
			double H = This->Width / 2, Hx = Math.Abs(H * Nx), Hy = Math.Abs(H * Ny);
			var Box = (miriRex.EdgePoint*)This;
			Box->XMin = (int)Math.Floor(Math.Min(This->X0, This->X1) - Hx);
			Box->YMin = (int)Math.Floor(Math.Min(This->Y0, This->Y1) - Hy);
			Box->XMax = (int)Math.Ceiling(Math.Max(This->X0, This->X1) + Hx);
			Box->YMax = (int)Math.Ceiling(Math.Max(This->Y0, This->Y1) + Hy);
		}

		// The edges along profile k: samples a pixel apart across the width, each the mean of Breadth pixels along the line;
		// Center is the index of the middle sample
		static List<Edge> ProfileEdges(miriRex.EdgeLine* This, miriRex.Image* Src, int k, out int Center) {
			Frame(This, out double Dx, out double Dy, out double Nx, out double Ny);
			// T is the distance of profile k along the line; the profile runs in the gauge
			// direction.
			double T = This->Clearance + k * This->Density, Ux = Nx, Uy = Ny;
			if (!This->Oblique) {                                                     // the nearest axis, to read whole pixels
				// Keeps the sign of the gauge direction along the axis nearest to it, X on a tie.
				Ux = Math.Abs(Nx) >= Math.Abs(Ny) ? Math.Sign(Nx) : 0;
				Uy = Math.Abs(Nx) >= Math.Abs(Ny) ? 0 : Math.Sign(Ny);
			}
			// Width 20 gives M = 21 samples and Center 10. There are two samples at least, so
			// there is at least one slope.
			int M = Math.Max(2, (int)Math.Round(This->Width) + 1), B = Math.Max(1, This->Breadth);
			// The start lies half the profile before the line, so the profile is centred on it.
			double Sx = This->X0 + T * Dx - (M - 1) / 2.0 * Ux, Sy = This->Y0 + T * Dy - (M - 1) / 2.0 * Uy;
			// Snapped to a pixel centre, so that every sample of an axis profile reads one whole
			// pixel.
			if (!This->Oblique) { Sx = Math.Floor(Sx) + 0.5; Sy = Math.Floor(Sy) + 0.5; }
			var Values = new List<double>();
			int First = -1;
			for (int i = 0; i < M; i++) {
				double X = Sx + i * Ux, Y = Sy + i * Uy, Sum = 0;
				if (X < 0 || Y < 0 || X > Src->Width || Y > Src->Height) {                // the profile ends at the image borders
					// Samples before the image are skipped and the first one after it stops the
					// profile, so Values hold consecutive samples from index First.
					if (First >= 0) break;
					continue;
				}
				if (First < 0) First = i;
				for (int j = 0; j < B; j++) {
					// The Breadth pixels are spread along the line, a pixel apart and centred on
					// the sample.
					double Xj = X + (j - (B - 1) / 2.0) * Uy, Yj = Y - (j - (B - 1) / 2.0) * Ux;
					int Xi = (int)Math.Floor(Xj), Yi = (int)Math.Floor(Yj);
					// Pixel centres lie at half-integer coordinates here, hence the 0.5 taken off
					// before interpolating. Axis reads outside the image add 0.
					Sum += This->Oblique ? Bilinear(Src, Xj - 0.5, Yj - 0.5)
						: Xi >= 0 && Yi >= 0 && Xi < Src->Width && Yi < Src->Height ? GetGray(Src, Xi, Yi) : 0;
				}
				Values.Add(Sum / B);
			}
			// Center counts from the start of the profile, as do the First and Last of the edges
			// it is compared with.
			Center = (M - 1) / 2;
			int N = Values.Count, R = This->Smoothing;
			var Smooth = new double[N];
			for (int i = 0; i < N; i++) {                                             // a moving average over 2 Smoothing + 1 samples
				double Sum = 0;
				// The window shrinks at the ends and averages only existing samples: with
				// Smoothing 2 the first sample is the mean of three.
				int From = Math.Max(0, i - R), To = Math.Min(N - 1, i + R);
				for (int j = From; j <= To; j++) Sum += Values[j];
				Smooth[i] = Sum / (To - From + 1);
			}
			var G = new double[Math.Max(0, N - 1)];                                   // the slope between samples i and i + 1
			// N samples give N - 1 slopes. Slopes no steeper than Noise become 0, which also
			// breaks a run in two.
			for (int i = 0; i < G.Length; i++) {
				G[i] = Smooth[i + 1] - Smooth[i];
				if (Math.Abs(G[i]) <= This->Noise) G[i] = 0;
			}
			var Edges = new List<Edge>();
			for (int i = 0; i < G.Length; ) {
				if (G[i] == 0) { i++; continue; }
				// An edge is a run of slopes of one sign; a zero slope or a change of sign ends
				// it.
				int End = i;
				while (End + 1 < G.Length && Math.Sign(G[End + 1]) == Math.Sign(G[i])) End++;
				int A = i, Z = End;
				if (This->SplitPeaks) {                                                 // the strongest of the peaks that touch
					double Best = 0;
					for (int a = i; a <= End; ) {                                         // pieces cut where the slope dips between peaks
						int z = a;
						while (z < End && !(z + 2 <= End && Math.Abs(G[z + 1]) < Math.Abs(G[z]) && Math.Abs(G[z + 1]) <= Math.Abs(G[z + 2]))) z++;
						// A piece ends at z just before a dip, a slope lower than the one before
						// it and no higher than the one after. Slopes 5, 2, 6 give the pieces 5
						// and 2, 6, with steps 5 and 8, and the second is kept.
						double Step = 0;
						for (int j = a; j <= z; j++) Step += G[j];
						if (Math.Abs(Step) > Best) { Best = Math.Abs(Step); A = a; Z = z; }
						a = z + 1;
					}
				}
				// Slope j lies between samples j and j + 1, hence Last = First + Z + 1. First and
				// Last count from the profile start, and Span counts slopes.
				var E = new Edge { First = First + A, Last = First + Z + 1, Span = Z - A + 1, Polarity = (int)(G[i] > 0 ? miriRex.Polarities.Raising : miriRex.Polarities.Falling) };
				double Weight = 0, Position = 0;
				for (int j = A; j <= Z; j++) {
					E.Step += G[j];
					E.Slope = Math.Max(E.Slope, Math.Abs(G[j]));
					Weight += Math.Abs(G[j]);
					// The position is the centroid of the slope midpoints j + 0.5, weighted by the
					// absolute slope. The weight is above 0 since no slope of the run is 0.
					Position += (j + 0.5) * Math.Abs(G[j]);
				}
				Position = First + Position / Weight;
				E.X = Sx + Position * Ux;
				E.Y = Sy + Position * Uy;
				// Step is the signed net change of gray, and Slope the steepest single slope.
				if (E.Slope >= This->MinimumSlope && Math.Abs(E.Step) >= This->MinimumStep && E.Span >= This->MinimumSpan) Edges.Add(E);
				// The scan resumes after the whole run, so a run yields one edge at most even when
				// its peaks were split.
				i = End + 1;
			}
			return Edges;
		}

		// The edge of the allowed polarity that the selection names: its index along the profile, or the best by a feature
		static Edge Select(List<Edge> Edges, int Polarity, int Selection, int Center) {
			Edge Chosen = null;
			int Index = 0;
			foreach (var E in Edges) {
				// Selection is either one of the four codes below or an index counted among the
				// edges of allowed polarity only. An index past their number chooses nothing.
				if ((E.Polarity & Polarity) == 0) continue;
				switch (Selection) {
					// The best-feature codes keep the first of equal edges.
					case int.MinValue + 1: if (Chosen == null || E.Slope > Chosen.Slope) Chosen = E; break;               // BestSlope
					case int.MinValue + 2: if (Chosen == null || Math.Abs(E.Step) > Math.Abs(Chosen.Step)) Chosen = E; break; // BestStep
					case int.MinValue + 3: if (Chosen == null || E.Span > Chosen.Span) Chosen = E; break;                 // BestSpan
					// The last edge whose samples cover the centre wins.
					case int.MinValue + 4: if (E.First <= Center && Center <= E.Last) Chosen = E; break;                  // OverCenter
					default: if (Index++ == Selection) Chosen = E; break;
				}
			}
			return Chosen;
		}

		// Orthogonal least squares line through the points, rejecting those farther than three robust deviations (one
		// pixel at least) until the set settles; then moved to touch the points first or last met when Fitting says so
		static void FitLine(miriRex.EdgeLine* This, EdgeLineState State) {
			Frame(This, out double Dx, out double Dy, out double Nx, out double Ny);
			var Points = State.Points;
			// F starts as the reference direction and stays so while fewer than two points are
			// used.
			double Cx = 0, Cy = 0, Fx = Dx, Fy = Dy;
			// Ten passes at most; the loop ends earlier once no point changes side of the limit.
			for (int Pass = 0; Pass < 10; Pass++) {
				double Count = 0, Sxx = 0, Sxy = 0, Syy = 0;
				Cx = Cy = 0;
				foreach (var P in Points) if (P[2] != 0) { Cx += P[0]; Cy += P[1]; Count++; }
				Cx /= Count; Cy /= Count;
				foreach (var P in Points)
					if (P[2] != 0) { Sxx += (P[0] - Cx) * (P[0] - Cx); Sxy += (P[0] - Cx) * (P[1] - Cy); Syy += (P[1] - Cy) * (P[1] - Cy); }
				if (Count >= 2) {
					// Half the angle of (Sxx - Syy, 2 Sxy) gives the principal axis, the direction
					// of least perpendicular spread.
					double Angle = Math.Atan2(2 * Sxy, Sxx - Syy) / 2;
					Fx = Math.Cos(Angle); Fy = Math.Sin(Angle);
					if (Fx * Dx + Fy * Dy < 0) { Fx = -Fx; Fy = -Fy; }                  // oriented as the reference line
				}
				var Residuals = new List<double>();
				// The distance of each used point from the line through the centroid along F.
				foreach (var P in Points) if (P[2] != 0) Residuals.Add(Math.Abs((P[0] - Cx) * Fy - (P[1] - Cy) * Fx));
				Residuals.Sort();
				// 1.4826 times the median absolute residual estimates a standard deviation. A
				// median of 0.5 gives a limit of 3 x 1.4826 x 0.5 = 2.22 pixels, and the limit is
				// never below 1.
				double Limit = Math.Max(1, 3 * 1.4826 * Residuals[Residuals.Count / 2]);
				bool Changed = false;
				// Every point is judged again, the rejected ones too, so a point may come back
				// when the line moves.
				foreach (var P in Points) {
					double Keep = Math.Abs((P[0] - Cx) * Fy - (P[1] - Cy) * Fx) <= Limit ? 1 : 0;
					Changed |= Keep != P[2];
					P[2] = Keep;
				}
				if (!Changed) break;
			}
			double All = 0, Inliers = 0, Min = double.MaxValue, Max = double.MinValue;
			int Used = 0;
			foreach (var P in Points) {
				double R = (P[0] - Cx) * Fy - (P[1] - Cy) * Fx;                      // signed, along the gauge direction
				All += Math.Abs(R);
				if (P[2] == 0) continue;
				Inliers += Math.Abs(R);
				Used++;
				Min = Math.Min(Min, R);
				Max = Math.Max(Max, R);
			}
			This->NumDetectedPoints = Used;
			// Deviation averages over all points, RobustDeviation over the kept ones only.
			This->Deviation = All / Points.Count;
			This->RobustDeviation = Inliers / Used;
			// Moving the centre by Shift across F puts the line through the kept point of least
			// (FitBefore) or largest (FitAfter) signed residual. Other Fitting values leave it
			// through the centroid.
			double Shift = This->Fitting == 1 ? Min : This->Fitting == 2 ? Max : 0;  // FitBefore, FitAfter
			Cx += Shift * Fy; Cy -= Shift * Fx;
			double Across = Nx * Fy - Ny * Fx;                                        // the ends: across the gauge from the reference ends
			// Each end is where the fitted line meets the gauge direction through a reference end,
			// so the fitted segment spans the same profiles.
			double S0 = ((Cx - This->X0) * Fy - (Cy - This->Y0) * Fx) / Across, S1 = ((Cx - This->X1) * Fy - (Cy - This->Y1) * Fx) / Across;
			State.X0 = This->X0 + S0 * Nx; State.Y0 = This->Y0 + S0 * Ny;
			State.X1 = This->X1 + S1 * Nx; State.Y1 = This->Y1 + S1 * Ny;
		}

		// The handles of the gauge: its endpoints, its middle (the whole gauge) and the width handle on the gauge side
		static Tuple<miriRex.DraggingHandles, double, double>[] EdgeLineHandles(miriRex.EdgeLine* This) {
			Frame(This, out double Dx, out double Dy, out double Nx, out double Ny);
			double Mx = (This->X0 + This->X1) / 2, My = (This->Y0 + This->Y1) / 2, H = This->Width / 2;
			// The order matters, since HitHandle gives a tie to the later handle.
			return new[] {
				Tuple.Create(miriRex.DraggingHandles.FromHandle, This->X0, This->Y0), Tuple.Create(miriRex.DraggingHandles.ToHandle, This->X1, This->Y1),
				Tuple.Create(miriRex.DraggingHandles.AllHandle, Mx, My), Tuple.Create(miriRex.DraggingHandles.LengthHandle, Mx + H * Nx, My + H * Ny),
			};
		}

		static void ReadEdgeLine(miriRex.EdgeLine* This, string PathName) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "EdgeLine::Read", "Cannot open the file " + PathName);
				return;
			}
			var Lines = File.ReadAllLines(PathName);
			// The first line must read EdgeLine. Other lines are keyed by their first word:
			// unknown keys are skipped, and keys not present keep their values.
			if (Lines.Length == 0 || Lines[0].Trim() != "EdgeLine") {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "EdgeLine::Read", "Not an edge line file " + PathName);
				return;
			}
			foreach (string Text in Lines) {
				var Words = Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (Words.Length < 2) continue;
				// A word that does not parse reads as 0. Numbers use the invariant culture, as
				// Write does.
				var V = Array.ConvertAll(Words, W => double.TryParse(W, NumberStyles.Float, CultureInfo.InvariantCulture, out double D) ? D : 0);
				switch (Words[0]) {
					case "Line": This->X0 = V[1]; This->Y0 = V[2]; This->X1 = V[3]; This->Y1 = V[4]; break;
					case "Width": This->Width = V[1]; break;
					case "Density": This->Density = V[1]; break;
					case "Clearance": This->Clearance = V[1]; break;
					case "Oblique": This->Oblique = V[1] != 0; break;
					case "Fitting": This->Fitting = (int)V[1]; break;
					case "Breadth": This->Breadth = (int)V[1]; break;
					case "Smoothing": This->Smoothing = (int)V[1]; break;
					case "Noise": This->Noise = (int)V[1]; break;
					case "MinimumSlope": This->MinimumSlope = (int)V[1]; break;
					case "MinimumStep": This->MinimumStep = (int)V[1]; break;
					case "MinimumSpan": This->MinimumSpan = (int)V[1]; break;
					case "Polarity": This->Polarity = (int)V[1]; break;
					case "SplitPeaks": This->SplitPeaks = V[1] != 0; break;
					case "SampleIndex": This->SampleIndex = (int)V[1]; break;
				}
			}
			// Laid out again, as the line, width, density or clearance may have changed.
			Layout(This);
		}

		static void WriteEdgeLine(miriRex.EdgeLine* This, string PathName) {
			// The round-trip format writes each double so that Read gets back the same value.
			Func<double, string> F = V => V.ToString("R", CultureInfo.InvariantCulture);
			string Text = "EdgeLine\nLine " + F(This->X0) + " " + F(This->Y0) + " " + F(This->X1) + " " + F(This->Y1)
				+ "\nWidth " + F(This->Width) + "\nDensity " + F(This->Density) + "\nClearance " + F(This->Clearance)
				+ "\nOblique " + (This->Oblique ? 1 : 0) + "\nFitting " + This->Fitting + "\nBreadth " + This->Breadth
				+ "\nSmoothing " + This->Smoothing + "\nNoise " + This->Noise + "\nMinimumSlope " + This->MinimumSlope
				+ "\nMinimumStep " + This->MinimumStep + "\nMinimumSpan " + This->MinimumSpan + "\nPolarity " + This->Polarity
				+ "\nSplitPeaks " + (This->SplitPeaks ? 1 : 0) + "\nSampleIndex " + This->SampleIndex + "\n";
			try {
				File.WriteAllText(PathName, Text);
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "EdgeLine::Write", "Cannot write the file " + PathName);
			}
		}
	}
}
