using System;
using System.IO;
using miriRexNET;
using Xunit;

public unsafe class EdgeLineTests
{
	/// <summary>
	/// Each call gives a new name in the temp folder. With null Text no file is written, so the
	/// name can go to a Write that creates it.
	/// </summary>
	internal static string TempFile(string Text)
	{
		string Name = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
		if (Text != null) File.WriteAllText(Name, Text);
		return Name;
	}

	/// <summary>
	/// The image gets no outside buffer (IntPtr.Zero). Gray values are cast to byte, so anything
	/// outside 0..255 wraps.
	/// </summary>
	internal static miriRexNET.Image Picture(int Width, int Height, Func<int, int, int> Gray)
	{
		var I = new miriRexNET.Image();
		I.Set(Width, Height, PixelTypes.Gray, IntPtr.Zero, 0, 0);
		for (int Y = 0; Y < Height; Y++)
			for (int X = 0; X < Width; X++) I.PixelGray(X, Y, (byte)Gray(X, Y));
		return I;
	}

	// A gauge placed by a gauge file: its reference line, then other settings
	internal static EdgeLine Gauge(string Settings)
	{
		var G = new EdgeLine();
		G.Read(TempFile("EdgeLine\n" + Settings));
		return G;
	}

	/// <summary>
	/// The middle of the fitted line, halfway between its two ends.
	/// </summary>
	internal static double CenterX(EdgeLine G) => (G.This->FittedX0 + G.This->FittedX1) / 2;

	[Fact]
	public void NthEdgeOfEachPolarityIsFoundAlongTheProfiles()
	{
		Geometry.SimpleCalibration();
		// light bars over columns 10..19 and 30..39: raising edges at 10 and 30, falling at 20 and 40
		using (var I = Picture(60, 20, (X, Y) => X >= 10 && X < 20 || X >= 30 && X < 40 ? 200 : 50))
		using (var G = Gauge("Line 25 2 25 18\nWidth 50"))
		{
			G.Polarity = Polarities.Raising;
			// Index 1 is the second raising edge along each profile, the one at 30.
			Assert.True(G.Detect(I, (EdgeSelection)1));
			Assert.Equal(30, CenterX(G), 2);
			// Each profile crosses two raising edges (10 and 30), and four edges of either
			// polarity.
			Assert.Equal(2 * G.NumSamples, G.NumPoints(Polarities.Raising));
			Assert.Equal(4 * G.NumSamples, G.NumPoints(Polarities.Both));
			G.Polarity = Polarities.Falling;
			Assert.True(G.Detect(I, (EdgeSelection)0));
			Assert.Equal(20, CenterX(G), 2);
			Assert.True(G.Detect(I, EdgeSelection.BestStep));
			Assert.Equal(20, CenterX(G), 2);
			// There are only two falling edges, so index 2 finds none.
			Assert.False(G.Detect(I, (EdgeSelection)2));
		}
	}

	[Fact]
	public void LineFitRejectsAnOutlierAndFollowsTheTilt()
	{
		Geometry.SimpleCalibration();
		Status.UnitAngle = Status.ToDegrees;
		// an edge tilted by one pixel over 20 rows, 0.3 pixel rough, with a notch that puts the point of row 8 eight pixels off
		Func<int, double> Edge = Y => 16 + Y / 20.0 + (Y % 2 == 0 ? 0.3 : -0.3) + (Y == 8 ? 8 : 0);
		using (var I = Picture(40, 24, (X, Y) => (int)(30 + 190 * Math.Max(0, Math.Min(1, X + 1 - Edge(Y))))))
		using (var G = Gauge("Line 18 2.5 18 21.5\nWidth 24"))
		{
			Assert.True(G.Detect(I, (EdgeSelection)0));
			Assert.Equal(G.NumSamples, G.NumFittedPoints);
			Assert.Equal(G.NumSamples - 1, G.NumDetectedPoints);
			// One pixel of tilt over 20 rows turns the line by atan(1/20) ≈ 2.86° from vertical,
			// so about 87.14°.
			Assert.InRange(G.FittedAngle, 90 - Math.Atan(1 / 20.0) * 180 / Math.PI - 0.3, 90 - Math.Atan(1 / 20.0) * 180 / Math.PI + 0.3);
			// The robust deviation stays near the 0.3 roughness, while the plain deviation is
			// pulled past 0.6 by the notched row.
			Assert.InRange(G.RobustDeviation, 0.25, 0.35);
			Assert.True(G.Deviation > 0.6);
			double Over = CenterX(G);
			G.Fitting = FittingSide.FitAfter;
			Assert.True(G.Detect(I, (EdgeSelection)0));
			// With FitAfter the center moves by about the 0.3 roughness.
			Assert.InRange(CenterX(G) - Over, 0.25, 0.35);
		}
		Status.UnitAngle = Status.ToRadians;
	}

	[Fact]
	public void GaugeMovedByItsHandlesAndRealignedReadsBackAsWritten()
	{
		Geometry.SimpleCalibration();
		Graph.Zoom = 1;
		Graph.Offset();
		using (var I = Picture(40, 30, (X, Y) => X >= 20 ? 200 : 40))
		using (var G = Gauge("Line 10 5 10 25\nWidth 30\nDensity 2\nSmoothing 1\nMinimumStep 30"))
		using (var H = new EdgeLine())
		{
			// (10, 25) is the end of the line. After it moves to (14, 25), the middle (12, 15) is
			// the handle that moves the whole gauge.
			Assert.Equal(DraggingHandles.ToHandle, G.HitHandle(10, 25));
			G.Drag(14, 25);
			Assert.Equal(DraggingHandles.AllHandle, G.HitHandle(12, 15));
			G.Drag(13, 15);
			Assert.True(G.Detect(I, (EdgeSelection)0));
			G.Realign();
			// Realign puts the reference line on the detected edge at column 20.
			Assert.Equal(20, G.This->X0, 1);
			Assert.Equal(20, G.This->X1, 1);
			string First = TempFile(null), Second = TempFile(null);
			G.Write(First);
			H.Read(First);
			H.Write(Second);
			// Reading back a written file and writing it again gives the same text.
			Assert.Equal(File.ReadAllText(First), File.ReadAllText(Second));
			Assert.Equal(G.This->Y1, H.This->Y1);
			Assert.Equal(1, H.Smoothing);
			Assert.Equal(11, H.NumSamples);
		}
	}
}
