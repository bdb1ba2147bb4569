using System;
using System.Linq;
using miriRexNET;
using Xunit;

public class MorphoTests
{
	static miriRexNET.Image Gray(int Width, int Height, Func<int, int, int> Value) => EdgeLineTests.Picture(Width, Height, Value);

	/// <summary>
	/// Scans pixels in row order; index i is column i % Width of row i / Width.
	/// </summary>
	static int Count(miriRexNET.Image I, int Value) =>
		Enumerable.Range(0, I.Width * I.Height).Count(i => I.PixelGray(i % I.Width, i / I.Width) == Value);

	// A 3 x 3 bright square, a bright dot and a dark dot on a gray background
	static miriRexNET.Image Spots() =>
		Gray(10, 10, (X, Y) => X >= 2 && X <= 4 && Y >= 2 && Y <= 4 || X == 7 && Y == 7 ? 200 : X == 7 && Y == 2 ? 0 : 10);

	[Fact]
	public void ErodeDilateOpenClose()
	{
		using (var M = new Morpho())
		using (var S = Spots())
		using (var D = new miriRexNET.Image())
		{
			M.Dilate(S, D);
			// With the 3 x 3 element these counts imply, the square grows to 5 x 5 (25) and the
			// bright dot to 3 x 3 (9), and the dark dot is covered.
			Assert.Equal(25 + 9, Count(D, 200));
			Assert.Equal(0, Count(D, 0));
			M.Erode(S, D);
			// Erosion keeps only the square's center (3, 3). It removes the bright dot and spreads
			// the dark dot to 3 x 3 zeros.
			Assert.Equal(1, Count(D, 200));
			Assert.Equal(200, D.PixelGray(3, 3));
			Assert.Equal(9, Count(D, 0));
			M.Open(S, D);
			// Opening keeps the 9-pixel square but not the single bright dot, which falls back to
			// the background 10.
			Assert.Equal(9, Count(D, 200));
			Assert.Equal(10, D.PixelGray(7, 7));
			M.Close(S, D);
			// Closing keeps all 10 bright pixels and fills the dark dot with the background.
			Assert.Equal(10, Count(D, 200));
			Assert.Equal(10, D.PixelGray(7, 2));
		}
	}

	[Fact]
	public void TopHatsAndGradients()
	{
		using (var M = new Morpho())
		using (var S = Spots())
		using (var D = new miriRexNET.Image())
		{
			M.WhiteHat(S, D, false);
			// Source minus opening gives 200 − 10 = 190 at the bright dot and zero on the other 99
			// pixels.
			Assert.Equal(190, D.PixelGray(7, 7));
			Assert.Equal(99, Count(D, 0));
			M.BlackHat(S, D, true);
			// The dark dot differs by only 10 − 0, yet reads 255 with the flag set.
			Assert.Equal(255, D.PixelGray(7, 2));
			Assert.Equal(99, Count(D, 0));
			M.Gradient(S, D, GradientTypes.InternalGradient);
			// Internal is source minus erosion: 200 − 10 at the square's corner and 10 − 10 just
			// outside it. External is dilation minus source, which gives the reverse pair.
			Assert.Equal(new[] { 190, 0 }, new int[] { D.PixelGray(2, 2), D.PixelGray(1, 1) });
			M.Gradient(S, D, GradientTypes.ExternalGradient);
			Assert.Equal(new[] { 0, 190 }, new int[] { D.PixelGray(2, 2), D.PixelGray(1, 1) });
			M.Gradient(S, D, GradientTypes.StandardGradient);
			// Dilation minus erosion gives 190 at the corner and 0 at the center, where both are
			// 200.
			Assert.Equal(new[] { 190, 0 }, new int[] { D.PixelGray(2, 2), D.PixelGray(3, 3) });
		}
	}

	[Fact]
	public void MedianRemovesSaltNoise()
	{
		using (var M = new Morpho())
		using (var S = Gray(9, 9, (X, Y) => X % 3 == 1 && Y % 3 == 1 ? 255 : 50))
		{
			// Source and destination are the same image. Each 255 pixel lies 3 from the next, so
			// the 50s around it outnumber it.
			M.Median(S, S);
			Assert.Equal(81, Count(S, 50));
		}
	}

	[Fact]
	public void ThinningLeavesTheMidLine()
	{
		using (var S = Gray(12, 7, (X, Y) => X >= 1 && X <= 10 && Y >= 2 && Y <= 4 ? 255 : 0))
		using (var D = new miriRexNET.Image())
		{
			Assert.Equal(1, Morpho.BinaryThin(S, D, 0, true));
			Assert.Equal(10, Count(D, 255));
			// The 10 x 3 bar thins to its middle row, Y = 3.
			Assert.True(Enumerable.Range(1, 10).All(X => D.PixelGray(X, 3) == 255));
			Morpho.BinaryThin(S, D, 0, false);
			Assert.Equal(1, Count(D, 255));
		}
	}

	[Fact]
	public void DistanceToAWhiteSquare()
	{
		using (var S = Gray(9, 9, (X, Y) => X >= 2 && X <= 6 && Y >= 2 && Y <= 6 ? 255 : 0))
		using (var D = new miriRexNET.Image())
		{
			Morpho.Distance(S, D, false, false, false, false);
			// (4, 4) is 3 steps from the nearest black pixel, in column or row 1.
			Assert.Equal(3, D.PixelGray(4, 4));
			Assert.Equal(0, D.PixelGray(0, 0));
			Morpho.Distance(S, D, true, false, false, false);
			// (0, 0) lies 2 columns and 2 rows from the square's corner (2, 2): 4 when the two are
			// summed, 2 when the larger is taken.
			Assert.Equal(4, D.PixelGray(0, 0));
			Morpho.Distance(S, D, true, false, true, false);
			Assert.Equal(2, D.PixelGray(0, 0));
			Morpho.Distance(S, D, true, true, false, false);
			Assert.Equal(3, D.PixelGray(0, 0));
		}
	}

	[Fact]
	public void WatershedSplitsTouchingDiscs()
	{
		// Two discs of radius 7 with centers 11 apart at (8, 10) and (19, 10), so they overlap.
		Func<int, int, bool> Disc = (X, Y) => (X - 8) * (X - 8) + (Y - 10) * (Y - 10) <= 49 || (X - 19) * (X - 19) + (Y - 10) * (Y - 10) <= 49;
		using (var S = Gray(28, 20, (X, Y) => Disc(X, Y) ? 255 : 0))
		using (var D = new miriRexNET.Image())
		using (var L = new miriRexNET.Image())
		{
			Morpho.Distance(S, D, false, true, true, true);
			// Inverting the distance turns each disc center into a minimum for the watershed to
			// flood from.
			using (var G = Gray(28, 20, (X, Y) => 255 - D.PixelGray(X, Y)))
			using (var B = new Blobs())
			{
				Assert.Equal(2, Morpho.Watershed(true, G, L, 1, false));
				Assert.Equal(2, Morpho.Watershed(true, G, B, 1));
				Assert.Equal(2, B.NumBlobs);
			}
			// Labels are 16-bit, and each disc center gets its own.
			Assert.Equal(1, L.PixelGray16(8, 10));
			Assert.Equal(2, L.PixelGray16(19, 10));
		}
	}

	[Fact]
	public unsafe void RegionalMaximaStrongestFirst()
	{
		// The maxima are 150 at (2, 2) and a 200 plateau at X 6..8 of row 3. The 60 at (4, 4) is
		// under the 100 threshold.
		using (var S = Gray(10, 6, (X, Y) => X == 2 && Y == 2 ? 150 : X >= 6 && X <= 8 && Y == 3 ? 200 : X == 4 && Y == 4 ? 60 : 20))
		using (var P = new miriRexNET.Path())
		{
			Morpho.RegionalMaxima(100, 0, S, P, true);
			Assert.Equal(2, P.Length);
			short* Site = (short*)P.Buffer;
			// Sites are X, Y shorts. The plateau comes first, at its middle (7, 3).
			Assert.Equal(new short[] { 7, 3, 2, 2 }, new[] { Site[0], Site[1], Site[2], Site[3] });
			Morpho.RegionalMaxima(100, 1, S, P, true);
			Assert.Equal(1, P.Length);
		}
	}
}
