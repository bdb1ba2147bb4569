using System;
using System.Drawing;
using miriRexNET;
using Xunit;

public class RegionTests
{
	static miriRexNET.Region Rect(int X, int Y, int Width, int Height)
	{
		var R = new miriRexNET.Region();
		// Inverting an empty region within the rectangle yields the full rectangle.
		R.Invert(X, Y, Width, Height, new miriRexNET.Region());
		return R;
	}

	// An L of 20 pixels: a 2 x 6 bar and a 6 x 2 foot
	static miriRexNET.Region L()
	{
		var R = new miriRexNET.Region();
		// 12 + 12 pixels less the 2 x 2 they share: 20.
		R.Unite(Rect(0, 0, 2, 6), Rect(0, 4, 6, 2));
		return R;
	}

	[Fact]
	public void BinarizeFormsPickTheirThresholds()
	{
		using (var I = new miriRexNET.Image())
		using (var R = new miriRexNET.Region())
		{
			I.Set(8, 6, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			for (int Y = 0; Y < 6; Y++)
				for (int X = 0; X < 8; X++) I.PixelGray(X, Y, (byte)(X >= 2 && X < 6 && Y >= 1 && Y < 4 ? 200 : 50));
			// 125 is midway between 50 and 200. The 4 x 3 bright patch makes one run per row.
			Assert.Equal(125, R.Binarize(I, true));
			Assert.Equal(12, R.Area());
			Assert.Equal(3, R.NumRuns);
			Assert.Equal(125, R.Binarize(-1, I, false, 0));
			// The other side holds 48 − 12 = 36 pixels.
			Assert.Equal(36, R.Area());
			R.Binarize(190, 210, I, true, 0);
			Assert.Equal(12, R.Area());
			I.Window(4, 2, 4, 4);
			// The window X 4..7, Y 2..5 holds the bright 2 x 2 at X 4..5, Y 2..3.
			R.Binarize(100, I, true, 0);
			Assert.Equal(4, R.Area());
		}
	}

	[Fact]
	public void SetOperationsAndContainment()
	{
		var A = Rect(0, 0, 4, 4);
		var B = Rect(2, 2, 4, 4);
		var R = new miriRexNET.Region();
		R.Unite(A, B);
		// 16 + 16 − 4 shared = 28, and A less B leaves 12.
		Assert.Equal(28, R.Area());
		R.Subtract(A, B);
		Assert.Equal(12, R.Area());
		Assert.Equal(RangeMode.Outside, R.Containment(B));
		R.Intersect(A, B);
		Assert.Equal(4, R.Area());
		Assert.Equal(RangeMode.Inside, R.Containment(A));
		Assert.Equal(RangeMode.Over, A.Containment(R));
		// A and B overlap only in part.
		Assert.Equal(RangeMode.Onside, A.Containment(B));
		R.Invert(0, 0, 6, 6, R);
		Assert.Equal(32, R.Area());
		R.RegionAppend(A);
		// A's 4 shared pixels were the ones missing: 32 + 4.
		Assert.Equal(36, R.Area());
	}

	[Fact]
	public void ErodeDilateAndGradientFollowTheStructuringElement()
	{
		var Square = Rect(0, 0, 5, 5);
		var R = new miriRexNET.Region();
		var M = new Morpho();
		R.Erode(Square, M);
		// With the 3 x 3 element these results imply, 5 x 5 erodes to 3 x 3 and dilates to 7 x 7.
		// The gradient is 49 − 9.
		Assert.Equal(9, R.Area());
		R.Dilate(Square, M);
		Assert.Equal(49, R.Area());
		R.Gradient(Square, M);
		Assert.Equal(40, R.Area());
		M.Diamond(5);
		R.Dilate(Rect(3, 3, 1, 1), M);
		// A diamond of size 5 covers 1 + 3 + 5 + 3 + 1 = 13 pixels.
		Assert.Equal(13, R.Area());
		R.Erode(R, M);
		Assert.Equal(1, R.Area());
		M.Octagon(7);
		Assert.Equal(2, M.Diagonal);
		M.Horizontal(3);
		R.Erode(Square, M);
		// The 3-wide horizontal element trims one column on each side, leaving 3 x 5.
		Assert.Equal(15, R.Area());
	}

	[Fact]
	public void HullConvexifyAndFollowTraceTheShape()
	{
		var R = L();
		using (var Hull = new miriRexNET.Path())
		{
			R.ConvexHull(Hull);
			Assert.Equal(5, Hull.Length);
			Assert.True(Hull.Closed);
			R.Follow(Hull);
			Assert.Equal(19, Hull.Length);                                         // the inner corner is cut
			Rect(0, 0, 4, 3).Follow(Hull);
			// The 4 x 3 rectangle has 2 · (4 + 3) − 4 = 10 border pixels.
			Assert.Equal(10, Hull.Length);
			var P = new miriRexNET.Region();
			P.PathAppend(Hull, 0);
			// Filling the path gives back all 12 pixels.
			Assert.Equal(12, P.Area());
		}
		R.Convexify();
		Assert.Equal(26, R.Area());
		Assert.Equal(RangeMode.Inside, L().Containment(R));
	}

	[Fact]
	public void WrittenRegionReadsBackAndBadFilesAreReported()
	{
		string File = System.IO.Path.GetTempFileName();
		L().Write(File);
		var R = new miriRexNET.Region();
		R.Read(File);
		Assert.Equal(20, R.Area());
		Assert.Equal(RangeMode.Inside, L().Containment(R));
		Assert.Equal(RangeMode.Inside, R.Containment(L()));
		System.IO.File.WriteAllText(File, "nonsense");
		Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
		R.Read(File);
		Assert.Equal(ErrorCodes.UnsupportedFormat, Status.Error);
		// Clears the error so later tests do not see it.
		Status.Error = ErrorCodes.NoError;
	}

	[Fact]
	public unsafe void RegionFillsImagesAndTakesAQuad()
	{
		using (var I = new miriRexNET.Image())
		using (var J = new miriRexNET.Image())
		{
			L().ToImage(9, I);
			// The image takes the L's 6-wide box. L pixels get 9 and the rest 0.
			Assert.Equal(6, I.Width);
			Assert.Equal(9, I.PixelGray(1, 5));
			Assert.Equal(0, I.PixelGray(3, 3));
			J.Set(I, PixelTypes.Gray);
			Rect(2, 2, 10, 1).Fill(I, J, -2, 0);
			// J takes I's pixels 2 columns to the left: J(3, 2) is I(1, 2), on the bar, and J(4,
			// 2) is I(2, 2), off it.
			Assert.Equal(9, J.PixelGray(3, 2));
			Assert.Equal(0, J.PixelGray(4, 2));
			var R = new miriRexNET.Region();
			R.ImageAppend(J, 0);
			Assert.Equal(36, R.Area());
			var Zone = new miriRex.Quad();
			// Wraps a native Quad that lives in this stack frame, so Q is used only here.
			var Q = new Quad(&Zone);
			Q.Set(1, 1, 3, 2);
			R.Clear();
			R.QuadAppend(Q, 0);
			// 3 x 2 = 6.
			Assert.Equal(6, R.Area());
		}
	}

	[Fact]
	public void RegionAndItsOutlinesAreDrawnInTheFillColor()
	{
		using (var B = new Bitmap(8, 8))
		using (var G = Graphics.FromImage(B))
		{
			Graph.Zoom = 1;
			Graph.Offset();
			Graph.FillColor = PredefinedColors.White;
			G.Clear(Color.Black);
			Graph.UseGraphics(G);
			Rect(1, 1, 5, 5).DrawOutlines(true);
			Graph.ReleaseGraphics(G);
			// With outlines only, the border column 1 is lit and the inside (3, 3) is not.
			Assert.Equal(Color.White.ToArgb(), B.GetPixel(1, 3).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), B.GetPixel(3, 3).ToArgb());
			Graph.UseGraphics(G);
			Rect(1, 1, 5, 5).Draw();
			Graph.ReleaseGraphics(G);
			// FillColor is static, so it is reset before the checks.
			Graph.FillColor = PredefinedColors.NoColor;
			Assert.Equal(Color.White.ToArgb(), B.GetPixel(3, 3).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), B.GetPixel(6, 3).ToArgb());
		}
	}
}
