using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// ArcPath.Append: A is the radius of the arc to the next site, 0 for a straight segment
		public static void ArcPathAppend(miriRex.ArcPath* This, int X, int Y, double A) {
			var Sites = ArcSites(This);
			Sites.Add(new ArcSite(X, Y, A));
			This->Length = Sites.Count;
		}

		// ArcPath.Clear
		public static void ArcPathClear(miriRex.ArcPath* This) {
			ArcSites(This).Clear();
			This->Length = 0;
		}

		// ArcPath.ClosestHandle: also the vertex that Drag then moves
		public static int ArcPathClosestHandle(miriRex.ArcPath* This, int CursorX, int CursorY) =>
			This->HitIndex = ClosestSite(ArcVertices(This), CursorX, CursorY, out _);

		// ArcPath..ctor
		public static miriRex.ArcPath* ArcPathConstruct(miriRex.ArcPath* This) {
			*This = default;
			This->HitIndex = -1;
			return This;
		}

		// ArcPath.Drag: the vertex keeps its arc radius
		public static void ArcPathDrag(miriRex.ArcPath* This, int CursorX, int CursorY) {
			var Sites = ArcSites(This);
			if (This->HitIndex < 0 || This->HitIndex >= Sites.Count) return;
			Sites[This->HitIndex] = new ArcSite((int)Math.Round(ToImageX(CursorX)), (int)Math.Round(ToImageY(CursorY)), Sites[This->HitIndex].A);
		}

		// ArcPath.Draw: with square handles of VertexSize at the vertices when Edges
		public static void ArcPathDraw(miriRex.ArcPath* This, int VertexSize, bool Edges) {
			var Sites = ArcSites(This);
			var Points = new List<PointF>();
			for (int i = 0; i < Sites.Count; i++) {
				ArcSite S = Sites[i], T = Sites[(i + 1) % Sites.Count];
				double Chord = Math.Sqrt((T.X - S.X) * (T.X - S.X) + (T.Y - S.Y) * (T.Y - S.Y));
				Points.Add(Device(S.X, S.Y));
				if (S.A == 0 || Chord == 0 || !This->Closed && i == Sites.Count - 1) continue;
				// the minor arc of radius |A| (at least half the chord); for A > 0 it bows to the left on screen (a rightward chord bows up)
				double R = Math.Max(Math.Abs(S.A), Chord / 2), H = Math.Sign(S.A) * Math.Sqrt(R * R - Chord * Chord / 4);
				double Xc = (S.X + T.X) / 2.0 - H * (T.Y - S.Y) / Chord, Yc = (S.Y + T.Y) / 2.0 + H * (T.X - S.X) / Chord;
				Points.AddRange(EllipsePoints(Xc, Yc, 2 * R, 2 * R, 0, Math.Atan2(S.Y - Yc, S.X - Xc), Math.Sign(S.A) * 2 * Math.Asin(Math.Min(1, Chord / (2 * R)))));
			}
			if (Points.Count > 1) Polyline(Points.ToArray(), This->Closed, 0);
			if (Edges)
				foreach (var S in Sites) Handle(S.X, S.Y, false, VertexSize);
		}

		// ArcPath.HitHandle: AllHandle when a vertex is within reach of the cursor, given in device coordinates
		public static miriRex.DraggingHandles ArcPathHitHandle(miriRex.ArcPath* This, int CursorX, int CursorY) {
			int I = ClosestSite(ArcVertices(This), CursorX, CursorY, out double Distance);
			This->HitIndex = I >= 0 && Distance <= HandleSize / Zoom ? I : -1;
			This->Handle = (int)(This->HitIndex >= 0 ? miriRex.DraggingHandles.AllHandle : miriRex.DraggingHandles.NoHandle);
			return (miriRex.DraggingHandles)This->Handle;
		}

		// ArcPath.Release: frees the sites
		public static void ArcPathStripRelease(miriRex.ArcPathStrip* Strip) => FreeState(&Strip->State);

		static List<ArcSite> ArcSites(miriRex.ArcPath* This) => State<List<ArcSite>>(&This->Strip.State);

		static PointD[] ArcVertices(miriRex.ArcPath* This) => ArcSites(This).Select(S => new PointD(S.X, S.Y)).ToArray();
	}
}
