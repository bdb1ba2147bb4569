extern alias solveVio;
using System;
using System.Reflection;
using System.Windows.Forms;
using miriRexNET;
using Xunit;

public class SnakeTests
{
	// The snake part of a gauge, edited at zoom 1 as the program does
	static unsafe Snake Axis(SnakeGauge G)
	{
		Graph.Zoom = 1;
		Graph.Offset();
		// Wraps the gauge's own native snake, so edits through the Snake show in G.
		return new Snake((miriRex.Snake*)G.This);
	}

	// Appends vertices where nothing is hit, then retypes some of them
	static void Build(Snake A, int[] Points, params int[] Arcs)
	{
		for (int i = 0; i < Points.Length; i += 2)
		{
			// Each new point must hit no handle, so Insert adds a vertex there.
			Assert.Equal(DraggingHandles.NoHandle, A.HitHandle(Points[i], Points[i + 1]));
			A.Insert(Points[i], Points[i + 1]);
		}
		foreach (int i in Arcs)
		{
			// The hit selects the vertex Retype acts on.
			A.HitHandle(Points[2 * i], Points[2 * i + 1]);
			Assert.True(A.Retype(SectionType.Circular, false));
		}
	}

	// A bright shape (200) on a dark background (50), pixel centers at +0.5
	static miriRexNET.Image Shape(int Width, int Height, Func<double, double, bool> Inside)
	{
		var I = new miriRexNET.Image();
		I.Set(Width, Height, PixelTypes.Gray, IntPtr.Zero, 0, 0);
		for (int Y = 0; Y < Height; Y++)
			for (int X = 0; X < Width; X++)
				I.PixelGray(X, Y, (byte)(Inside(X + 0.5, Y + 0.5) ? 200 : 50));
		return I;
	}

	static object Member(object Form, string Name) => Form.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

	// The program with its dented sample image and the snake saved for it
	static solveVio::solveVio.Form1 Dented()
	{
		string Images = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "solveVio", "Images");
		var F = new solveVio::solveVio.Form1();
		var List = (ListBox)Member(F, "fileList");
		List.Items.Add(System.IO.Path.Combine(Images, "dented.bmp"));
		List.SelectedIndex = 0;
		// LoadSnake is private, so it is called by reflection.
		F.GetType().GetMethod("LoadSnake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F, new object[] { System.IO.Path.Combine(Images, "dented.sng") });
		return F;
	}

	[Fact]
	public void ProgramFindsTheDentAndTheBumpOfTheSavedSnake()
	{
		using (var F = Dented())
		{
			((RadioButton)Member(F, "radioButtonEdge")).Checked = true;
			var Rows = ((DataGridView)Member(F, "dataGridViewInspection")).Rows;
			Assert.Equal(5, Rows.Count);                                        // the four sections and All
			for (int i = 0; i < 4; i++)
			{
				Assert.Equal(i == 0, double.Parse((string)Rows[i].Cells[2].Value) > 0);   // the dent in the top segment
				Assert.Equal(i == 2, double.Parse((string)Rows[i].Cells[3].Value) > 0);   // the bump in the bottom one
			}
			Assert.Equal("No missing", ((Label)Member(F, "labelMissing")).Text);
			Assert.StartsWith("Intrusions", ((Label)Member(F, "labelIntrusions")).Text);
		}
	}

	[Fact]
	public void EdgeSettingsChangeWithoutSameIsProcessedAtOnce()
	{
		using (var F = Dented())
		{
			F.Show();
			((RadioButton)Member(F, "radioButtonAssess")).Checked = true;
			var Raising = (Label)Member(F, "labelRaising");
			Assert.NotEqual("Raising: 0", Raising.Text);
			var Dialog = Member(F, "Dialog");
			Assert.False(((CheckBox)Member(Dialog, "checkBoxSameStep")).Checked);
			((NumericUpDown)Member(Dialog, "numericUpDownMinStep")).Value = 200;
			// With SameStep off the new minimum step applies at once, and the 150 contrast is
			// under 200.
			Assert.Equal("Raising: 0", Raising.Text);
		}
	}

	[Fact]
	public void VerticesAreInsertedDeletedAndRetypedByTheRules()
	{
		using (var G = new SnakeGauge())
		{
			var A = Axis(G);
			Build(A, new[] { 10, 10, 50, 10, 50, 50 });
			Assert.Equal(2, G.NumSections);
			// 40 + 40 = 80.
			Assert.Equal(80, A.Length);
			Assert.Equal(DraggingHandles.HCorner, A.HitHandle(50, 10));
			Assert.True(A.Retype(SectionType.Spline, true));
			Assert.Equal(SectionType.HCorner, A.HitType);
			Assert.True(A.Retype(SectionType.Circular, false));
			Assert.Equal(1, G.NumSections);
			Assert.Equal(SectionType.Circular, G.Type(0));
			// The circle through (10, 10), (50, 10) and (50, 50) has center (30, 30) and radius
			// √800. The half from (10, 10) to (50, 50) is π √800 ≈ 88.9, rounded to 89.
			Assert.Equal((int)Math.Round(Math.PI * Math.Sqrt(800)), A.Length);
			A.HitHandle(10, 10);
			Assert.False(A.Retype(SectionType.Spline, false));                 // the end of an open snake
			G.Close(true);
			Assert.False(A.Retype(SectionType.Spline, false));                 // an arc has a single middle point
			Assert.Equal(2, G.NumSections);
			// (30, 31) lies about 0.7 from the line y = x.
			Assert.Equal(DraggingHandles.NoHandle, A.HitHandle(30, 31));       // on the closing segment
			Assert.Equal(2, A.HitIndex);
			A.Insert(30, 30);
			A.Drag(32, 28);
			Assert.Equal(3, G.NumSections);
			// The new vertex is index 3.
			Assert.Equal(3, A.HitIndex);
			Assert.True(A.Retype(SectionType.Circular, false));
			A.HitHandle(50, 50);
			G.Delete();                                                         // refused: two arc points in one section
			Assert.Equal(2, G.NumSections);
			A.HitHandle(50, 10);
			G.Delete();
			Assert.Equal(SectionType.Corner, G.Type(0));
			G.Close(false);
			Assert.Equal(2, G.NumSections);
			G.Clear();
			Assert.Equal(0, A.Length);
		}
	}

	[Fact]
	public void EdgeOfADiscIsFoundAroundACircularAxisAndFitted()
	{
		using (var I = Shape(64, 64, (X, Y) => (X - 32) * (X - 32) + (Y - 32) * (Y - 32) < 400))
		using (var G = new SnakeGauge())
		{
			var A = Axis(G);
			// The axis points lie 17 from the disc center (32, 32), and the disc's radius is 20.
			Build(A, new[] { 49, 32, 32, 49, 15, 32, 32, 15 });
			G.Close(true);
			A.HitHandle(32, 49);
			Assert.True(A.Retype(SectionType.Circular, false));
			A.HitHandle(32, 15);
			Assert.True(A.Retype(SectionType.Circular, false));
			G.Breadth = 10;
			G.Density = 2;
			G.MaxDeviation = 2;
			G.InspectEdge(I, false);
			// 2 π · 17 ≈ 106.8 pixels of axis at one profile per 2 pixels gives 53.
			Assert.Equal(53, G.NumProfiles(BlobSelection.All));
			Assert.InRange(G.Deviation(BlobSelection.All), 2.7, 3.3);          // the disc is 3 pixels wider than the axis
			// A deviation near 3 exceeds MaxDeviation 2 all round, so every profile protrudes.
			Assert.Equal(100, G.Protrusions(BlobSelection.All));
			Assert.Equal(0, G.MaxIntrusion(BlobSelection.All));
			A.Assess(95, out int Step, out int Slope, out int Span, out int Raising, out int Falling);
			Assert.Equal(53, Raising + Falling);
			// All edges share one polarity, and Step is near the 200 − 50 contrast.
			Assert.True(Raising == 0 || Falling == 0);
			Assert.InRange(Step, 140, 150);
			G.InspectEdge(I, true);
			// Fitting takes the disc's own shape out of the deviation.
			Assert.InRange(G.Deviation(BlobSelection.All), 0, 0.3);
			Assert.Equal(0, G.Protrusions(BlobSelection.All));
		}
	}

	[Fact]
	public void RibbonWidthIsInspectedAgainstTheNominalWidth()
	{
		// With pixel centers, the ribbon is 12 rows wide (Y 14..25), narrowing to 6 (Y 17..22) for
		// X 40..49.
		using (var I = Shape(80, 40, (X, Y) => Math.Abs(Y - 20) < (X > 40 && X < 50 ? 3 : 6)))
		using (var G = new SnakeGauge())
		{
			var A = Axis(G);
			Build(A, new[] { 5, 20, 75, 20 });
			G.Breadth = 10;
			G.Density = 1;
			G.NominalWidth = 12;
			G.MaxDeviation = 2;
			A.AnomaliesLength = 5;
			G.InspectRibbon(I, false);
			// The axis from X 5 to 75 gives 70 profiles at density 1.
			Assert.Equal(70, G.NumProfiles(BlobSelection.All));
			// 10 narrow profiles out of 70, as a percentage: 1000 / 70.
			Assert.Equal(1000 / 70.0, G.Intrusions(BlobSelection.All), 6);
			Assert.Equal(0, G.Protrusions(BlobSelection.All));
			// The width is 6 against a nominal 12.
			Assert.InRange(G.MaxIntrusion(0), -6.2, -5.8);
			using (var Strip = new miriRexNET.Image())
			{
				G.Sample(I, Strip, true);                                        // one column per pixel along, one row per pixel across
				Assert.Equal(70, Strip.Width);
				// Breadth 10 on each side plus the axis row: 21.
				Assert.Equal(21, Strip.Height);
				Assert.Equal(200, Strip.PixelGray(20, 10));
				Assert.Equal(50, Strip.PixelGray(20, 0));
			}
			G.NominalWidth = 9;
			A.AnomaliesLength = 11;                                             // the narrow part is shorter
			G.InspectRibbon(I, false);
			// Against 9, the 6-wide stretch is 3 under but only 10 long, below 11. The 60 profiles
			// at width 12 are 3 over: 6000 / 70.
			Assert.Equal(0, G.Intrusions(BlobSelection.All));
			Assert.Equal(6000 / 70.0, G.Protrusions(BlobSelection.All), 6);
		}
	}

	[Fact]
	public void SnakeFollowsTheLocatedTemplateAndComesBack()
	{
		using (var Reference = LocatorTests.Scene(0, 0, 0, 1))
		using (var Moved = LocatorTests.Scene(6.3, -4.6, 0.1, 1.05))
		using (var L = new Locator())
		using (var G = new SnakeGauge())
		{
			Reference.Window(30, 25, 60, 50);
			L.Train(Reference, false);
			L.MaxAngle = 0.2;
			L.MaxScale = 1.1;
			L.Find(Moved);
			var A = Axis(G);
			Build(A, new[] { 60, 50, 80, 50 });
			A.Register(L, 0);
			Assert.Equal(DraggingHandles.HCorner, A.HitHandle(66, 45));          // the template center (60, 50) moved by (6.3, -4.6)
			Assert.Equal(DraggingHandles.HCorner, A.HitHandle(87, 48));          // 20 pixels further, turned by 0.1 and scaled by 1.05
			A.Register();
			// Without a locator, the axis returns to where it was built.
			Assert.Equal(DraggingHandles.HCorner, A.HitHandle(80, 50));
		}
	}

	[Fact]
	public void SnakeWrittenAndReadBackIsTheSame()
	{
		// Again is a second file so the two writes can be compared.
		string File = System.IO.Path.GetTempFileName(), Again = File + ".sng";
		using (var G = new SnakeGauge())
		using (var H = new SnakeGauge())
		{
			var A = Axis(G);
			Build(A, new[] { 10, 10, 50, 12, 70, 40, 30, 60 });
			A.HitHandle(50, 12);
			Assert.True(A.Retype(SectionType.Spline, false));
			G.Close(true);
			G.Breadth = 17;
			G.Selection = (int)EdgeSelection.OverCenter;
			G.Polarity2 = Polarities.Falling;
			G.RMS = true;
			A.AnomaliesLength = 9;
			G.Write(File);
			H.Read(File);
			H.Write(Again);
			Assert.Equal(System.IO.File.ReadAllText(File), System.IO.File.ReadAllText(Again));
			Assert.True(H.Closed);
			Assert.Equal(G.Length, H.Length);
			Assert.Equal(SectionType.Spline, H.Type(0));
			// H's snake is read through its own wrapper.
			Assert.Equal(9, Axis(H).AnomaliesLength);
			Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
			H.Read(File + ".none");
			Assert.Equal(ErrorCodes.CannotOpen, Status.Error);
			Status.ErrorBehavior(PredefinedBehaviors.PrintIt);
		}
	}

	[Fact]
	public void GaugeDrawnWithoutHandlesShowsItsAxisAlone()
	{
		using (var G = new SnakeGauge())
		{
			Build(Axis(G), new[] { 10, 15, 30, 15 });
			G.Breadth = 8;
			Graph.LineColor = PredefinedColors.White;
			using (var B = GraphTests.Draw(() => G.Draw(false)))
			{
				Assert.True(GraphTests.Lit(B, 20, 15));                              // the axis
				// Handles would light (10, 13), two pixels above the first vertex.
				Assert.False(GraphTests.Lit(B, 10, 13));                             // no handle around the first vertex
			}
			using (var B = GraphTests.Draw(() => G.Draw(true)))
				Assert.True(GraphTests.Lit(B, 10, 13));
		}
	}
}
