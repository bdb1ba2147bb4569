using System;
using System.Linq;
using miriRexNET;
using Xunit;

public class ProfileTests
{
	static Profile Of(params int[] Values)
	{
		var P = new Profile();
		foreach (int V in Values) P.Append(V);
		return P;
	}

	static int[] Values(Profile P) => Enumerable.Range(0, P.Length).Select(i => P.Sample(i)).ToArray();

	static miriRexNET.Image Rows()
	{
		var I = new miriRexNET.Image();
		// Pixel (X, Y) holds 10 X + Y.
		I.Set(4, 3, PixelTypes.Gray, IntPtr.Zero, 0, 0);
		for (int Y = 0; Y < 3; Y++)
			for (int X = 0; X < 4; X++)
				I.PixelGray(X, Y, (byte)(10 * X + Y));
		return I;
	}

	[Fact]
	public void RowBandsAreProjectedAcrossTheirBreadth()
	{
		using (var I = Rows())
		using (var P = new Profile())
		{
			P.RowAdd(0, 2, I, false);
			// Rows 0 and 1 are summed: 10 X + (10 X + 1), e.g. 21 at X = 1.
			Assert.Equal(new[] { 1, 21, 41, 61 }, Values(P));
			Assert.True(P.IsSum);
			P.RowRange(0, 3, I);
			// Across rows 0..2, each column's maximum minus minimum is 2.
			Assert.Equal(new[] { 2, 2, 2, 2 }, Values(P));
			P.ColumnGet(2, I);
			// Column 2 read from the top: 20, 21, 22.
			Assert.Equal(new[] { 20, 21, 22 }, Values(P));
			Assert.Equal(DraggingHandles.WHandle, P.Direction);
		}
	}

	[Fact]
	public void StatisticsOfTheSamples()
	{
		using (var P = Of(5, 1, 9, 3, 100))
		{
			// Sorted, the samples are 1, 3, 5, 9, 100: median 5, mean 118 / 5 = 23.6. Dropping 20
			// % at each end leaves (3 + 5 + 9) / 3.
			Assert.Equal(5, P.Median());
			Assert.Equal(23.6, P.Mean(), 9);
			Assert.Equal(17.0 / 3, P.TrimmedMean(20), 9);
			P.Window(1, 3);
			Assert.True(P.HasWindow);
			// The window holds 1, 9, 3.
			Assert.Equal(13.0 / 3, P.Mean(), 9);
		}
	}

	[Fact]
	public void FiltersKeepTheirSumsAndDerivativesFindSteps()
	{
		using (var P = Of(0, 0, 0, 90, 0, 0, 0))
		using (var Q = new Profile())
		{
			Profile.BoxLowPass(3, P, Q);
			// The 3-wide box spreads the 90 over three samples of 30, keeping the sum.
			Assert.Equal(new[] { 0, 0, 30, 30, 30, 0, 0 }, Values(Q));
			Profile.Integrate(P, Q);
			Assert.Equal(90, Q.Sample(6));
			Profile.Derive(P, Q);
			// A central difference: Q[i] = P[i + 1] − P[i − 1].
			Assert.Equal(new[] { 0, 0, 90, 0, -90, 0, 0 }, Values(Q));
		}
	}

	[Fact]
	public void EdgesAndExtremaAreFoundByPolarity()
	{
		using (var P = Of(10, 10, 40, 70, 70, 70, 20, 20, 25, 20))
		using (var Q = new Profile())
		{
			P.EdgeDetect(30, 2, Polarities.Raising, Q);
			// The rise 10 → 40 → 70 and the fall 70 → 20 pass the threshold of 30; the 20 → 25
			// bump does not.
			Assert.Equal(new[] { 2 }, Values(Q));
			P.EdgeDetect(30, 2, Polarities.Both, Q);
			Assert.Equal(new[] { 2, 6 }, Values(Q));
			P.LocalExtrema(Polarities.Raising, Q);
			// Index 4 is the middle of the 70 plateau at 3..5, and index 8 is the 25 peak.
			Assert.Equal(new[] { 4, 8 }, Values(Q));
		}
	}

	[Fact]
	public void LookupTablesSaturateToTheirType()
	{
		using (var P = new Profile())
		{
			P.GainOffset(2, 10, PixelTypes.Gray);
			Assert.Equal(30, P.Sample(10));
			// 2 · 10 + 10 = 30, while 2 · 200 + 10 = 410 is held at the Gray maximum 255.
			Assert.Equal(255, P.Sample(200));
			P.BiThreshold(100, 50, 0, 128, 255, PixelTypes.Gray);
			// The bands change at 100 and at 100 + 50 = 150.
			Assert.Equal(new[] { 0, 128, 255 }, new[] { P.Sample(99), P.Sample(149), P.Sample(150) });
			P.PseudoColor(false);
			Assert.Equal(255, P.Sample(0, 2u));
			Assert.Equal(255, P.Sample(255, 0u));
		}
	}

	[Fact]
	public void ProfileWrittenAndReadBackIsTheSame()
	{
		string File = System.IO.Path.GetTempFileName();
		using (var P = Of(3, -4, 5))
		using (var Q = new Profile())
		{
			P.Write(File);
			Q.Read(File);
			Assert.Equal(new[] { 3, -4, 5 }, Values(Q));
		}
	}

	[Fact]
	public void RowBandIsHitAndDragged()
	{
		using (var I = new miriRexNET.Image())
		using (var P = new Profile())
		{
			I.Set(40, 30, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			Graph.Zoom = 1;
			Graph.Offset();
			P.RowAdd(10, 5, I, true);
			Assert.Equal(DraggingHandles.SHandle, P.HitHandle(20, 15));
			P.Drag(20, 25);
			// The bottom edge moves from 10 + 5 = 15 to 25.
			Assert.Equal(15, P.Breadth);
			Assert.Equal(DraggingHandles.AllHandle, P.HitHandle(20, 17));
			P.Drag(20, 27);
			Assert.Equal(20, P.YRow);
			// Moving down by 10 puts the band at 20..35, and the 30-row image cuts it to 10.
			Assert.Equal(10, P.Breadth);
		}
	}
}
