using System;
using System.IO;
using miriRexNET;
using Xunit;

public unsafe class GeometryTests
{
	[Fact]
	public void TransformsMoveKnownPixels()
	{
		// The pixels hold 1..9 in reading order, so each value names its own place.
		using (var I = EdgeLineTests.Picture(3, 3, (X, Y) => 3 * Y + X + 1))
		using (var D = new miriRexNET.Image())
		{
			// Flip swaps rows, bringing 7 to the top left; Mirror swaps columns, bringing 3 there.
			Geometry.Flip(I, D);
			Assert.Equal(7, D.PixelGray(0, 0));
			Geometry.Mirror(I, D);
			Assert.Equal(3, D.PixelGray(0, 0));
			Geometry.Turn(1, I, D);                                              // clockwise: the left column becomes the top row
			Assert.Equal(new byte[] { 7, 4, 1 }, new[] { D.PixelGray(0, 0), D.PixelGray(1, 0), D.PixelGray(2, 0) });
			// A half turn brings the bottom right 9 to the top left.
			Geometry.Turn(-2, I, D);
			Assert.Equal(9, D.PixelGray(0, 0));
			Assert.False(Geometry.Affine(1, 0, 1, 0, 1, 0, I, D, false));        // shifted left by one column, black at the right
			Assert.Equal(new byte[] { 2, 3, 0 }, new[] { D.PixelGray(0, 0), D.PixelGray(1, 0), D.PixelGray(2, 0) });
			// 5 is both the mean of 1..9 and the middle pixel.
			Geometry.DownSample(1, 1, I, D, true);
			Assert.Equal(5, D.PixelGray(0, 0));
			// From 3 columns to 6, each source pixel covers two columns: 1, 1, 2.
			Geometry.UpSample(6, 6, I, D, true);
			Assert.Equal(new byte[] { 1, 1, 2 }, new[] { D.PixelGray(0, 0), D.PixelGray(1, 0), D.PixelGray(2, 0) });
		}
	}

	[Fact]
	public void ModelFitFromAnchorsCalibratesTheGaugeAndReadsBackAsWritten()
	{
		Geometry.SimpleCalibration();
		// With errors ignored, the failing Quadratic fit only sets Status.Error. Printing comes
		// back at the end.
		Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
		// anchors of the mapping u = 2 x + 1, v = 3 y - 2
		string Anchors = "Geometry 1\nModel 0\nAnchors 4\n0 0 1 -2\n10 0 21 -2\n0 10 1 28\n10 10 21 28\nForward 0\nReverse 0\n";
		using (var I = EdgeLineTests.Picture(40, 20, (X, Y) => X >= 20 ? 200 : 40))
		using (var C = new Geometry())
		using (var R = new Geometry())
		using (var G = EdgeLineTests.Gauge("Line 20 4 20 16\nWidth 10"))
		{
			C.Read(EdgeLineTests.TempFile(Anchors));
			C.ModelFit(RegistrationModels.Quadratic, I);
			Assert.Equal(ErrorCodes.CannotPerform, Status.Error);               // six coefficients a coordinate, four anchors
			foreach (var Model in new[] { RegistrationModels.Affinity, RegistrationModels.Perspective, RegistrationModels.Scaling })
			{
				C.ModelFit(Model, I);
				Assert.Equal(Model, C.Model);
				Assert.True(G.Detect(I, C, (EdgeSelection)0));
				// The edge at x = 20 maps to u = 2 · 20 + 1 = 41, and the line middle y = 10 maps
				// to v = 28.
				Assert.Equal(41, EdgeLineTests.CenterX(G), 6);
				Assert.Equal(3 * 10 - 2, (G.This->FittedY0 + G.This->FittedY1) / 2, 6);
			}
			C.ModelFit(RegistrationModels.Similarity, I);                        // the best fit of one scale for both axes
			Assert.True(G.Detect(I, C, (EdgeSelection)0));
			// One scale of 2.5 lies between the 2 and 3 of the two axes: 11 + 2.5 · 15 = 48.5.
			Assert.Equal(11 + 2.5 * (20 - 5), EdgeLineTests.CenterX(G), 6);
			string First = EdgeLineTests.TempFile(null), Second = EdgeLineTests.TempFile(null);
			C.Write(First);
			R.Read(First);
			R.Write(Second);
			Assert.Equal(File.ReadAllText(First), File.ReadAllText(Second));
			Assert.Equal(4, R.NumAnchors);
			Assert.True(G.Detect(I, R, (EdgeSelection)0));
			// The geometry read back maps the edge exactly as the one written.
			Assert.Equal(48.5, EdgeLineTests.CenterX(G), 6);
			Graph.Zoom = 1;
			Graph.Offset();
			// Anchor 1 sits at (10, 0). Once it is dragged to (20, 5), it is hit there and no
			// longer at its old place.
			Assert.Equal(DraggingHandles.AllHandle, R.HitHandle(10, 0, false));
			Assert.Equal(1, R.AnchorIndex);
			R.Drag(20, 5, false);
			Assert.Equal(DraggingHandles.NoHandle, R.HitHandle(10, 0, false));
			Assert.Equal(DraggingHandles.AllHandle, R.HitHandle(20, 5, false));
			R.Clear();
			Assert.Equal(0, R.NumAnchors);
		}
		Status.ErrorBehavior(PredefinedBehaviors.PrintIt);
	}

	[Fact]
	public void CalibrateTargetOnAChessboardGivesWorldPositions()
	{
		Geometry.SimpleCalibration();
		// 10 pixel squares, 5 mm each; the squares cut by the border are left out, so column 0 is the second one
		using (var I = EdgeLineTests.Picture(60, 60, (X, Y) => (X / 10 + Y / 10) % 2 == 0 ? 30 : 220))
		using (var C = new Geometry())
		using (var G = EdgeLineTests.Gauge("Line 30 12 30 48\nWidth 8"))
		{
			C.CalibrateTarget(RegistrationModels.Affinity, I, 5, true, true, 0, 0);
			Assert.Equal(16, C.NumAnchors);
			Assert.True(G.Detect(I, C, (EdgeSelection)0));
			// The edge lands 1.5 squares of 5 mm from the world origin, at 7.5.
			Assert.Equal(1.5 * 5, EdgeLineTests.CenterX(G), 6);
		}
	}
}
