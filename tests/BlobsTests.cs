using System;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using miriRexNET;
using Xunit;

public class BlobsTests
{
	// An image drawn with characters: '#' dark (20), 'o' very light (250), else light (200)
	static miriRexNET.Image Picture(params string[] Rows)
	{
		var I = new miriRexNET.Image();
		// Every row is read to the first row's length, so all rows must be at least that long.
		I.Set(Rows[0].Length, Rows.Length, PixelTypes.Gray, IntPtr.Zero, 0, 0);
		for (int Y = 0; Y < Rows.Length; Y++)
			for (int X = 0; X < Rows[0].Length; X++)
				I.PixelGray(X, Y, (byte)(Rows[Y][X] == '#' ? 20 : Rows[Y][X] == 'o' ? 250 : 200));
		return I;
	}

	// Spots of 9 pixels, 1 pixel, two squares of 4 touching at a corner, 2 pixels on the right border; a light square
	static readonly string[] Spots = {
		"...................",
		".###.....#.........",
		".###...........oo..",
		".###...........oo..",
		"...................",
		"......##..........#",
		"......##..........#",
		"........##.........",
		"........##.........",
		"...................",
	};

	/// <summary>
	/// An 11 by 5 dark rectangle at (3, 1) with one light pixel at (8, 3): 54 dark pixels, 55 once
	/// the hole is filled.
	/// </summary>
	static readonly string[] Frame = {
		"...............",
		"...###########.",
		"...###########.",
		"...#####.#####.",
		"...###########.",
		"...###########.",
		"...............",
	};

	[Fact]
	public void EachSegmentationFormFindsItsBlobs()
	{
		using (var I = Picture(Spots))
		using (var B = new Blobs())
		{
			Assert.Equal(128, B.Segment(128, I, false, true, 2, 100));
			Assert.Equal(3, B.NumBlobs);
			B.Segment(128, I, false, false, 1, 100);
			Assert.Equal(5, B.NumBlobs);
			// With no threshold given, the chosen one is returned; here it is the background gray,
			// 200.
			Assert.Equal(200, B.Segment(I, false, true, 2, 100));
			Assert.Equal(3, B.NumBlobs);
			B.Segment(5, 40, I, false, true, 2, 100);
			Assert.Equal(3, B.NumBlobs);
			B.DefaultClass = 5;
			// Both pixels below 100 and above 230 form blobs; the dark ones take DefaultClass 5,
			// and the light square, second in scan order, gets 6.
			B.Segment(I, 100, 230, true, 2, 100, false);
			Assert.Equal(4, B.NumBlobs);
			Assert.Equal(new[] { 5, 6, 5, 5 }, new[] { 0, 1, 2, 3 }.Select(i => B.IntFeature(i, Features.BlobClass)));
			B.Segment(I, 100, 230, true, 2, 100, true);
			Assert.Equal(5, B.IntFeature(1, Features.BlobClass));
		}
	}

	[Fact]
	public void RegionMasksTheSegmentationAndSelectsBlobs()
	{
		using (var I = Picture(Spots))
		using (var Frame = new miriRexNET.Image())
		using (var R = new miriRexNET.Region())
		using (var B = new Blobs())
		{
			Frame.Set(8, 7, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			R.ImageAppend(Frame, 0);                                                    // all of the first spot, the top of the third
			Assert.Equal(200, B.Segment(R, I, false, true, 1, 100));
			Assert.Equal(new[] { 9, 4 }, Enumerable.Range(0, B.NumBlobs).Select(B.Area));
			B.Segment(200, 20, R, I, false, true, 1, 100);
			Assert.Equal(2, B.NumBlobs);
			B.Segment(128, I, false, true, 1, 100);
			// Blob 1 is the single pixel at (9, 1), right of the 8-wide frame; blob 2 is the
			// joined squares, which cross its edge.
			Assert.Equal("Inside Outside Onside", string.Join(" ", new[] { 0, 1, 2 }.Select(i => B.RegionBlob(i, R))));
			B.BlobInRegionSelect(R, SelectionMode.Select, RangeMode.Onside);
			Assert.Equal(2, B.NumSelectedBlobs);
			B.BorderSelect(R, true, SelectionMode.Select);
			Assert.Equal(3, B.NumSelectedBlobs);
			// The appended region becomes blob 4, with the 8 by 7 frame's area of 56.
			B.AppendBlob(R, true);
			Assert.Equal(56, B.Area(4));
			using (var S = new miriRexNET.Region())
			{
				S.BlobAppend(B, (BlobSelection)0);
				S.BlobAppend(B, (BlobSelection)1);
				Assert.Equal(B.Area(0) + B.Area(1), S.Area());
			}
		}
	}

	[Fact]
	public void FeaturesOfAFramedRectangle()
	{
		using (var I = Picture(Frame))
		using (var B = new Blobs())
		using (var Outline = new miriRexNET.Path())
		{
			B.Segment(128, I, false, true, 1, 100);
			Assert.Equal(1, B.NumBlobs);
			// 28 is the outer ring, 2 × (11 + 5) − 4; the full perimeters add the hole's border, 4
			// or 8 pixels around it.
			Assert.Equal(new[] { 54, 55, 55, 28, 32, 36 }, new[] { B.Area(0), B.FilledArea(0), B.ConvexArea(0), B.Perimeter(0, true), B.FullPerimeter(0, true), B.FullPerimeter(0, false) });
			Assert.False(B.Border(0, I));
			using (var C = new Geometry())
			{
				Geometry.SimpleCalibration(2, 1);                                       // half a unit a pixel
				Assert.Equal(54 / 4.0, B.WorldArea(C, 0), 9);
				// Calibration is static, so it is reset for the other tests.
				Geometry.SimpleCalibration();
			}
			// Mass is the summed gray: 54 pixels of 20 give 1080.
			Assert.Equal(new[] { 3, 1, 11, 5, 1080, 20 }, new[] { Features.BlobBoxX, Features.BlobBoxY, Features.BlobBoxWidth, Features.BlobBoxHeight, Features.BlobMass, Features.BlobMedian }
				.Select(F => { B.Evaluate(F, I, BlobSelection.All); return B.IntFeature(0, F); }));
			// Centers take a pixel's middle: columns 3 to 13 give 8.5, rows 1 to 5 give 3.5.
			Assert.Equal(new[] { 8.5f, 3.5f, 11, 5, 0 }, new[] { Features.BlobCenterX, Features.BlobCenterY, Features.BlobFeretWidth, Features.BlobFeretHeight, Features.BlobFeretAngle }
				.Select(F => B.FloatFeature(0, F)));
			Assert.Equal(0, B.FloatFeature(0, Features.BlobEllipseAngle), 4);
			Assert.True(B.FloatFeature(0, Features.BlobEllipseWidth) > B.FloatFeature(0, Features.BlobEllipseHeight));
			B.Outline(0, I, Outline);
			Assert.Equal(28, Outline.Length);
			Assert.True(Outline.Closed);
			// The buffer starts with 16-bit coordinates; the first X is the blob's left edge, 3.
			Assert.Equal(3, Marshal.ReadInt16(Outline.Buffer));
			B.ConvexHull(0, I, Outline);
			// A rectangle's hull is its four corners.
			Assert.Equal(4, Outline.Length);
			using (var H = new Histogram())
			{
				B.PixelHistogram(0, I, H, true);
				Assert.Equal(54, H.Bin(20));
			}
			// Only blob pixels are painted; the hole at (8, 3) keeps its 200.
			B.ToImage(0, 255, I);
			Assert.Equal(255, I.PixelGray(3, 1));
			Assert.Equal(200, I.PixelGray(8, 3));
			B.Convexify(BlobSelection.All);
			// Filling the hole adds its one pixel: 54 + 1.
			Assert.Equal(55, B.Area(0));
		}
	}

	[Fact]
	public void SelectionByFeatureWindowRegionAndBorder()
	{
		using (var I = Picture(Spots))
		using (var B = new Blobs())
		using (var Merged = new Blobs())
		{
			B.Segment(128, I, false, false, 1, 100);                                    // areas 9, 1, 4, 2, 4
			// Areas 4, 2 and 4 fall in 2 to 5.
			B.ByFeatureSelect(Features.BlobArea, I, 2, 5, SelectionMode.Select, RangeMode.Inside);
			Assert.Equal(3, B.NumSelectedBlobs);
			// Removing those outside 4 to 4 drops the 2.
			B.ByFeatureSelect(Features.BlobArea, I, 4, 4, SelectionMode.Remove, RangeMode.Outside);
			Assert.Equal(2, B.NumSelectedBlobs);
			B.ByFeatureSelect(Features.BlobArea, I, 9, 9, SelectionMode.Add, RangeMode.Inside);
			Assert.Equal(3, B.NumSelectedBlobs);
			Merged.AppendBlob(B, (int)BlobSelection.AllSelected, true);
			// The selected blobs merge into one: 4 + 4 + 9.
			Assert.Equal(17, Merged.Area(0));
			B.BoxInWindowSelect(0, 0, 12, 4, SelectionMode.Select, RangeMode.Inside);
			Assert.Equal(2, B.NumSelectedBlobs);
			B.BlobInWindowSelect(7, 6, 2, 2, SelectionMode.Deselect, RangeMode.Onside);
			Assert.Equal(3, B.NumSelectedBlobs);
			B.BlobInWindowSelect(8, 7, 2, 2, SelectionMode.Select, RangeMode.Over);
			Assert.Equal(1, B.NumSelectedBlobs);
			// Blob 0 spans (1, 1) to (3, 3), inside the window from (0, 0); from (2, 2) the window
			// cuts it.
			Assert.Equal(RangeMode.Inside, B.WindowBlob(0, 0, 0, 5, 5));
			Assert.Equal(RangeMode.Onside, B.WindowBlob(0, 2, 2, 5, 5));
			B.BorderSelect(I, SelectionMode.Select);
			// The only border blob is the 2-pixel one on the right edge.
			Assert.True(B.NumSelectedBlobs == 1 && B.Border(3, I));
		}
	}

	[Fact]
	public void SortingStatisticsAndHitTesting()
	{
		using (var I = Picture(Spots))
		using (var B = new Blobs())
		{
			B.Segment(128, I, false, false, 1, 100);                                    // areas 9, 1, 4, 2, 4
			// Without averaging the result is the sum, 9 + 1 + 4 + 2 + 4 = 20; the mean is 20 / 5
			// = 4.
			Assert.Equal(new[] { 4.0, 20, 9, 4, 4 }, new[] { B.FeatureAverage(Features.BlobArea, I, BlobSelection.All, true), B.FeatureAverage(Features.BlobArea, I, BlobSelection.All, false),
				B.FeatureMaximum(Features.BlobArea, I, BlobSelection.All), B.FeatureQuantile(Features.BlobArea, I, 50, BlobSelection.All), B.FeatureMode(Features.BlobArea, I, BlobSelection.All) });
			// Squared distances from 4 are 25, 9, 0, 4, 0: 38 / 5 = 7.6.
			Assert.Equal(Math.Sqrt(7.6), B.FeatureDeviation(Features.BlobArea, I, BlobSelection.All), 6);
			Assert.Equal(1, B.FeatureMinimumIndex(Features.BlobArea, I, BlobSelection.All));
			B.ByFeatureSort(Features.BlobArea, I, false);
			Assert.Equal(new[] { 9, 4, 4, 2, 1 }, Enumerable.Range(0, 5).Select(B.Area));
			// Maps each sorted place back to its segmentation index; of the equal areas, 2 stays
			// before 4.
			Assert.Equal(new[] { 0, 2, 4, 3, 1 }, Enumerable.Range(0, 5).Select(B.StraightIndex));
			B.ByFeatureSelect(Features.BlobArea, I, 2, 4, SelectionMode.Select, RangeMode.Inside);
			B.ByFeatureSort(Features.BlobArea, I, true);
			// Only the selected blobs (2, 4, 4) are sorted, to the front; the 9 and the 1 follow
			// in their previous order.
			Assert.Equal(new[] { 2, 4, 4, 9, 1 }, Enumerable.Range(0, 5).Select(B.Area));
			Assert.Equal(1, B.ByFeatureFirst(Features.BlobArea, I, false));
			Graph.Zoom = 2;
			Graph.Offset(10, 0);
			// Screen point = offset + zoom × pixel: image pixel (2, 2), in the 9-pixel spot, now
			// at index 3.
			Assert.Equal(3, B.HitBlob(10 + 2 * 2 + 1, 2 * 2 + 1, BlobSelection.All));
			Assert.Equal(3, Blobs.HitBlobIndex);
			Assert.Equal(-1, B.HitBlob(10 + 2 * 2 + 1, 2 * 2 + 1, BlobSelection.AllSelected));
			// Screen (10, 0) is image (0, 0), background.
			Assert.Equal(-1, B.HitBlob(10, 0, BlobSelection.All));
			// Zoom and offset are static; they are reset for the other tests.
			Graph.Zoom = 1;
			Graph.Offset();
		}
	}

	[Fact]
	public void BlobAndItsBoxAreDrawnInTheLineColor()
	{
		using (var I = Picture(Frame))
		using (var B = new Blobs())
		using (var Bitmap = new Bitmap(30, 14))
		{
			B.Segment(128, I, false, true, 1, 100);
			using (var G = Graphics.FromImage(Bitmap))
			{
				G.Clear(Color.Black);
				Graph.UseGraphics(G);
				Graph.Zoom = 2;
				Graph.LineColor = PredefinedColors.Red;
				B.DrawBlob(BlobSelection.All, false, false);
				Graph.LineColor = PredefinedColors.Green;
				B.DrawBox(BlobSelection.All, false);
				Graph.ReleaseGraphics(G);
				Graph.Zoom = 1;
			}
			// At zoom 2, screen (9, 5) is inside the blob; (17, 7) is the unfilled hole.
			Assert.Equal(Color.Red.ToArgb(), Bitmap.GetPixel(9, 5).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), Bitmap.GetPixel(17, 7).ToArgb());
			// The box is drawn second, so on the top row its green, Color.Lime, covers the blob's
			// red.
			Assert.Equal(Color.Lime.ToArgb(), Bitmap.GetPixel(15, 2).ToArgb());
		}
	}
}
