extern alias OCR;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using miriRexNET;
using Xunit;

public class OcrTests
{
	/// <summary>
	/// The 36 codes follow the order of train.bmp's characters, so a font index is also an index
	/// into this string.
	/// </summary>
	const string Codes = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

	/// <summary>
	/// Sample images sit three folders above the test output folder.
	/// </summary>
	static string Sample(string Name) => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../dortaTia/Images", Name);

	static miriRexNET.Image Load(string Name)
	{
		var I = new miriRexNET.Image();
		I.Read(Sample(Name), PixelTypes.Gray);
		return I;
	}

	static CharReader Trained()
	{
		var R = new CharReader();
		using (var I = Load("train.bmp")) R.FontStringInsert(I, Codes, 0, -1);
		return R;
	}

	/// <summary>
	/// Reads a private instance field by name. A wrong name makes GetField return null, and this
	/// line then throws.
	/// </summary>
	static object Field(object O, string Name) => O.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(O);

	[Fact]
	public void FormTrainsFromTypedCodesThenReadsAnotherImage()
	{
		// Starts the form with no stored settings. The false argument makes a missing key no
		// error.
		Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\VISION fOr VISION\miriRex OCR", false);
		using (var Form = new OCR::dortaTia.Form1())
		{
			var Files = (ListBox)Field(Form, "fileList");
			Files.Items.AddRange(new object[] { Sample("train.bmp"), Sample("lot.bmp") });
			Files.SelectedIndex = 0;
			var Boxes = ((Control)Field(Form, "trainPanel")).Controls;
			Assert.Equal(36, Boxes.Count);
			void Press(Control Box, Keys Key)
			{
				// Calls the form's key handlers directly, down then up, as one key press.
				foreach (string Handler in new[] { "textBox_KeyDown", "textBox_KeyUp" })
					Form.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Box, new KeyEventArgs(Key) });
			}
			Boxes[0].Text = "D";
			Boxes[1].Text = "A";
			Press(Boxes[2], Keys.Space);                                            // a code below the one before fills nothing
			Boxes[0].Text = "A";
			Boxes[1].Text = "D";
			Press(Boxes[2], Keys.Space);
			// Going from A to D, the boxes after A get one code each: B, C, D.
			Assert.Equal("BCD", Boxes[1].Text + Boxes[2].Text + Boxes[3].Text);
			Press(Boxes[1], Keys.Up);                                               // moving about keeps the codes
			Assert.Equal("B", Boxes[1].Text);
			// Types the full set, one code per box, before training.
			for (int i = 0; i < Boxes.Count; i++) Boxes[i].Text = Codes.Substring(i, 1);
			((MenuItem)Field(Form, "trainFont")).PerformClick();
			Files.SelectedIndex = 1;
			// Selecting the second file reads it with the new font. The TextBox splits rows with
			// "\r\n".
			Assert.Equal("LOT 4711\r\nEXP 2027 03", ((TextBox)Field(Form, "decoded")).Text);
		}
	}

	[Fact]
	public void TryFontsInARemovedFolderSaysItHoldsNoFontAndGoesOn()
	{
		// This folder is never created.
		string Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Registry.CurrentUser.CreateSubKey(@"SOFTWARE\VISION fOr VISION\miriRex OCR").SetValue("FontPath", Folder);
		using (var Form = new OCR::dortaTia.Form1())
		using (var Closer = new Timer { Interval = 200 })
		{
			var Files = (ListBox)Field(Form, "fileList");
			Files.Items.Add(Sample("lot.bmp"));
			Files.SelectedIndex = 0;
			string Said = null;
			Closer.Tick += (s, e) =>
			{
				// The only other open form is the message box.
				foreach (Form Box in Application.OpenForms)
					if (Box != Form)
					{
						Said = (string)Field(Box, "msgbox_text");                       // Mono's message box keeps its text there
						Box.Close();
						return;
					}
			};
			Closer.Start();
			((MenuItem)Field(Form, "menuItemTryFonts")).PerformClick();
			Closer.Stop();
			Assert.Equal("No font file (*.fnt) in " + Folder, Said);
		}
	}

	// An upright bar, two touching bars, a bar broken in two and a dot, turned a number of quarter turns counterclockwise
	static miriRexNET.Image Shapes(int Turns, bool WhiteOnBlack)
	{
		var I = new miriRexNET.Image();
		// Odd turn counts swap width and height.
		I.Set(Turns % 2 == 0 ? 80 : 30, Turns % 2 == 0 ? 30 : 80, PixelTypes.Gray, IntPtr.Zero, 0, 0);
		for (int Y = 0; Y < 30; Y++)
			for (int X = 0; X < 80; X++) {
				// Ink covers rows 7..22 in three places: a 6-wide bar at X 5, a 14-wide pair at X
				// 20, and a 6-wide bar at X 45 cut at rows 14 and 15. A 2 x 2 dot sits at (60,
				// 25).
				bool Ink = Y >= 7 && Y < 23 && (X >= 5 && X < 11 || X >= 20 && X < 34 || X >= 45 && X < 51 && Y != 14 && Y != 15) || X >= 60 && X < 62 && Y >= 25 && Y < 27;
				int U = X, V = Y;
				// A quarter turn maps (U, V) to (V, W − 1 − U). W is the width before that turn:
				// 80, then 30, alternating.
				for (int t = 0; t < Turns; t++) { int W = t % 2 == 0 ? 80 : 30; int Was = U; U = V; V = W - 1 - Was; }
				// Ink is dark on light, or light on dark when WhiteOnBlack is set.
				I.PixelGray(U, V, (byte)(Ink != WhiteOnBlack ? 20 : 230));
			}
		return I;
	}

	[Fact]
	public void SegmentationSplitsTouchingRepairsBrokenAndDropsDots()
	{
		using (var R = new CharReader { GuessSize = false, CharWidth = 6, CharHeight = 16 })
		{
			for (int Turns = 0; Turns < 4; Turns++) {
				R.Quadrant = Turns;
				R.CharsSegment(Shapes(Turns, false));
				// This counts one bar, the pair split in two, and the broken bar joined. The dot
				// is dropped.
				Assert.Equal(4, R.NumChars);
			}
			R.Quadrant = 0;
			R.WhiteOnBlack = true;
			R.CharsSegment(Shapes(0, true));
			Assert.Equal(4, R.NumChars);
			R.WhiteOnBlack = false;
			R.MaxTouching = 1;
			R.CharsSegment(Shapes(0, false));
			// With MaxTouching 1 the pair stays one character: 1 + 1 + 1.
			Assert.Equal(3, R.NumChars);
			R.MaxTouching = 5;
			R.RepairBroken = false;
			R.CharsSegment(Shapes(0, false));
			// Unrepaired, the broken bar counts twice: 1 + 2 + 2.
			Assert.Equal(5, R.NumChars);
		}
	}

	[Fact]
	public void SegmentationGuessesTheSizeAndFindsRowsAndSpaces()
	{
		using (var R = new CharReader())
		using (var Train = Load("train.bmp"))
		using (var Serial = Load("serial.bmp"))
		{
			R.CharsSegment(Train);
			Assert.Equal(36, R.NumChars);
			Assert.Equal(16, R.CharHeight);
			// Separator gives '\n' at a row break, ' ' at a space and '\0' between adjacent
			// characters.
			Assert.Equal('\n', R.Separator(13));
			Assert.Equal('\0', R.Separator(14));
			R.CharsSegment(Serial);
			Assert.Equal(' ', R.Separator(2));
		}
	}

	[Fact]
	public void ReadingWithAnEmptyFontGivesUnknowns()
	{
		using (var R = new CharReader())
		using (var Serial = Load("serial.bmp"))
		{
			R.CharsRead(Serial);
			// With no font every character reads '?', but the row and space separators still come
			// out.
			Assert.Equal("?? ????? ??", R.UnicodeString);
			Assert.Equal(-1, R.MatchingFontChar(0));
			Assert.Equal(0, R.AverageScore);
		}
	}

	[Fact]
	public void FiltersAndMinimumScoreDecideTheCodes()
	{
		using (var R = Trained())
		using (var Serial = Load("serial.bmp"))
		{
			R.CharsRead(Serial);
			Assert.Equal("SN 58302 XK", R.AsciiString);
			// Characters were trained in the order of Codes, so the font index picks the code.
			Assert.Equal('S', Codes[R.MatchingFontChar(0)]);
			Assert.True(R.CharScore(0) > 90);
			R.Filter("%-%-");
			R.CharsRead(Serial);
			Assert.Equal("%-%-", R.AsciiFilter);
			// Under this filter, "SN" and the space after it are gone.
			Assert.Equal("58302 XK", R.UnicodeString);
			R.Filter("%9X");
			R.CharsRead(Serial);
			Assert.True(char.IsDigit(R.UnicodeString[0]));
			// The first position must be a digit and the second reads X instead of N.
			Assert.Equal("X 58302 XK", R.UnicodeString.Substring(1));
			R.Filter("");
			R.GlobalFilter = '9';
			R.CharsRead(Serial);
			Assert.DoesNotContain(R.UnicodeString, char.IsLetter);
			R.GlobalFilter = '*';
			// A minimum above 100 discards every character here, even those scoring over 90.
			R.MinimumScore = 100.5;
			R.DiscardBadScores = true;
			R.CharsRead(Serial);
			Assert.Equal("?? ????? ??", R.UnicodeString);
		}
	}

	[Fact]
	public void FontWrittenAndReadBackReadsTheSame()
	{
		string File1 = System.IO.Path.GetTempFileName(), File2 = System.IO.Path.GetTempFileName();
		using (var R = Trained())
		using (var Copy = new CharReader())
		using (var Train = Load("train.bmp"))
		using (var Lot = Load("lot.bmp"))
		{
			// Inserting the 36 characters again gives 72 font characters.
			R.FontStringInsert(Train, Codes, 0, -1);
			R.Optimize(true);
			R.GapFraction = 0.15;
			R.Write(File1, false, false);
			Copy.Read(File1, false);
			Copy.Write(File2, false, false);
			// Writing, reading and writing again yields identical text.
			Assert.Equal(File.ReadAllText(File1), File.ReadAllText(File2));
			Assert.Equal(72, Copy.NumFontChars);
			Assert.Equal(0.15, Copy.GapFraction);
			Copy.CharsRead(Lot);
			// The reader joins rows with "\n" alone.
			Assert.Equal("LOT 4711\nEXP 2027 03", Copy.UnicodeString);
			R.Write(File1, false, true);
			Copy.Read(File1, false);
			// With the third argument set, only 36 of the 72 are written.
			Assert.Equal(36, Copy.NumFontChars);
			// The failed reads below are checked through Status.Error. PrintIt is set back at the
			// end.
			Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
			Copy.Read(File1 + ".missing", false);
			Assert.Equal(ErrorCodes.CannotOpen, Status.Error);
			R.Write(File1, true, false);                                       // settings only: no font to read
			Copy.Read(File1, false);
			Assert.Equal(ErrorCodes.UnsupportedFormat, Status.Error);
			// The failed read leaves the 36 characters in place.
			Assert.Equal(36, Copy.NumFontChars);
			Status.ErrorBehavior(PredefinedBehaviors.PrintIt);
		}
	}

	[Fact]
	public void LayoutIsPlacedWhereTheTextMoved()
	{
		using (var R = Trained())
		using (var Lot = Load("lot.bmp"))
		{
			R.CharsRead(Lot);
			R.LayoutTrain();
			// "LOT 4711\nEXP 2027 03" holds 16 characters in 5 separated strings.
			Assert.Equal(16, R.NumLayoutChars);
			Assert.Equal(5, R.NumLayoutStrings);
			R.LayoutMode = LayoutModes.RigidLayout;
			// The window moves the read area, and the rigid layout still places the strings.
			Lot.Window(5, 3, 190, 70);
			R.CharsRead(Lot);
			Assert.Equal("LOT 4711\nEXP 2027 03", R.UnicodeString);
			R.LayoutReset();
			Assert.Equal(0, R.NumLayoutChars);
		}
	}

	[Fact]
	public void BoxesHitsThumbnailsAndPresets()
	{
		using (var R = Trained())
		using (var Serial = Load("serial.bmp"))
		using (var Thumb = new miriRexNET.Image())
		{
			R.CharsRead(Serial);
			var Boxes = new Limits[R.NumChars];
			R.GetBoxes(Boxes, new char[R.NumChars], new bool[R.NumChars]);
			// At zoom 1 after Offset(), boxes are hit at their image coordinates.
			Graph.Zoom = 1;
			Graph.Offset();
			Assert.Equal(DraggingHandles.AllHandle, R.HitChar(Boxes[3].X + 2, Boxes[3].Y + 2));
			Assert.Equal(3, R.CharIndex);
			Assert.Equal(DraggingHandles.NoHandle, R.HitChar(0, 0));
			Assert.Equal(DraggingHandles.AllHandle, R.HitFontChar(5 * 30 + 2, 2, 0, 0, 20, 30, 10, 5, false));
			// Index 5 in Codes is 'F'.
			Assert.Equal(Codes.IndexOf('F'), R.FontCharIndex);
			R.CharThumbnail(Serial, 3, Thumb, false);
			Assert.Equal(Boxes[3].Height, Thumb.Height);
			R.CharThumbnail(Serial, 3, Thumb, true);
			Assert.Equal(R.FontWidth, Thumb.Width);
			// Not counting separators, character 8 of "SN 58302 XK" is 'K' and character 3 is '8'.
			// The presets read them in preset order.
			R.PresetCharBoxes(2);
			R.PresetCharBox(0, Boxes[8].X, Boxes[8].Y, Boxes[8].Width, Boxes[8].Height);
			R.PresetCharBox(1, Boxes[3].X, Boxes[3].Y, Boxes[3].Width, Boxes[3].Height);
			R.CharsRead(Serial);
			Assert.Equal("K8", R.UnicodeString);
		}
	}
}
