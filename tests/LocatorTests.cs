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
}
