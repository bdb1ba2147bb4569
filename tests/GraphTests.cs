using System;
using System.Drawing;
using miriRexNET;
using Xunit;

// The engine's drawing and status settings are global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GraphTests
{
	// Runs a drawing on a black bitmap, through UseGraphics as a program's Paint handler does
	internal static Bitmap Draw(Action Drawing)
	{
		var B = new Bitmap(40, 30);
		using (var G = Graphics.FromImage(B))
		{
			G.Clear(Color.Black);
			Graph.UseGraphics(G);
			Drawing();
			Graph.ReleaseGraphics(G);
		}
		return B;
	}

	/// <summary>
	/// Any pixel that is not black counts as lit.
	/// </summary>
	internal static bool Lit(Bitmap B, int X, int Y) => B.GetPixel(X, Y).ToArgb() != Color.Black.ToArgb();

	[Fact]
	public void LineIsDrawnInTheLineColorWithZoomAndOffset()
	{
		Graph.LineColor = PredefinedColors.White;
		Graph.LineThickness = 1;
		Graph.Zoom = 2;
		Graph.Offset(3, 1);
		// Screen = 2 · image + offset. Row 5 goes to 11, and columns 1..15 go to 5..33, so 36 is
		// past the end and row 5 stays dark.
		using (var B = Draw(() => Graph.Line(1, 5, 15, 5, 0)))
		{
			Assert.Equal(Color.White.ToArgb(), B.GetPixel(20, 11).ToArgb());
			Assert.False(Lit(B, 20, 5));
			Assert.False(Lit(B, 36, 11));
		}
		// Zoom and offset are global, so they are put back for the next test.
		Graph.Zoom = 1;
		Graph.Offset();
	}

	[Fact]
	public void ClosedShapesAreFilledUnlessNoColor()
	{
		Graph.Zoom = 1;
		Graph.Offset();
		Graph.LineColor = PredefinedColors.Green;
		Graph.FillColor = PredefinedColors.Red;
		// The circle center takes the fill color.
		using (var B = Draw(() => Graph.Circle(20, 15, 8)))
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), B.GetPixel(20, 15).ToArgb());
		Graph.FillColor = PredefinedColors.NoColor;
		// With NoColor only the outline is drawn: the top edge is green and an inside point stays
		// black.
		using (var B = Draw(() => Graph.Box(5, 5, 20, 10)))
		{
			Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), B.GetPixel(15, 5).ToArgb());
			Assert.False(Lit(B, 15, 10));
		}
	}

	[Fact]
	public void DrawingIntoAnImageChangesItsPixels()
	{
		using (var I = new miriRexNET.Image())
		{
			I.Set(20, 10, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			Graph.Zoom = 1;
			Graph.Offset();
			Graph.DotColor = PredefinedColors.White;
			Graph.DrawToImage(I);
			Graph.Dot(4, 6, 1);
			// The pixels are read only after the image is released. The dot leaves its neighbour
			// at 0.
			Graph.ReleaseImage(I);
			Assert.Equal(255, I.PixelGray(4, 6));
			Assert.Equal(0, I.PixelGray(5, 6));
		}
	}

	[Fact]
	public void ImageIsDrawnAtItsZoom()
	{
		using (var I = new miriRexNET.Image())
		{
			I.Set(4, 4, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			I.PixelGray(1, 2, 200);
			Graph.Zoom = 3;
			Graph.Offset();
			using (var B = Draw(() => I.Draw(false)))
			{
				// At zoom 3, pixel (1, 2) covers screen columns 3..5 and rows 6..8. Column 7
				// belongs to pixel (2, 2).
				Assert.Equal(Color.FromArgb(200, 200, 200).ToArgb(), B.GetPixel(4, 7).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), B.GetPixel(7, 7).ToArgb());
			}
			Graph.Zoom = 2;                                                    // a lone pixel covers exactly its own block
			using (var B = Draw(() => I.Draw(false)))
				for (int Y = 0; Y < 8; Y++)
					for (int X = 0; X < 8; X++)
						Assert.Equal(X / 2 == 1 && Y / 2 == 2 ? Color.FromArgb(200, 200, 200).ToArgb() : Color.Black.ToArgb(), B.GetPixel(X, Y).ToArgb());
			Graph.Zoom = 1;
		}
	}

	[Fact]
	public void StopwatchAndTimeoutMeasureTime()
	{
		Status.StartWatch(3, false);
		// Watch 3 has a 30 ms timeout, and the 60 ms wait outlasts it. The 5000 ms upper bound
		// leaves room for a slow machine.
		Status.Timeout(3, 30);
		Assert.False(Status.Expired(3));
		Status.Wait(60);
		Assert.True(Status.Expired(3));
		Assert.InRange(Status.ReadWatch(3, false), 50, 5000);
		Status.StartWatch(3, true);
		Assert.True(Status.ReadWatch(3, false) >= Status.ReadWatch(3, true) + 50);
	}

	[Fact]
	public void AngleUnitsConvert()
	{
		Assert.Equal(90.0, Math.PI / 2 * Status.ToDegrees, 9);
		Assert.Equal(Math.PI, 180 * Status.FromDegrees, 9);
		Assert.Equal("1.0", Status.AsciiVersion);
	}

	[Fact]
	public unsafe void QuadSamplesAResizedRotatedZone()
	{
		using (var I = new miriRexNET.Image())
		using (var S = new miriRexNET.Image())
		{
			I.Set(20, 20, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			for (int Y = 0; Y < 20; Y++)
				for (int X = 0; X < 20; X++)
					I.PixelGray(X, Y, (byte)(10 * X));
			var Data = new miriRex.Quad();
			var Q = new Quad(&Data);
			// Degrees are set only for SetOrigin, then put back to radians.
			Status.AngleUnit = Status.FromDegrees;
			Q.SetOrigin(10, 2, 6, 4, 90, 0);                                  // the top side goes down, the height leftwards
			Status.AngleUnit = Status.FromRadians;
			Q.Sample(I, S, false);
			Assert.Equal(6, S.Width);
			Assert.Equal(4, S.Height);
			// The source holds 10 · X. Each sample row further down takes a source column one
			// further left: 90 at x = 9, 60 at x = 6.
			Assert.Equal(90, S.PixelGray(0, 0));
			Assert.Equal(60, S.PixelGray(0, 3));
			Assert.False(Q.Aligned);
		}
	}

	[Fact]
	public unsafe void QuadHandlesAreHitAndDragged()
	{
		var Data = new miriRex.Quad();
		var Q = new Quad(&Data);
		Graph.Zoom = 1;
		Graph.Offset();
		Q.Set(10, 10, 20, 10);
		Assert.True(Q.Aligned);
		// The box spans 10..30 × 10..20, so (30, 15) is the middle of its right side. Dragging it
		// to 36 widens the box to 26.
		Assert.Equal(DraggingHandles.EHandle, Q.HitHandle(30, 15, false));
		Q.Drag(36, 15, 50, 50);
		Assert.Equal(26, Q.W, 6);
		Assert.Equal(DraggingHandles.AllHandle, Q.HitHandle(17, 17, false));
		// Dragging from (17, 17) to (22, 19) moves the box by (5, 2).
		Q.Drag(22, 19, 50, 50);
		Assert.Equal(15, Q.X, 6);
		Assert.Equal(12, Q.Y, 6);
		Assert.Equal(DraggingHandles.SMAnchor, Q.HitHandle(28, 22, true));
	}

	[Fact]
	public unsafe void WedgeIsACurvedZone()
	{
		var Data = new miriRex.Quad();
		var Q = new Quad(&Data);
		Q.SetWedge(50, 50, 0, 10, 0, Math.PI / 2);
		Assert.True(Q.Curved);
		Assert.True(Q.FullRadius);
		Assert.False(Q.FullCircle);
		Assert.Equal(50, Q.X, 6);
		// W is the arc at the middle radius 5 over a quarter turn.
		Assert.Equal(Math.PI / 2 * 5, Q.W, 6);
	}
}
