using System;
using miriRexNET;
using Xunit;

public class LocatorTests
{
	// A scene of soft blobs, seen shifted by (Dx, Dy), turned by Angle (radians) about (60, 50) and scaled
	internal static miriRexNET.Image Scene(double Dx, double Dy, double Angle, double Scale, int Width = 120, int Height = 100)
	{
		double[,] Blobs = { { 30, 30, 6, 120 }, { 55, 40, 9, -90 }, { 80, 35, 5, 100 }, { 45, 70, 7, 80 }, { 75, 68, 10, -70 }, { 62, 55, 4, 110 }, { 95, 80, 6, 90 }, { 20, 75, 8, 60 } };
		var I = new miriRexNET.Image();
		I.Set(Width, Height, PixelTypes.Gray, IntPtr.Zero, 0, 0);
		double C = Math.Cos(Angle), S = Math.Sin(Angle);
		for (int Y = 0; Y < Height; Y++)
			for (int X = 0; X < Width; X++)
			{
				// Each output pixel center is taken back to the source: made relative to (60, 50)
				// and the shift, turned back by Angle, and divided by Scale. The background is
				// 100, and blob amplitudes may be negative.
				double U = X + 0.5 - 60 - Dx, V = Y + 0.5 - 50 - Dy, Xs = (C * U + S * V) / Scale + 60, Ys = (-S * U + C * V) / Scale + 50, G = 100;
				for (int b = 0; b < Blobs.GetLength(0); b++)
					G += Blobs[b, 3] * Math.Exp(-((Xs - Blobs[b, 0]) * (Xs - Blobs[b, 0]) + (Ys - Blobs[b, 1]) * (Ys - Blobs[b, 1])) / (2 * Blobs[b, 2] * Blobs[b, 2]));
				I.PixelGray(X, Y, (byte)Math.Max(0, Math.Min(255, Math.Round(G))));
			}
		return I;
	}

	// The center, angle and scale of a location, from its corners
	static double[] Pose(Locator L, int Index, int Width)
	{
		using (var P = new Poly())
		{
			L.Corners(Index, P);
			Assert.Equal(4, P.Length);
			var V = new double[8];
			System.Runtime.InteropServices.Marshal.Copy(P.Buffer, V, 0, 8);
			// Corners 0 and 2 are diagonal, so their middle is the center. The first side gives
			// the angle, and its length over the template width gives the scale.
			return new[] { (V[0] + V[4]) / 2, (V[1] + V[5]) / 2, Math.Atan2(V[3] - V[1], V[2] - V[0]), Math.Sqrt((V[2] - V[0]) * (V[2] - V[0]) + (V[3] - V[1]) * (V[3] - V[1])) / Width };
		}
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ShiftedTurnedAndScaledTemplateIsFoundWithItsPose(bool Edges)
	{
		using (var Reference = Scene(0, 0, 0, 1))
		using (var Moved = Scene(6.3, -4.6, 0.1, 1.05))
		using (var L = new Locator())
		{
			// The 60 × 50 window at (30, 25) is centered on (60, 50).
			Reference.Window(30, 25, 60, 50);
			L.Train(Reference, false);
			L.Edges = Edges;
			L.MinAngle = -0.2;
			L.MaxAngle = 0.2;
			L.MinScale = 0.9;
			L.MaxScale = 1.1;
			L.Find(Moved);
			Assert.Equal(1, L.NumLocations);
			var P = Pose(L, 0, 60);
			// The template center (60, 50) goes to (60 + 6.3, 50 - 4.6)
			Assert.InRange(P[0], 65.8, 66.8);
			Assert.InRange(P[1], 44.9, 45.9);
			Assert.InRange(P[2], 0.085, 0.115);
			Assert.InRange(P[3], 1.03, 1.07);
		}
	}

	[Fact]
	public void UprightAndTurnedCopiesAreFoundAtTheirAnglesByArea()
	{
		// An L and a dark dot in a 40 x 40 box: copies at (50, 50), (130, 50) and (50, 130), one turned 25 degrees at (130, 130)
		double[,] Copies = { { 50, 50, 0 }, { 130, 50, 0 }, { 50, 130, 0 }, { 130, 130, 25 * Math.PI / 180 } };
		using (var I = new miriRexNET.Image())
		using (var L = new Locator())
		{
			I.Set(180, 180, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			for (int Y = 0; Y < 180; Y++)
				for (int X = 0; X < 180; X++)
				{
					// The quadrant of the pixel picks its copy.
					int c = (X < 90 ? 0 : 1) + (Y < 90 ? 0 : 2);
					double C = Math.Cos(Copies[c, 2]), S = Math.Sin(Copies[c, 2]), Dx = X + 0.5 - Copies[c, 0], Dy = Y + 0.5 - Copies[c, 1];
					double U = C * Dx + S * Dy, V = -S * Dx + C * Dy;
					bool Bar = (U >= -14 && U < -10 && V >= -14 && V < 14) || (U >= -14 && U < 14 && V >= 10 && V < 14);
					// A disk of radius 5 (25 = 5²) at (6, −6) in the copy's frame is 10, the L
					// bars 210 and the rest 90.
					I.PixelGray(X, Y, (byte)((U - 6) * (U - 6) + (V + 6) * (V + 6) < 25 ? 10 : Bar ? 210 : 90));
				}
			I.Window(30, 30, 40, 40);
			L.Train(I, false);
			// The window is dropped before Find, so the whole image is searched.
			I.Window();
			L.Edges = false;
			L.MinAngle = -0.5;
			L.MaxAngle = 0.5;
			L.MaxLocations = 10;
			L.Find(I);
			Assert.Equal(4, L.NumLocations);
			for (int i = 0; i < 4; i++)
			{
				var P = Pose(L, i, 40);
				int c = (P[0] < 90 ? 0 : 1) + (P[1] < 90 ? 0 : 2);
				Assert.InRange(P[0], Copies[c, 0] - 0.3, Copies[c, 0] + 0.3);
				Assert.InRange(P[1], Copies[c, 1] - 0.3, Copies[c, 1] + 0.3);
				// 0.017 rad is about 1°.
				Assert.InRange(P[2], Copies[c, 2] - 0.017, Copies[c, 2] + 0.017);
			}
		}
	}

	[Fact]
	public void TwoInstancesAreFoundOnceEachUpToMaxLocations()
	{
		using (var Scene1 = Scene(0, 0, 0, 1))
		using (var Twice = new miriRexNET.Image())
		using (var L = new Locator())
		{
			Twice.Set(200, 100, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			for (int Y = 0; Y < 100; Y++)
				for (int X = 0; X < 200; X++) Twice.PixelGray(X, Y, Scene1.PixelGray(X % 100, Y));
			Scene1.Window(30, 25, 60, 50);
			L.Train(Scene1, false);
			L.MaxLocations = 3;
			L.Find(Twice);
			Assert.Equal(2, L.NumLocations);
			Assert.Equal(100, Math.Abs(Pose(L, 0, 60)[0] - Pose(L, 1, 60)[0]), 1);
			L.MaxLocations = 1;
			L.Find(Twice);
			Assert.Equal(1, L.NumLocations);
		}
	}

	[Fact]
	public void ModelWrittenAndReadBackFindsAlikeAndRegistersTheInstanceBack()
	{
		string File = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".loc");
		using (var Reference = Scene(0, 0, 0, 1))
		using (var Moved = Scene(5, 3, 0.05, 1))
		using (var Registered = new miriRexNET.Image())
		using (var L = new Locator())
		using (var M = new Locator())
		{
			Reference.Window(35, 25, 50, 50);
			L.Train(Reference, true);
			L.MinAngle = -0.1;
			L.MaxAngle = 0.1;
			L.Write(File);
			M.Read(File);
			using (var Mask = M.MaskImage())
				Assert.Equal(0, Mask.PixelGray(0, 0));                          // outside the disk
			Assert.Equal(-0.1, M.MinAngle);
			L.Find(Moved);
			M.Find(Moved);
			// The model read back finds exactly the pose the written one does.
			Assert.Equal(Pose(L, 0, 50), Pose(M, 0, 50));
			M.Register(0, Moved, Registered, true);
			Reference.Window();
			double Sum = 0;
			for (int Y = 30; Y < 70; Y++)
				for (int X = 40; X < 80; X++) Sum += Math.Abs(Registered.PixelGray(X, Y) - Reference.PixelGray(X, Y));
			// The mean absolute difference over 40 · 40 = 1600 pixels stays within 2 gray levels.
			Assert.InRange(Sum / 1600, 0, 2);
		}
	}

	static double[] Vertices(Poly P)
	{
		var V = new double[2 * P.Length];
		System.Runtime.InteropServices.Marshal.Copy(P.Buffer, V, 0, V.Length);
		return V;
	}

	static void Append(Poly P, params double[] XY)
	{
		for (int i = 0; i < XY.Length; i += 2) P.Append(XY[i], XY[i + 1]);
	}

	[Fact]
	public void PolyMeasuresHullSmoothingEditingAndFile()
	{
		using (var P = new Poly())
		using (var Q = new Poly())
		{
			Append(P, 0, 0, 2, 0.1, 4, 0, 4, 4, 2, 2, 0, 4);
			P.Closed = true;
			// The 4 × 4 square loses 4 · 0.1 / 2 = 0.2 at the bottom bump and 4 · 2 / 2 = 4 at the
			// top notch, leaving 11.8.
			Assert.Equal(11.8, P.Area, 6);
			// Two sides of √4.01 at the bottom, two of 4, and the notch sides of 2√2 each.
			Assert.Equal(8 + 2 * Math.Sqrt(4.01) + 4 * Math.Sqrt(2), P.Perimeter, 6);
			foreach (bool Simple in new[] { true, false })
			{
				P.ConvexHull(Q, Simple);
				// Either way the hull is the 4 × 4 square.
				Assert.Equal(4, Q.Length);
				Assert.Equal(16, Q.Area, 6);
			}
			P.Smooth(Q, 0.5);
			// A tolerance of 0.5 drops the vertex off by 0.1.
			Assert.Equal(new double[] { 0, 0, 4, 0, 4, 4, 2, 2, 0, 4 }, Vertices(Q));
			Assert.True(P.Overlapping(Q));
			Graph.Zoom = 1;
			Graph.Offset();
			// Vertex 3, at (4, 4), is nearest (5, 5). Dragging it to (6, 5) changes entries 6 and
			// 7.
			Assert.Equal(3, P.ClosestHandle(5, 5));
			Assert.Equal(DraggingHandles.AllHandle, P.Handle);
			P.Drag(6, 5);
			Assert.Equal(new double[] { 6, 5 }, new[] { Vertices(P)[6], Vertices(P)[7] });
			P.Delete();
			Assert.Equal(5, P.Length);
			string File = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ply");
			P.Write(File);
			Q.Read(File);
			Assert.Equal(Vertices(P), Vertices(Q));
			Assert.True(Q.Closed);
			Q.Clear();
			Append(Q, 10, 10, 12, 10, 11, 12);
			// The small triangle at 10..12 lies apart from the polygon.
			Assert.False(P.Overlapping(Q));
		}
	}
}
