using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using miriRexNET;
using Xunit;

public class ComparatorTests
{
	static object Field(object O, string Name) => O.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(O);

	/// <summary>
	/// Calls a private handler with the form as its sender.
	/// </summary>
	static void Click(object O, string Handler) => O.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(O, new object[] { O, EventArgs.Empty });

	static int NonZero(miriRexNET.Image I)
	{
		int N = 0;
		for (int Y = 0; Y < I.Height; Y++)
			for (int X = 0; X < I.Width; X++)
				if (I.PixelGray(X, Y) != 0) N++;
		return N;
	}

	[Fact]
	public void ProgramFindsTheDefectOnTheRealignedImageAndPassesAGoodOne()
	{
		string Images = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../welleZo/Images/");
		using (var Form = new welleZo.Form1())
		{
			var List = (ListBox)Field(Form, "listBoxImages");
			foreach (string Name in new[] { "Reference", "Good2", "Defect" }) List.Items.Add(Images + Name + ".bmp");
			List.SelectedIndex = 0;
			var Settings = (Form)Field(Form, "Settings");
			// Accepts the settings dialog as soon as it shows, so a modal dialog never waits for a
			// user.
			Settings.VisibleChanged += (s, e) => { if (Settings.Visible) Settings.DialogResult = DialogResult.OK; };
			((NumericUpDown)Field(Form, "numericUpDownAngleMax")).Value = 3;
			Click(Form, "resetReferenceToolStripMenuItem_Click_1");
			Click(Form, "buttonStartTolerancing_Click");
			Click(Form, "resetReferenceToolStripMenuItem_Click_1");                  // a new reference ends the tolerancing begun on the old one
			Assert.False(((Button)Field(Form, "buttonAccept")).Enabled);
			var Comparator = (Comparator)Field(Form, "Comparator");
			Assert.Equal(2, Comparator.NumAligners);

			List.SelectedIndex = 2;
			Click(Form, "inspectToolStripMenuItem_Click");
			var Defects = (miriRexNET.Image)Field(Form, "Defects");
			Assert.InRange(NonZero(Defects), 10, 60);
			Assert.True(Defects.PixelGray(100, 100) > 0);                      // the spot, back where it is on the reference
			Assert.InRange(Comparator.MinShiftX, -3.3, -2.7);
			Assert.InRange(Comparator.MaxRotation, 0.9, 1.1);

			List.SelectedIndex = 1;                                              // turned by 2 degrees and shifted, no defect
			Assert.Equal(0, NonZero((miriRexNET.Image)Field(Form, "Defects")));
			Assert.InRange(Comparator.MaxRotation, 1.9, 2.1);

			((NumericUpDown)Field(Form, "numericUpDownScaleMin")).Value = 80;
			((NumericUpDown)Field(Form, "numericUpDownScaleMax")).Value = 125;      // its minimum, 10000 / 125, is already 80
			Comparator.AlignerIndex = 0;
			Assert.Equal(1.25, Comparator.Aligner.MaxScale, 6);
		}
		// The angle unit is static; it is reset for the other tests.
		Status.AngleUnit = Status.FromRadians;
	}

	// The reference of LocatorTests with one aligner, and a copy with a light spot of 20 at (100, 80)
	static Comparator Trained(out miriRexNET.Image Spotted)
	{
		var C = new Comparator();
		using (var Reference = LocatorTests.Scene(0, 0, 0, 1))
			C.SetReference(Reference, 1, RegistrationModels.Translation);
		C.TrainAligners();
		Spotted = LocatorTests.Scene(0, 0, 0, 1);
		// The byte cast wraps above 255, so the spot is only lighter while the pixel is at most
		// 235.
		Spotted.PixelGray(100, 80, (byte)(Spotted.PixelGray(100, 80) + 20));
		return C;
	}

	[Fact]
	public void StraightTolerancingTakesTheNeighborhoodAndTheNoise()
	{
		using (var C = Trained(out var Spotted))
		using (var Reference = C.Reference)
		using (var Differences = new miriRexNET.Image())
		{
			// Bounds take the 3 by 3 neighborhood: its minimum − 10 and maximum + 10.
			C.StraightTolerancing(10, 1);
			int Min = 255, Max = 0;
			for (int Y = 79; Y <= 81; Y++)
				for (int X = 99; X <= 101; X++)
				{
					Min = Math.Min(Min, Reference.PixelGray(X, Y));
					Max = Math.Max(Max, Reference.PixelGray(X, Y));
				}
			using (var Low = C.LowBound)
			using (var High = C.HighBound)
			{
				Assert.Equal(Min - 10, Low.PixelGray(100, 80));
				Assert.Equal(Max + 10, High.PixelGray(100, 80));
			}
			C.Differences(Spotted, Differences);
			Assert.Equal(1, NonZero(Differences));
			// The difference is the amount above the high bound.
			Assert.Equal(Spotted.PixelGray(100, 80) - Max - 10, Differences.PixelGray(100, 80));
			Assert.Equal(ComparatorMode.Inspected, C.Mode);
			using (var Defects = new Blobs())
			{
				C.Differences(Spotted, Defects, 1, 10);
				Assert.Equal(1, Defects.NumBlobs);
				// Raising the third argument from 1 to 2 drops the one-pixel difference.
				C.Differences(Spotted, Defects, 2, 10);
				Assert.Equal(0, Defects.NumBlobs);
			}
		}
	}

	[Fact]
	public void DontCareWindowHidesItsDifferences()
	{
		using (var C = Trained(out var Spotted))
		using (var Dark = NewHistogram())
		using (var Light = NewHistogram())
		{
			// With zero tolerance, the spot differs by exactly its 20.
			C.StraightTolerancing(0, 0);
			C.Differences(Spotted, Dark, Light);
			Assert.Equal(1, LightBin(Light, 20));
			// The window (95, 75, 10, 10) covers the spot; it counts as a second detector.
			C.AddDetectorROI(95, 75, 10, 10, true);
			Assert.Equal(2, C.NumDetectors);
			C.Differences(Spotted, Dark, Light);
			Assert.Equal(0, LightBin(Light, 20));
			// All 120 × 100 pixels but the window's 100 fall in bin 0.
			Assert.Equal(120 * 100 - 100, LightBin(Light, 0));
		}
	}

	// A histogram natively is a profile; the library's wrapper only wraps one
	static unsafe Histogram NewHistogram()
	{
		// AllocHGlobal leaves the memory uninitialized, so it is zeroed before being wrapped.
		var H = (miriRex.Histogram*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(miriRex.Histogram));
		*H = default;
		return new Histogram(H);
	}

	static unsafe int LightBin(Histogram H, int Bin) => ((int*)H.This->Base.Buffer)[Bin];

	[Theory]
	[InlineData(false, 100, 106)]
	[InlineData(true, 99, 105)]
	public void StatisticalToleranceIsTheRangeOrTheDeviation(bool Soft, int Low, int High)
	{
		using (var C = Trained(out var Spotted))
		using (var I = new miriRexNET.Image())
		{
			I.Set(120, 100, PixelTypes.Gray, IntPtr.Zero, 0, 0);
			C.StartTolerancing(Soft);
			foreach (byte V in new byte[] { 100, 100, 106 })
			{
				// Only pixel (5, 5) changes; all others stay 0 across the three images.
				I.PixelGray(5, 5, V);
				C.NextTolerancing(I);
			}
			Assert.Equal(3, C.NumAccumulated);
			C.EndTolerancing(1);                                                  // 103 -+ 3 (the range), or 102 -+ 2.83 (the deviation)
			using (var L = C.LowBound)
			using (var H = C.HighBound)
			{
				Assert.Equal(Low, (int)L.PixelGray(5, 5));
				Assert.Equal(High, (int)H.PixelGray(5, 5));
			}
		}
	}

	[Fact]
	public void ModelWrittenAndReadBackAlignsAlike()
	{
		string File = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cmp");
		using (var C = Trained(out var Spotted))
		using (var D = new Comparator())
		using (var Moved = LocatorTests.Scene(4, -3, 0, 1))
		using (var Aligned = new miriRexNET.Image())
		{
			C.StraightTolerancing(7, 2);
			C.AddDetectorROI(10, 10, 20, 20, true);
			C.Write(File);
			D.Read(File);
			Assert.Equal(C.NumAligners, D.NumAligners);
			Assert.Equal(2, D.NumDetectors);
			using (var L1 = C.LowBound)
			using (var L2 = D.LowBound)
				for (int X = 0; X < 120; X += 7)
					Assert.Equal(L1.PixelGray(X, 50), L2.PixelGray(X, 50));
			D.Align(Moved, Aligned);
			D.UpdateRanges(0);
			Assert.InRange(D.MinShiftX, 3.8, 4.2);
			// The scene moved by (4, −3), found the same way by the read-back model.
			Assert.InRange(D.MinShiftY, -3.2, -2.8);
		}
	}

	[Fact]
	public void TrainingWindowIsGrabbedByItsHandleAndDraggedWithItsSearchWindow()
	{
		using (var C = new Comparator())
		using (var Reference = LocatorTests.Scene(0, 0, 0, 1))
		{
			C.SetReference(Reference, 1, 1, RegistrationModels.Translation);  // one cell: the window (35, 25, 50, 50)
			C.AlignerSearchRange(0, 0, 12, 12, 0, 0, 1, 1);                      // searched within (35, 25, 62, 62)
			Graph.Zoom = 1;
			Graph.Offset();
			Assert.Equal(DraggingHandles.NWHandle, C.HitROI(35, 25, (int)(ROITypes.Train | ROITypes.Search)));
			Assert.Equal(ROITypes.Train, Comparator.ROIType);
			// Dragging the NW corner by (−5, −5) grows the window to (30, 20, 55, 55).
			C.DragROI(30, 20);
			Assert.Equal(DraggingHandles.AllHandle, C.HitROI(60, 50, (int)(ROITypes.Train | ROITypes.Search)));
			C.DragROI(70, 52);                                                  // moved by (10, 2) to (40, 22, 55, 55)
			Assert.Equal(ComparatorMode.EditingAligners, C.Mode);
			C.TrainAligners();
			using (var Template = C.Aligner.TemplateImage())
			{
				Assert.Equal(55, Template.Width);
				// The template's first pixel is the reference pixel at the window's new corner.
				Assert.Equal(Reference.PixelGray(40, 22), Template.PixelGray(0, 0));
			}
			using (var Moved = LocatorTests.Scene(10, 10, 0, 1))
			using (var Aligned = new miriRexNET.Image())
			{
				C.Align(Moved, Aligned);                                        // found only if the search window moved along
				C.UpdateRanges(0);
				Assert.InRange(C.MinShiftX, 9.7, 10.3);
				Assert.InRange(C.MinShiftY, 9.7, 10.3);
			}
		}
	}
}
