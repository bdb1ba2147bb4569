using System;
using System.Drawing;
using System.Linq;
using miriRexNET;
using Xunit;

public class HistogramTests
{
	static miriRexNET.Image Gray(int Width, int Height, Func<int, int, int> Value) => EdgeLineTests.Picture(Width, Height, Value);

	// The blue, green and red bytes of a color pixel
	static unsafe int Bgr(miriRexNET.Image I, int X, int Y)
	{
		// Rows are Pitch bytes apart with 3 bytes a pixel. The first byte ends in the high bits.
		byte* P = I.This->Buffer + Y * I.This->Pitch + 3 * X;
		return P[0] << 16 | P[1] << 8 | P[2];
	}

	[Fact]
	public void StatisticsOfKnownBins()
	{
		using (var H = new Histogram())
		using (var C = new Histogram())
		{
			H.Bin(2, 10);
			H.Bin(4, 20);
			H.Bin(9, 10);
			// The counts are 10, 20, 10 at levels 2, 4, 9. The mean is (20 + 80 + 90) / 40 = 4.75,
			// and the shares ¼, ½, ¼ give an entropy of 1.5 bits.
			Assert.Equal(4.75, H.Mean(), 9);
			Assert.Equal(4, H.Median());
			Assert.Equal(4, H.Mode());
			Assert.Equal(2, H.Quantile(25));
			Assert.Equal(9, H.Quantile(80));
			Assert.Equal(4.0, H.TrimmedMean(50), 9);
			Assert.Equal(1.5, H.Entropy(), 9);
			// True counts levels from 4 up (20 + 10); false counts those below (10).
			Assert.Equal(30, H.Count(4, true));
			Assert.Equal(10, H.Count(4, false));
			// Cumulated bins run up to the total of 40.
			C.Cumulate(H);
			Assert.Equal(10, C.Bin(3));
			Assert.Equal(40, C.Bin(255));
			H.ClearBins();
			Assert.Equal(0, H.Count(0, true));
		}
	}

	[Fact]
	public void AutomaticThresholdsSplitATwoLevelImage()
	{
		using (var I = Gray(10, 10, (X, Y) => X < 3 ? 40 : 200))
		using (var H = new Histogram())
		using (var R = new miriRexNET.Region())
		using (var P = new Profile())
		{
			// Two levels, 40 and 200, split at 120. The mean is (30 · 40 + 70 · 200) / 100 = 152.
			Assert.Equal(120, Histogram.BestThreshold(I));
			Assert.Equal(120, Histogram.EntropyThreshold(I));
			Assert.Equal(120, Histogram.IsodataThreshold(I));
			Assert.Equal(152.0, Histogram.Mean(I), 9);
			Assert.Equal(70, Histogram.Count(120, true, I));
			R.Binarize(120, I, false, 0);
			// This histogram holds only the 30 dark pixels.
			H.Compute(I, R, true);
			Assert.Equal(40, H.Mode());
			Assert.Equal(30, H.Count(0, true));
			P.Append(3);
			P.Append(3);
			// False keeps the previous counts: bin 40 still holds 30.
			H.Compute(P, false);
			Assert.Equal(2, H.Bin(3));
			Assert.Equal(30, H.Bin(40));
		}
	}

	[Fact]
	public void FiltersOnAProfile()
	{
		using (var P = new Profile())
		using (var Q = new Profile())
		{
			foreach (int V in new[] { 0, 0, 0, 9, 0, 0, 0 }) P.Append(V);
			Func<int[]> Samples = () => Enumerable.Range(0, Q.Length).Select(i => Q.Sample(i)).ToArray();
			Histogram.BoxLowPass(3, P, Q);
			// A box of 3 spreads 9 as 3, 3, 3. The high pass is the input minus that.
			Assert.Equal(new[] { 0, 0, 3, 3, 3, 0, 0 }, Samples());
			Histogram.BoxHighPass(3, P, Q);
			Assert.Equal(new[] { 0, 0, -3, 6, -3, 0, 0 }, Samples());
			Histogram.GaussLowPass(3, P, Q);
			Assert.Equal(new[] { 0, 1, 2, 2, 2, 1, 0 }, Samples());
			Histogram.Integrate(P, Q);
			// Integrate is a running sum.
			Assert.Equal(new[] { 0, 0, 0, 9, 9, 9, 9 }, Samples());
			Histogram.Derive(P, Q);
			// Derive takes x[i+1] − x[i−1] without halving.
			Assert.Equal(new[] { 0, 0, 9, 0, -9, 0, 0 }, Samples());
		}
	}

	[Fact]
	public void DifferencesAndNoiseMeasures()
	{
		using (var A = Gray(8, 8, (X, Y) => 10 * X + Y))
		using (var B = Gray(8, 8, (X, Y) => 10 * X + Y + (X == 2 && Y < 3 ? 10 : 0)))
		using (var Checker = Gray(8, 8, (X, Y) => (X + Y) % 2 == 0 ? 105 : 95))
		using (var C = new miriRexNET.Image())
		{
			// B differs in 3 pixels by 10 each: the absolute sum is 30, the squared sum 300, and
			// the RMS sqrt(300 / 64).
			Assert.Equal(3, Histogram.CountDifferences(A, B));
			Assert.Equal(30, Histogram.SumAbsoluteDifferences(A, B, false), 9);
			Assert.Equal(300, Histogram.SumSquaredDifferences(A, B, false), 9);
			Assert.Equal(Math.Sqrt(300 / 64.0), Histogram.SumSquaredDifferences(A, B, true), 9);
			Assert.Equal(1, Histogram.NormalizedCorrelation(A, A), 9);
			Assert.Equal(0, Histogram.Noise(A, false), 9);                       // shading is no noise
			Assert.Equal(Math.Sqrt(Math.PI / 2) * 80 / 6, Histogram.Noise(Checker, false), 9);
			Assert.Equal(0, Histogram.Noise(Checker, true), 9);                  // taps two apart see no alternation
			Histogram.ShowDifferences(A, B, C, 5, true);
			Assert.Equal(0xff0000, Bgr(C, 2, 1));
			Assert.Equal(0x212121, Bgr(C, 3, 3));
			Histogram.ShowSaturation(A, C, 0, 75);
			Assert.Equal(0xff0000, Bgr(C, 0, 0));
			Assert.Equal(0x0000ff, Bgr(C, 7, 7));
		}
	}

	[Fact]
	public void PlotDrawsTheBarsAndMarksTheBins()
	{
		using (var H = new Histogram())
		using (var B = new Bitmap(40, 20))
		{
			H.Bin(1, 4);
			H.Bin(3, 2);
			// The plot shows four bins, each 10 pixels wide. The bar of 4 fills the height, the
			// bar of 2 the lower half, and marked bin 2 takes the dot color.
			H.Window(0, 4);
			Graph.Zoom = 1;
			Graph.Offset();
			Graph.FillColor = PredefinedColors.White;
			Graph.DotColor = PredefinedColors.Red;
			int[] Mark = { 2 };
			using (var G = Graphics.FromImage(B))
			{
				G.Clear(Color.Black);
				Graph.UseGraphics(G);
				unsafe
				{
					// fixed pins Mark while Plot reads it through the pointer.
					fixed (int* M = Mark) H.Plot(0, 0, 40, 20, false, 0, 0, (IntPtr)M, 1);
				}
				Graph.ReleaseGraphics(G);
			}
			Graph.FillColor = PredefinedColors.NoColor;
			Assert.Equal(Color.White.ToArgb(), B.GetPixel(15, 5).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), B.GetPixel(5, 10).ToArgb());
			Assert.Equal(Color.White.ToArgb(), B.GetPixel(35, 15).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), B.GetPixel(35, 5).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), B.GetPixel(25, 5).ToArgb());
		}
	}
}
