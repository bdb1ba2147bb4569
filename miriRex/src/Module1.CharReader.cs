using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Rect = System.Drawing.Rectangle;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// CharReader..ctor
		public static miriRex.CharReader* acm(miriRex.CharReader* This) {
			*This = default;
			This->Threshold = int.MinValue;                                           // Auto
			This->CharWidth = 16; This->CharHeight = 24;
			This->GuessSize = This->RepairBroken = true;
			This->MaxTouching = 5;
			This->VariableWidth = 1;
			This->GapFraction = 0.1; This->DotFraction = 0.5;
			This->FontWidth = 16; This->FontHeight = 24;
			This->MinimumScore = 60; This->MinimumContrast = 0.1;
			This->GlobalFilter = '*';
			This->InsertSpaces = This->InsertNewlines = true;
			This->CharIndex = This->FontCharIndex = -1;
			SetText(&This->AsciiFilter, &This->UnicodeFilter, "");
			SetText(&This->AsciiString, &This->UnicodeString, "");
			return This;
		}

		// CharReader.ReleaseNative
		public static void acn(miriRex.CharReader* This) {
			SetText(&This->AsciiFilter, &This->UnicodeFilter, null);
			SetText(&This->AsciiString, &This->UnicodeString, null);
			FreeState(&This->State);
		}

		// CharReader.CharsSegment
		public static void aco(miriRex.CharReader* This, miriRex.Image* Src) => Segment(This, Src);

		// CharReader.Separator
		public static char acp(miriRex.CharReader* This, int CharIndex) {
			var C = CharAt(This, CharIndex, "CharReader::Separator");
			return C == null ? '\0' : C.Separator;
		}

		// CharReader.PresetCharBoxes
		public static void acq(miriRex.CharReader* This, int NumBoxes) {
			var S = OcrOf(This);
			// The boxes start empty, one per index, and a negative count gives none. Segment uses
			// presets whenever there is at least one, so boxes not set by acr stay zero-sized.
			S.Presets = new List<Rect>(new Rect[Math.Max(0, NumBoxes)]);
		}

		// CharReader.PresetCharBox
		public static void acr(miriRex.CharReader* This, int Index, int X, int Y, int Width, int Height) {
			var S = OcrOf(This);
			if (Index < 0 || Index >= S.Presets.Count) {
				Raise(miriRex.ErrorCodes.OutOfRange, "CharReader::PresetCharBox", "No such preset box");
				return;
			}
			S.Presets[Index] = new Rect(X, Y, Width, Height);
		}

		// CharReader.FontCharInsert: the ink of the whole image is the character
		public static void act(miriRex.CharReader* This, miriRex.Image* Src, char Code, int Class, int FontCharIndex) {
			var S = OcrOf(This);
			Turn(This, S, Src);
			S.Ink = Binarize(This, S);
			int X0 = S.Width, Y0 = S.Height, X1 = -1, Y1 = -1;
			for (int Y = 0; Y < S.Height; Y++)
				for (int X = 0; X < S.Width; X++)
					if (S.Ink[Y * S.Width + X]) {
						X0 = Math.Min(X0, X); X1 = Math.Max(X1, X);
						Y0 = Math.Min(Y0, Y); Y1 = Math.Max(Y1, Y);
					}
			if (X1 < 0) {
				Raise(miriRex.ErrorCodes.CannotPerform, "CharReader::FontCharInsert", "The image holds no character");
				return;
			}
			var C = new OcrChar { X = X0, Y = Y0, W = X1 - X0 + 1, H = Y1 - Y0 + 1, TrueWidth = X1 - X0 + 1 };
			// The sample height becomes CharHeight here, so the RelativeHeight stored for this
			// sample is 1.
			if (This->GuessSize || This->CharHeight <= 0) This->CharHeight = C.H;
			InsertFontChars(This, S, new[] { Tuple.Create(C, Code) }, Class, FontCharIndex);
		}

		/// <summary>
		/// The cast goes through byte, so codes 128 to 255 become U+0080 to U+00FF rather than
		/// sign-extending to the top of the char range.
		/// </summary>
		public static void act(miriRex.CharReader* This, miriRex.Image* Src, sbyte Code, int Class, int FontCharIndex) => act(This, Src, (char)(byte)Code, Class, FontCharIndex);

		// CharReader.FontStringInsert: the codes go to the segmented characters in reading order; a space leaves one out
		public static void acu(miriRex.CharReader* This, miriRex.Image* Src, char* Codes, int Class, int FontCharIndex) => TrainString(This, Src, new string(Codes), Class, FontCharIndex);
		public static void acu(miriRex.CharReader* This, miriRex.Image* Src, sbyte* Codes, int Class, int FontCharIndex) => TrainString(This, Src, new string(Codes), Class, FontCharIndex);

		// CharReader.FontCharDelete
		public static void acv(miriRex.CharReader* This, int FontCharIndex) {
			var S = OcrOf(This);
			if (FontCharIndex < 0 || FontCharIndex >= S.Font.Count) {
				Raise(miriRex.ErrorCodes.OutOfRange, "CharReader::FontCharDelete", "No such font character");
				return;
			}
			S.Font.RemoveAt(FontCharIndex);
			This->NumFontChars = S.Font.Count;
		}

		// CharReader.LayoutTrain: the boxes and separators of the current segmentation
		public static void acw(miriRex.CharReader* This) {
			var S = OcrOf(This);
			// The boxes are copied, so later segmentations leave the layout untouched.
			S.Layout = S.Chars.Select(C => C.Copy()).ToList();
			This->NumLayoutChars = S.Layout.Count;
			// One string, plus one per later character carrying a space or newline: "AB CD" over
			// "EF" gives 3.
			This->NumLayoutStrings = S.Layout.Count == 0 ? 0 : 1 + S.Layout.Skip(1).Count(C => C.Separator != '\0');
		}

		// CharReader.LayoutReset
		public static void acx(miriRex.CharReader* This) {
			OcrOf(This).Layout.Clear();
			This->NumLayoutChars = This->NumLayoutStrings = 0;
		}

		// CharReader.Optimize: Hart's condensed nearest neighbor; a sample is kept when the kept ones misread it
		public static void acy(miriRex.CharReader* This, bool Enable) {
			var Font = OcrOf(This).Font;
			// With Enable false every sample is kept. Otherwise only the first sample of each code
			// seeds the kept set, compared by reference.
			foreach (var F in Font) F.Optimal = !Enable || Font.First(G => G.Code == F.Code) == F;
			for (bool Changed = Enable; Changed; ) {
				Changed = false;
				// The Where is evaluated lazily, so a sample kept earlier in this pass already
				// serves as a neighbour for the samples after it.
				foreach (var F in Font.Where(F => !F.Optimal)) {
					FontChar Nearest = null;
					double Best = -1;
					foreach (var G in Font.Where(G => G.Optimal)) {
						double Score = Similarity(This, F.Pattern, F.PatternWidth, F.PatternHeight, F.RelativeHeight, G);
						if (Score > Best) { Best = Score; Nearest = G; }
					}
					// A sample whose nearest kept sample has another code is kept, and the pass
					// repeats until a whole pass keeps nothing new.
					if (Nearest == null || Nearest.Code != F.Code) F.Optimal = Changed = true;
				}
			}
		}

		// CharReader.CharsDecode: Src read in the boxes of the last segmentation
		public static void acz(miriRex.CharReader* This, miriRex.Image* Src) {
			var S = OcrOf(This);
			Turn(This, S, Src);
			S.Ink = Binarize(This, S);
			// The boxes stay those of the last segmentation; only the gray image and the ink are
			// refreshed.
			Decode(This, S);
		}

		// CharReader.CharsRead
		public static void ada(miriRex.CharReader* This, miriRex.Image* Src) {
			Segment(This, Src);
			Decode(This, OcrOf(This));
		}

		// CharReader.Filter
		public static void adb(miriRex.CharReader* This, char* Specifiers) => SetFilter(This, new string(Specifiers));
		public static void adb(miriRex.CharReader* This, sbyte* Specifiers) => SetFilter(This, new string(Specifiers));

		// CharReader.CharScore
		public static double adc(miriRex.CharReader* This, int CharIndex) => CharAt(This, CharIndex, "CharReader::CharScore")?.Score ?? 0;

		// CharReader.CharContrast
		public static double ade(miriRex.CharReader* This, int CharIndex) => CharAt(This, CharIndex, "CharReader::CharContrast")?.Contrast ?? 0;

		// CharReader.MatchingFontChar
		public static int adf(miriRex.CharReader* This, int CharIndex) => CharAt(This, CharIndex, "CharReader::MatchingFontChar")?.Match ?? -1;

		// CharReader.CharTrueWidth
		public static int adg(miriRex.CharReader* This, int CharIndex) {
			var C = CharAt(This, CharIndex, "CharReader::CharTrueWidth");
			// In fixed width mode the box width is CharWidth, so W is reported.
			return C == null ? 0 : This->VariableWidth != 0 ? C.TrueWidth : C.W;
		}

		// CharReader.Read
		public static void adh(miriRex.CharReader* This, char* PathName, bool SettingsOnly) => ReadFont(This, new string(PathName), SettingsOnly);
		public static void adh(miriRex.CharReader* This, sbyte* PathName, bool SettingsOnly) => ReadFont(This, new string(PathName), SettingsOnly);

		// CharReader.Write
		public static void adi(miriRex.CharReader* This, char* PathName, bool SettingsOnly, bool OptimalOnly) => WriteFont(This, new string(PathName), SettingsOnly, OptimalOnly);
		public static void adi(miriRex.CharReader* This, sbyte* PathName, bool SettingsOnly, bool OptimalOnly) => WriteFont(This, new string(PathName), SettingsOnly, OptimalOnly);

		// CharReader.Draw: green for a valid reading, red for a bad one (AutoColor), else in LineColor
		public static void adj(miriRex.CharReader* This, bool Codes) {
			var S = OcrOf(This);
			DrawBoxes(S, S.Chars, C => !AutoColor || !S.Decoded ? LineColor : C.Valid ? miriRex.PredefinedColors.Green : miriRex.PredefinedColors.Red, Codes);
		}

		// CharReader.GetBoxes: in window coordinates
		public static void adk(miriRex.CharReader* This, miriRex.Limits* Boxes, char* Codes, bool* Valids) {
			var S = OcrOf(This);
			for (int i = 0; i < S.Chars.Count; i++) {
				var R = ToSource(S, S.Chars[i]);
				// Boxes, Codes and Valids must each hold NumChars entries. ToSource gives
				// coordinates within the window, without OriginX or OriginY.
				Boxes[i] = new miriRex.Limits { X = (short)R.X, Y = (short)R.Y, Width = (short)R.Width, Height = (short)R.Height };
				Codes[i] = S.Chars[i].Code;
				Valids[i] = S.Chars[i].Valid;
			}
		}

		// CharReader.DrawLayout: the layout where it was last placed
		public static void adl(miriRex.CharReader* This, bool Codes) {
			var S = OcrOf(This);
			// Nothing is drawn before any image has been segmented.
			if (This->LayoutMode == 0 || S.Layout.Count == 0 || S.Gray.Length == 0) return;
			DrawBoxes(S, S.Layout.Select(C => C.Moved(S.LayoutX, S.LayoutY)).ToList(), C => AutoColor ? miriRex.PredefinedColors.Cyan : LineColor, Codes);
		}

		// CharReader.DrawFontChars: a column for each code, its samples down the column, in cells of Width x Height
		public static void adm(miriRex.CharReader* This, int X, int Y, int Width, int Height, int ColumnSpacing, int RowSpacing, bool Raw, bool Codes, bool OptimizedOnly) {
			var S = OcrOf(This);
			foreach (var Cell in FontCells(S, X, Y, Width, Height, ColumnSpacing, RowSpacing, OptimizedOnly)) {
				var F = S.Font[Cell.Item1];
				using (var Bmp = Raw ? GrayBitmap(F.Raw, F.RawWidth, F.RawHeight, false) : GrayBitmap(F.Pattern, F.PatternWidth, F.PatternHeight, true)) {
					// A 16 x 24 pattern in a 32 x 48 cell scales by 2.
					double Scale = Math.Min(Width / (double)Bmp.Width, Height / (double)Bmp.Height);          // fitted in the cell, centered
					var At = Device(Cell.Item2 + (Width - Bmp.Width * Scale) / 2, Cell.Item3 + (Height - Bmp.Height * Scale) / 2);
					var Area = new RectangleF(At.X, At.Y, (float)(Bmp.Width * Scale * Zoom), (float)(Bmp.Height * Scale * Zoom));
					Paint(G => {
						// Nearest neighbour keeps pattern cells as sharp squares, and the
						// half-pixel offset keeps the edges in place.
						G.InterpolationMode = InterpolationMode.NearestNeighbor;
						G.PixelOffsetMode = PixelOffsetMode.Half;
						G.DrawImage(Bmp, Area, new RectangleF(0, 0, Bmp.Width, Bmp.Height), GraphicsUnit.Pixel);
					});
				}
				// LineColor is shared state, so it is restored after each box.
				var Previous = LineColor;
				if (AutoColor) LineColor = F.Optimal ? miriRex.PredefinedColors.Green : miriRex.PredefinedColors.DarkGray;
				Box(Cell.Item2, Cell.Item3, Width, Height);
				LineColor = Previous;
				if (Codes) DrawText(Cell.Item2 + 1, Cell.Item3 + 1, F.Code.ToString());
			}
		}

		// CharReader.HitChar: the cursor in device coordinates
		public static int adn(miriRex.CharReader* This, int CursorX, int CursorY) {
			var S = OcrOf(This);
			double X = ToImageX(CursorX), Y = ToImageY(CursorY);
			This->CharIndex = S.Chars.FindIndex(C => {
				var R = ToSource(S, C);
				// Right and bottom edges are exclusive, and the first box that contains the point
				// wins.
				return X >= S.OriginX + R.X && X < S.OriginX + R.Right && Y >= S.OriginY + R.Y && Y < S.OriginY + R.Bottom;
			});
			return This->Handle = (int)(This->CharIndex < 0 ? miriRex.DraggingHandles.NoHandle : miriRex.DraggingHandles.AllHandle);
		}

		// CharReader.HitFontChar
		public static int ado(miriRex.CharReader* This, int CursorX, int CursorY, int X, int Y, int Width, int Height, int ColumnSpacing, int RowSpacing, bool Raw) {
			double Px = ToImageX(CursorX), Py = ToImageY(CursorY);
			// The cells are laid out with every sample, so hits match adm only when it drew with
			// OptimizedOnly false.
			var Hit = FontCells(OcrOf(This), X, Y, Width, Height, ColumnSpacing, RowSpacing, false).FirstOrDefault(C => Px >= C.Item2 && Px < C.Item2 + Width && Py >= C.Item3 && Py < C.Item3 + Height);
			This->FontCharIndex = Hit == null ? -1 : Hit.Item1;
			return This->Handle = (int)(Hit == null ? miriRex.DraggingHandles.NoHandle : miriRex.DraggingHandles.AllHandle);
		}

		// CharReader.CharThumbnail: the upright character as it stands in Src, or Fixed, as normalized for recognition
		public static void adp(miriRex.CharReader* This, miriRex.Image* Src, int Index, miriRex.Image* Dst, bool Fixed) {
			var S = OcrOf(This);
			var C = CharAt(This, Index, "CharReader::CharThumbnail");
			if (C == null) return;
			if (Fixed) {
				byte[] V = Pattern(S, Inked(This, S), C, This->FontWidth, This->FontHeight);
				afr(Dst, This->FontWidth, This->FontHeight, miriRex.PixelTypes.Gray, null, 0, 0);
				for (int Y = 0; Y < This->FontHeight; Y++)
					for (int X = 0; X < This->FontWidth; X++) SetGray(Dst, X, Y, 255 - V[Y * This->FontWidth + X]);
				return;
			}
			afr(Dst, C.W, C.H, miriRex.PixelTypes.Gray, null, 0, 0);
			for (int Y = 0; Y < C.H; Y++)
				for (int X = 0; X < C.W; X++) {
					var P = Upright(S, C.X + X + 0.5, C.Y + Y + 0.5);
					int Xs = (int)Math.Floor(P.X), Ys = (int)Math.Floor(P.Y);
					SetGray(Dst, X, Y, Xs >= 0 && Ys >= 0 && Xs < Src->Width && Ys < Src->Height ? GetGray(Src, Xs, Ys) : 0);
				}
		}

		// CharReader.Dump
		public static void adq(miriRex.CharReader* This, sbyte* Name) {
			Console.WriteLine(Name == null ? "CharReader" : new string(Name));
			foreach (string Line in SettingLines(This)) Console.WriteLine("  " + Line);
			Console.WriteLine("  NumChars " + This->NumChars + ", NumFontChars " + This->NumFontChars + ", NumLayoutChars " + This->NumLayoutChars);
		}

		// CharReader.GetBoxes
		public static void ast(void* P) => delete(P);
		// CharReader.GetBoxes
		public static void* lh(uint Size) => @new(Size);

		// The engine's state of a CharReader: the upright working image, the characters found, the font, the layout
		sealed class Ocr {
			public byte[] Gray = new byte[0];
			public bool[] Ink = new bool[0];
			public int Width, Height, Quadrant, SrcWidth, SrcHeight, OriginX, OriginY, LayoutX, LayoutY;
			public bool Decoded;
			public List<OcrChar> Chars = new List<OcrChar>(), Layout = new List<OcrChar>();
			public List<FontChar> Font = new List<FontChar>();
			public List<Rect> Presets = new List<Rect>();
			public string Filter = "";
		}

		// A segmented character: its box in the upright image, and what was read there
		sealed class OcrChar {
			public int X, Y, W, H, TrueWidth, Match = -1;
			public char Separator, Code;
			public double Score, Contrast;
			public bool Valid, Ignored;
			public OcrChar Copy() => (OcrChar)MemberwiseClone();
			public OcrChar Moved(int Dx, int Dy) { var C = Copy(); C.X += Dx; C.Y += Dy; return C; }
		}

		// A trained character: its normalized pattern (ink 255), its raw sample and its features
		sealed class FontChar {
			public char Code;
			public int Class, PatternWidth, PatternHeight, RawWidth, RawHeight;
			public bool Optimal = true;
			public double Contrast, RelativeHeight;
			public byte[] Pattern, Raw;
		}

		static Ocr OcrOf(miriRex.CharReader* This) => State<Ocr>(&This->State);

		static OcrChar CharAt(miriRex.CharReader* This, int Index, string Function) {
			var S = OcrOf(This);
			if (Index >= 0 && Index < S.Chars.Count) return S.Chars[Index];
			Raise(miriRex.ErrorCodes.OutOfRange, Function, "No such character");
			return null;
		}

		// Keeps an ASCII and a UNICODE copy of a text in unmanaged memory, in place of the previous ones; null frees them
		static void SetText(sbyte** Ascii, char** Unicode, string Text) {
			// The previous texts are freed first. Null pointers are allowed, as after the default
			// reset.
			Marshal.FreeHGlobal((IntPtr)(*Ascii));
			Marshal.FreeHGlobal((IntPtr)(*Unicode));
			*Ascii = Text == null ? null : (sbyte*)Marshal.StringToHGlobalAnsi(new string(Text.Select(C => C < 128 ? C : '?').ToArray()));
			*Unicode = Text == null ? null : (char*)Marshal.StringToHGlobalUni(Text);
		}

		static void SetFilter(miriRex.CharReader* This, string Specifiers) {
			OcrOf(This).Filter = Specifiers;
			SetText(&This->AsciiFilter, &This->UnicodeFilter, Specifiers);
		}

		#region Segmentation
		// The window of Src turned upright: Quadrant quarter turns clockwise
		static void Turn(miriRex.CharReader* This, Ocr S, miriRex.Image* Src) {
			// Negative quadrants wrap: -1 becomes 3.
			S.Quadrant = (This->Quadrant % 4 + 4) % 4;
			S.SrcWidth = Src->Width; S.SrcHeight = Src->Height;
			S.OriginX = Src->X; S.OriginY = Src->Y;
			S.Width = S.Quadrant % 2 == 0 ? Src->Width : Src->Height;
			S.Height = S.Quadrant % 2 == 0 ? Src->Height : Src->Width;
			S.Gray = new byte[S.Width * S.Height];
			for (int Y = 0; Y < S.Height; Y++)
				for (int X = 0; X < S.Width; X++) {
					// Pixel centres are mapped, so every upright pixel lands inside the source
					// window.
					var P = Upright(S, X + 0.5, Y + 0.5);
					S.Gray[Y * S.Width + X] = (byte)Math.Max(0, Math.Min(255, GetGray(Src, (int)P.X, (int)P.Y)));
				}
		}

		// A point of the upright image in the source window
		static PointF Upright(Ocr S, double X, double Y) {
			int W = S.SrcWidth, H = S.SrcHeight;
			switch (S.Quadrant) {
				// For a 100 x 50 window turned once, the upright image is 50 x 100 and (0.5, 0.5)
				// maps to (0.5, 49.5).
				case 1: return new PointF((float)Y, (float)(H - X));
				case 2: return new PointF((float)(W - X), (float)(H - Y));
				case 3: return new PointF((float)(W - Y), (float)X);
				default: return new PointF((float)X, (float)Y);
			}
		}

		// A box of the upright image in the source window, and back
		static Rect ToSource(Ocr S, OcrChar C) {
			// A turn swaps the corners, hence the minimum and maximum.
			PointF A = Upright(S, C.X, C.Y), B = Upright(S, C.X + C.W, C.Y + C.H);
			return Rect.FromLTRB((int)Math.Min(A.X, B.X), (int)Math.Min(A.Y, B.Y), (int)Math.Max(A.X, B.X), (int)Math.Max(A.Y, B.Y));
		}

		static OcrChar ToUpright(Ocr S, Rect R) {
			int W = S.SrcWidth, H = S.SrcHeight;
			var C = new OcrChar { X = R.X, Y = R.Y, W = R.Width, H = R.Height };
			// This is the inverse of Upright for a quarter turn: upright x = H - source y, and
			// width and height swap.
			if (S.Quadrant == 1) { C.X = H - R.Bottom; C.Y = R.X; C.W = R.Height; C.H = R.Width; }
			if (S.Quadrant == 2) { C.X = W - R.Right; C.Y = H - R.Bottom; }
			if (S.Quadrant == 3) { C.X = R.Y; C.Y = W - R.Right; C.W = R.Height; C.H = R.Width; }
			C.TrueWidth = C.W;
			return C;
		}

		// Character pixels: darker than the threshold (Otsu's when Auto), or than 85% of the local mean (Bradley)
		static bool[] Binarize(miriRex.CharReader* This, Ocr S) {
			int W = S.Width, H = S.Height, N = W * H;
			var D = new int[N];                                                       // ink low
			// D keeps ink dark in both polarities, so every test below is "less than".
			for (int i = 0; i < N; i++) D[i] = This->WhiteOnBlack ? 255 - S.Gray[i] : S.Gray[i];
			if (This->Masking > 0) {                                                  // background cleanup: black top-hat
				// Closing (maximum then minimum) fills dark strokes narrower than Masking. Closed
				// minus D is the ink depth. For background 200 and a stroke of 50, D becomes 255
				// on the background and 105 on the stroke.
				var Closed = MinMax(MinMax(D, W, H, This->Masking, true), W, H, This->Masking, false);
				for (int i = 0; i < N; i++) D[i] = 255 - (Closed[i] - D[i]);
			}
			var Ink = new bool[N];
			if (This->LocalThreshold) {
				// The window radius is CharHeight, or the longer side over 16 when that is unset,
				// and never below 7.
				int R = Math.Max(7, This->CharHeight > 0 ? This->CharHeight : Math.Max(W, H) / 16);
				// The integral image has an extra zero row and column, so window sums need no edge
				// cases.
				var Sum = new long[(W + 1) * (H + 1)];
				for (int Y = 0; Y < H; Y++)
					for (int X = 0; X < W; X++)
						Sum[(Y + 1) * (W + 1) + X + 1] = D[Y * W + X] + Sum[Y * (W + 1) + X + 1] + Sum[(Y + 1) * (W + 1) + X] - Sum[Y * (W + 1) + X];
				for (int Y = 0; Y < H; Y++)
					for (int X = 0; X < W; X++) {
						int X0 = Math.Max(0, X - R), X1 = Math.Min(W, X + R + 1), Y0 = Math.Max(0, Y - R), Y1 = Math.Min(H, Y + R + 1);
						long Total = Sum[Y1 * (W + 1) + X1] - Sum[Y0 * (W + 1) + X1] - Sum[Y1 * (W + 1) + X0] + Sum[Y0 * (W + 1) + X0];
						// The pixel is ink when below 85% of the window mean. The window is
						// clipped at the border, so its area is the true pixel count. Everything
						// is multiplied out in long to avoid a division.
						Ink[Y * W + X] = (long)D[Y * W + X] * (X1 - X0) * (Y1 - Y0) * 100 < Total * 85;
					}
				return Ink;
			}
			// A manual threshold is given in the original gray. It is flipped to match D when
			// WhiteOnBlack.
			int T = This->Threshold == int.MinValue ? Otsu(D) : This->WhiteOnBlack ? 255 - This->Threshold : This->Threshold;
			for (int i = 0; i < N; i++) Ink[i] = D[i] < T;
			return Ink;
		}

		// Otsu's threshold: the values under it form one class
		static int Otsu(int[] D) {
			var Histogram = new long[256];
			foreach (int V in D) Histogram[Math.Max(0, Math.Min(255, V))]++;
			double Total = D.Length, SumAll = 0, SumLow = 0, CountLow = 0, Best = -1;
			for (int i = 0; i < 256; i++) SumAll += i * (double)Histogram[i];
			int T = 128;
			// The last candidate is i = 254, giving T = 255, so T never passes the histogram.
			for (int i = 0; i < 255; i++) {
				CountLow += Histogram[i];
				SumLow += i * (double)Histogram[i];
				// A split that leaves one class empty has no between-class variance and is
				// skipped. If every value is the same, T stays at 128.
				if (CountLow == 0 || CountLow == Total) continue;
				double MeanLow = SumLow / CountLow, MeanHigh = (SumAll - SumLow) / (Total - CountLow);
				double Between = CountLow * (Total - CountLow) * (MeanLow - MeanHigh) * (MeanLow - MeanHigh);
				// T = i + 1 puts values 0..i in the low class, which matches the D < T test.
				if (Between > Best) { Best = Between; T = i + 1; }
			}
			return T;
		}

		// Separable maximum (or minimum) filter over a Size x Size square
		static int[] MinMax(int[] V, int W, int H, int Size, bool Max) {
			var Across = new int[V.Length];
			var Result = new int[V.Length];
			// The window runs from -A to Size - A - 1. Size 5 gives -2..2 and Size 4 gives -2..1.
			int A = Size / 2;
			for (int Pass = 0; Pass < 2; Pass++) {
				int[] From = Pass == 0 ? V : Across, To = Pass == 0 ? Across : Result;
				for (int Y = 0; Y < H; Y++)
					for (int X = 0; X < W; X++) {
						int M = From[Y * W + X];
						for (int k = -A; k < Size - A; k++) {
							int Xk = Pass == 0 ? X + k : X, Yk = Pass == 0 ? Y : Y + k;
							// Neighbours outside the image are skipped, not padded, so the border
							// takes no value of its own.
							if (Xk < 0 || Yk < 0 || Xk >= W || Yk >= H) continue;
							M = Max ? Math.Max(M, From[Yk * W + Xk]) : Math.Min(M, From[Yk * W + Xk]);
						}
						To[Y * W + X] = M;
					}
			}
			return Result;
		}

		// Grows (Radius > 0) or thins (Radius < 0) the ink by a square of the given radius
		static bool[] Grow(bool[] Ink, int W, int H, int Radius) {
			if (Radius == 0) return Ink;
			// A radius r uses a square of side 2r + 1. A negative radius takes the minimum and so
			// thins the ink.
			var Result = MinMax(Ink.Select(B => B ? 1 : 0).ToArray(), W, H, 2 * Math.Abs(Radius) + 1, Radius > 0);
			return Result.Select(V => V != 0).ToArray();
		}

		// The ink after the inking correction, as the characters are read
		static bool[] Inked(miriRex.CharReader* This, Ocr S) => Grow(S.Ink, S.Width, S.Height, This->InkingCorrection);

		// A group of blobs: its bounding box and its blob labels
		sealed class Piece {
			public int X0, Y0, X1, Y1, Count;
			public List<int> Labels = new List<int>();
			public int W => X1 - X0;
			public int H => Y1 - Y0;
		}

		// The characters: 8-connected blobs (linked across Dotted pixels), the size guessed, broken pieces regrouped, dots dropped, touching ones split
		static List<OcrChar> FindChars(miriRex.CharReader* This, Ocr S) {
			int W = S.Width, H = S.Height;
			// The copy is taken because SplitTextRows clears rows of it.
			var Ink = (bool[])S.Ink.Clone();
			if (This->SplitRows > 1) SplitTextRows(Ink, W, H, This->SplitRows);
			// Blobs are linked over ink grown by Dotted, so dots up to that far apart form one
			// blob. Boxes and counts below use only the real ink.
			var Link = Grow(Ink, W, H, Math.Max(0, This->Dotted));
			var Label = new int[W * H];
			var Pieces = new List<Piece>();
			var Stack = new Stack<int>();
			for (int Start = 0; Start < W * H; Start++) {
				if (!Link[Start] || Label[Start] != 0) continue;
				var P = new Piece { X0 = W, Y0 = H };
				// Labels start at 1; 0 marks an unvisited pixel.
				P.Labels.Add(Pieces.Count + 1);
				Label[Start] = Pieces.Count + 1;
				Stack.Push(Start);
				while (Stack.Count > 0) {
					int At = Stack.Pop(), X = At % W, Y = At / W;
					if (Ink[At]) {
						P.X0 = Math.Min(P.X0, X); P.X1 = Math.Max(P.X1, X + 1);
						P.Y0 = Math.Min(P.Y0, Y); P.Y1 = Math.Max(P.Y1, Y + 1);
						P.Count++;
					}
					for (int Dy = -1; Dy <= 1; Dy++)
						for (int Dx = -1; Dx <= 1; Dx++) {
							int Xn = X + Dx, Yn = Y + Dy;
							if (Xn < 0 || Yn < 0 || Xn >= W || Yn >= H || !Link[Yn * W + Xn] || Label[Yn * W + Xn] != 0) continue;
							Label[Yn * W + Xn] = Pieces.Count + 1;
							Stack.Push(Yn * W + Xn);
						}
				}
				Pieces.Add(P);
			}
			Pieces.RemoveAll(P => P.Count == 0);
			// The size is guessed before Regroup and the dot test, since both use it.
			if (This->GuessSize) GuessCharSize(This, Pieces);
			double CW = Math.Max(1, This->CharWidth), CH = Math.Max(1, This->CharHeight);
			if (This->RepairBroken) Regroup(Pieces, CH);
			// A piece is dropped only when both sides are small. For 16 x 24 characters and
			// DotFraction 0.5, that means under 8 wide and under 12 high.
			Pieces.RemoveAll(P => P.W < This->DotFraction * CW && P.H < This->DotFraction * CH);
			var Chars = new List<OcrChar>();
			foreach (var P in Pieces)
				foreach (var Part in SplitTouching(This, P, Ink, Label, W)) {
					var C = new OcrChar { X = Part.X0, Y = Part.Y0, W = Part.W, H = Part.H, TrueWidth = Part.W };
					if (This->VariableWidth == 0) {
						// In fixed width mode the box is CharWidth wide, centred on the blob.
						// TrueWidth keeps the ink width for Gaps and adg.
						C.X = Part.X0 + (Part.W - This->CharWidth) / 2;
						C.W = This->CharWidth;
					}
					Chars.Add(C);
				}
			return Chars;
		}

		// Clears the row of least ink around each of the equally spaced limits between Rows text lines
		static void SplitTextRows(bool[] Ink, int W, int H, int Rows) {
			var Profile = new int[H];
			for (int i = 0; i < W * H; i++) if (Ink[i]) Profile[i / W]++;
			int Y0 = Array.FindIndex(Profile, V => V > 0), Y1 = Array.FindLastIndex(Profile, V => V > 0);
			if (Y0 < 0) return;
			double Pitch = (Y1 - Y0 + 1) / (double)Rows;
			for (int k = 1; k < Rows; k++) {
				// For ink rows 10..109 and 2 rows, the pitch is 50 and the emptiest row is sought
				// in 48..72.
				int Target = (int)(Y0 + k * Pitch), Reach = (int)(Pitch / 4), Cut = Target;
				for (int Y = Math.Max(0, Target - Reach); Y <= Math.Min(H - 1, Target + Reach); Y++)
					if (Profile[Y] < Profile[Cut]) Cut = Y;
				for (int X = 0; X < W; X++) Ink[Cut * W + X] = false;
			}
		}

		// The median height of the blobs that are not dots, then the median width of the full height ones; KeepRatio keeps the aspect ratio
		static void GuessCharSize(miriRex.CharReader* This, List<Piece> Pieces) {
			// Blobs of fewer than 4 ink pixels count as specks. The height is the median of those
			// at least a third as tall as the tallest.
			var Blobs = Pieces.Where(P => P.Count >= 4).ToList();
			if (Blobs.Count == 0) return;
			int Tallest = Blobs.Max(P => P.H);
			int Height = Median(Blobs.Where(P => 3 * P.H >= Tallest).Select(P => P.H));
			// Widths come only from blobs at least 3/4 of the median height, so punctuation does
			// not shrink the width.
			int Width = Median(Blobs.Where(P => 4 * P.H >= 3 * Height).Select(P => P.W));
			// The ratio is the one set before guessing.
			if (This->KeepRatio && This->CharWidth > 0 && This->CharHeight > 0) Width = (int)Math.Round(Height * (double)This->CharWidth / This->CharHeight);
			This->CharHeight = Height;
			This->CharWidth = Math.Max(1, Width);
		}

		static int Median(IEnumerable<int> Values) {
			var Sorted = Values.OrderBy(V => V).ToList();
			// For an even count this is the upper of the two middle values.
			return Sorted.Count == 0 ? 0 : Sorted[Sorted.Count / 2];
		}

		// Broken characters: pieces stacked in the same columns are one character, unless both are full height or together too tall
		static void Regroup(List<Piece> Pieces, double CharHeight) {
			// The scan restarts after every merge because the indexes shift.
			for (bool Merged = true; Merged; ) {
				Merged = false;
				for (int i = 0; i < Pieces.Count && !Merged; i++)
					for (int j = i + 1; j < Pieces.Count && !Merged; j++) {
						Piece A = Pieces[i], B = Pieces[j];
						int Overlap = Math.Min(A.X1, B.X1) - Math.Max(A.X0, B.X0);
						int Height = Math.Max(A.Y1, B.Y1) - Math.Min(A.Y0, B.Y0);
						// Pieces merge when they overlap by at least half the narrower width,
						// stack to at most 1.2 character heights, and are not both 0.6 height or
						// taller.
						if (2 * Overlap < Math.Min(A.W, B.W) || Height > 1.2 * CharHeight || (A.H >= 0.6 * CharHeight && B.H >= 0.6 * CharHeight)) continue;
						A.X0 = Math.Min(A.X0, B.X0); A.Y0 = Math.Min(A.Y0, B.Y0);
						A.X1 = Math.Max(A.X1, B.X1); A.Y1 = Math.Max(A.Y1, B.Y1);
						A.Count += B.Count;
						// The labels travel with the merged piece, so SplitTouching counts only
						// its own ink.
						A.Labels.AddRange(B.Labels);
						Pieces.RemoveAt(j);
						Merged = true;
					}
			}
		}

		// Touching characters: a piece as wide as n character pitches is cut at the columns of least ink near its n equal parts
		static List<Piece> SplitTouching(miriRex.CharReader* This, Piece P, bool[] Ink, int[] Label, int W) {
			double Pitch = Math.Max(1, This->CharWidth * (1 + This->GapFraction));
			// With CharWidth 16 and GapFraction 0.1 the pitch is 17.6. A piece 53 wide is cut into
			// round(3.01) = 3 parts, at most MaxTouching.
			int N = Math.Min(Math.Max(1, This->MaxTouching), (int)Math.Round(P.W / Pitch));
			if (N < 2) return new List<Piece> { P };
			var Columns = new int[P.W];
			for (int Y = P.Y0; Y < P.Y1; Y++)
				for (int X = P.X0; X < P.X1; X++)
					if (Ink[Y * W + X] && P.Labels.Contains(Label[Y * W + X])) Columns[X - P.X0]++;
			var Cuts = new List<int> { 0 };
			for (int k = 1; k < N; k++) {
				int Target = k * P.W / N, Reach = P.W / (4 * N), Cut = Target;
				// The search starts at column 1, so the first part is never empty by construction.
				for (int X = Math.Max(1, Target - Reach); X <= Math.Min(P.W - 1, Target + Reach); X++)
					if (Columns[X] < Columns[Cut]) Cut = X;
				Cuts.Add(Cut);
			}
			Cuts.Add(P.W);
			var Parts = new List<Piece>();
			for (int k = 0; k < N; k++) {
				var Part = new Piece { X0 = int.MaxValue, Y0 = int.MaxValue, Labels = P.Labels };
				for (int Y = P.Y0; Y < P.Y1; Y++)
					for (int X = P.X0 + Cuts[k]; X < P.X0 + Cuts[k + 1]; X++)
						if (Ink[Y * W + X] && P.Labels.Contains(Label[Y * W + X])) {
							Part.X0 = Math.Min(Part.X0, X); Part.X1 = Math.Max(Part.X1, X + 1);
							Part.Y0 = Math.Min(Part.Y0, Y); Part.Y1 = Math.Max(Part.Y1, Y + 1);
							Part.Count++;
						}
				// A part with no ink of the piece's labels is dropped.
				if (Part.Count > 0) Parts.Add(Part);
			}
			return Parts;
		}

		// Rows of characters along the text angle (searched between MinAngle and MaxAngle), in reading order, with their separators
		static void Arrange(miriRex.CharReader* This, List<OcrChar> Chars) {
			double CH = Math.Max(1, This->CharHeight), Angle = TextAngle(This, Chars), Cos = Math.Cos(Angle), Sin = Math.Sin(Angle);
			// Across is the distance perpendicular to the text angle, and Along is the distance
			// along it.
			Func<OcrChar, double> Across = C => -(C.X + C.W / 2.0) * Sin + (C.Y + C.H / 2.0) * Cos;
			Func<OcrChar, double> Along = C => (C.X + C.W / 2.0) * Cos + (C.Y + C.H / 2.0) * Sin;
			var Rows = new List<List<OcrChar>>();
			foreach (var C in Chars.OrderBy(Across)) {
				var Last = Rows.LastOrDefault();
				// A character joins the last row when its centre is within half a character height
				// of that row's mean.
				if (Last != null && Across(C) - Last.Average(Across) < CH / 2) Last.Add(C);
				else Rows.Add(new List<OcrChar> { C });
			}
			Chars.Clear();
			foreach (var Row in Rows) {
				Row.Sort((A, B) => Along(A).CompareTo(Along(B)));
				if (This->AlignChars) {
					int Top = Median(Row.Select(C => C.Y)), Bottom = Median(Row.Select(C => C.Y + C.H));
					foreach (var C in Row) { C.Y = Top; C.H = Math.Max(1, Bottom - Top); }
				}
				// Three or more characters are needed for the fit to mean anything. This also
				// keeps Spread above zero.
				if (This->EvenlySpaceChars && Row.Count > 2) {                          // centers on their least squares line
					double N = Row.Count, Mean = (N - 1) / 2, Center = Row.Average(C => C.X + C.W / 2.0), Slope = 0, Spread = 0;
					for (int k = 0; k < N; k++) {
						Slope += (k - Mean) * (Row[k].X + Row[k].W / 2.0 - Center);
						Spread += (k - Mean) * (k - Mean);
					}
					for (int k = 0; k < N; k++) Row[k].X = (int)Math.Round(Center + Slope / Spread * (k - Mean) - Row[k].W / 2.0);
				}
				// The first character of every row but the first starts a new line. Gaps leaves
				// these newlines in place.
				Row[0].Separator = Chars.Count == 0 ? '\0' : '\n';
				Chars.AddRange(Row);
			}
			Gaps(This, Chars);
		}

		// The angle of the text: the one that lines up most pairs of character centers
		static double TextAngle(miriRex.CharReader* This, List<OcrChar> Chars) {
			double Min = This->MinAngle * AngleUnit, Max = This->MaxAngle * AngleUnit, Best = 0, Most = -1, Tolerance = Math.Max(1, This->CharHeight) / 4.0;
			// When MaxAngle is not above MinAngle, MinAngle is used as a fixed angle.
			if (Max <= Min) return Min;
			// The search steps by half a degree. The 1e-9 lets rounding still reach MaxAngle.
			for (double A = Min; A <= Max + 1e-9; A += Math.PI / 360) {
				var Across = Chars.Select(C => -(C.X + C.W / 2.0) * Math.Sin(A) + (C.Y + C.H / 2.0) * Math.Cos(A)).ToArray();
				int Lined = 0;
				for (int i = 0; i < Across.Length; i++)
					for (int j = i + 1; j < Across.Length; j++)
						if (Math.Abs(Across[i] - Across[j]) < Tolerance) Lined++;
				// On a tie, the angle closest to zero wins.
				if (Lined > Most || (Lined == Most && Math.Abs(A) < Math.Abs(Best))) { Most = Lined; Best = A; }
			}
			return Best;
		}

		// A space precedes a character when the blank before it is wider than half a character plus the usual gap
		static void Gaps(miriRex.CharReader* This, List<OcrChar> Chars) {
			for (int i = 1; i < Chars.Count; i++) {
				OcrChar A = Chars[i - 1], B = Chars[i];
				// The blank is measured between the ink edges: the TrueWidth centred in each box.
				double Blank = (B.X + B.W / 2.0 - B.TrueWidth / 2.0) - (A.X + A.W / 2.0 + A.TrueWidth / 2.0);
				// With CharWidth 16 and GapFraction 0.1, a blank over 9.6 is a space.
				if (B.Separator != '\n') B.Separator = Blank > This->CharWidth * (0.5 + This->GapFraction) ? ' ' : '\0';
			}
		}

		// Segments the characters of Src: by the preset boxes, else by blobs, then fitted to the layout when one is in use
		static void Segment(miriRex.CharReader* This, miriRex.Image* Src) {
			var S = OcrOf(This);
			Turn(This, S, Src);
			S.Ink = Binarize(This, S);
			List<OcrChar> Chars;
			if (S.Presets.Count > 0) {
				Chars = S.Presets.Select(R => ToUpright(S, R)).ToList();
				for (int i = 1; i < Chars.Count; i++)
					if (Chars[i].Y >= Chars[i - 1].Y + Chars[i - 1].H) Chars[i].Separator = '\n';
				Gaps(This, Chars);
			} else {
				Chars = FindChars(This, S);
				Arrange(This, Chars);
				if (This->LayoutMode != 0 && S.Layout.Count > 0) Chars = PlaceLayout(This, S, Chars);
			}
			S.Chars = Chars;
			// Decoded is cleared so Draw uses LineColor until the new boxes are read.
			S.Decoded = false;
			This->NumChars = Chars.Count;
			SetText(&This->AsciiString, &This->UnicodeString, "");
		}

		// The layout moved where its boxes cover the most ink (Rigid); Flexible then takes the box of the character found under each one
		static List<OcrChar> PlaceLayout(miriRex.CharReader* This, Ocr S, List<OcrChar> Found) {
			int W = S.Width, H = S.Height;
			var Sum = new int[(W + 1) * (H + 1)];
			for (int Y = 0; Y < H; Y++)
				for (int X = 0; X < W; X++)
					Sum[(Y + 1) * (W + 1) + X + 1] = (S.Ink[Y * W + X] ? 1 : 0) + Sum[Y * (W + 1) + X + 1] + Sum[(Y + 1) * (W + 1) + X] - Sum[Y * (W + 1) + X];
			// Cover is the ink under all layout boxes shifted by (Dx, Dy), clipped to the image.
			Func<int, int, int> Cover = (Dx, Dy) => S.Layout.Sum(L => {
				int X0 = Math.Max(0, L.X + Dx), Y0 = Math.Max(0, L.Y + Dy), X1 = Math.Min(W, L.X + L.W + Dx), Y1 = Math.Min(H, L.Y + L.H + Dy);
				return X1 <= X0 || Y1 <= Y0 ? 0 : Sum[Y1 * (W + 1) + X1] - Sum[Y0 * (W + 1) + X1] - Sum[Y1 * (W + 1) + X0] + Sum[Y0 * (W + 1) + X0];
			});
			// No shift is the default, and only a strictly better cover replaces it.
			int BestX = 0, BestY = 0, Most = Cover(0, 0);
			foreach (var C in Found)
				foreach (var L in S.Layout)
					for (int Ry = -2; Ry <= 2; Ry++)
						for (int Rx = -2; Rx <= 2; Rx++) {
							int Dx = C.X - L.X + Rx, Dy = C.Y - L.Y + Ry, Covered = Cover(Dx, Dy);
							// Candidate shifts put a layout box's corner within 2 pixels of a
							// found character's corner.
							if (Covered > Most) { Most = Covered; BestX = Dx; BestY = Dy; }
						}
			S.LayoutX = BestX; S.LayoutY = BestY;
			var Placed = new List<OcrChar>();
			foreach (var L in S.Layout) {
				var C = L.Moved(BestX, BestY);
				// The code is cleared; the separator stays as trained.
				C.Code = '\0';
				var Under = Found.OrderByDescending(F => Overlap(F, C)).FirstOrDefault();
				// Flexible takes the found box only when the overlap covers at least half of the
				// smaller box.
				if (This->LayoutMode == (int)LayoutModes.FlexibleLayout && Under != null && 2 * Overlap(Under, C) >= Math.Min(Under.W * Under.H, C.W * C.H)) {
					C.X = Under.X; C.Y = Under.Y; C.W = Under.W; C.H = Under.H; C.TrueWidth = Under.TrueWidth;
				}
				Placed.Add(C);
			}
			return Placed;
		}

		static int Overlap(OcrChar A, OcrChar B) =>
			Math.Max(0, Math.Min(A.X + A.W, B.X + B.W) - Math.Max(A.X, B.X)) * Math.Max(0, Math.Min(A.Y + A.H, B.Y + B.H) - Math.Max(A.Y, B.Y));
		#endregion

		#region Recognition
		// A character normalized to Width x Height: scaled to the height, to the width at most, centered; each cell the ink share of its area (255 all ink)
		static byte[] Pattern(Ocr S, bool[] Ink, OcrChar C, int Width, int Height) {
			var V = new byte[Width * Height];
			// Narrow characters are not stretched to the width. An 8 x 24 box in a 16 x 24 pattern
			// keeps scale 1 and is offset 4 to the right.
			double Sy = Height / (double)C.H, Sx = Math.Min(Sy, Width / (double)C.W), Left = (Width - C.W * Sx) / 2;
			for (int Y = 0; Y < Height; Y++)
				for (int X = 0; X < Width; X++) {
					int Count = 0;
					for (int j = 0; j < 3; j++)
						for (int i = 0; i < 3; i++) {
							// Each cell takes 3 x 3 subsamples at the centres of its ninths.
							double U = (X + (i + 0.5) / 3 - Left) / Sx, Vy = (Y + (j + 0.5) / 3) / Sy;
							int Xs = C.X + (int)Math.Floor(U), Ys = C.Y + (int)Math.Floor(Vy);
							if (U >= 0 && U < C.W && Xs >= 0 && Ys >= 0 && Xs < S.Width && Ys < S.Height && Ink[Ys * S.Width + Xs]) Count++;
						}
					// For example, 5 of 9 inked subsamples give 141.
					V[Y * Width + X] = (byte)(Count * 255 / 9);
				}
			return V;
		}

		// The contrast of a character: the mean gray of the background around it less that of its ink
		static double Contrast(Ocr S, OcrChar C) {
			double Ink = 0, Back = 0;
			int InkCount = 0, BackCount = 0;
			// The box is widened by 2 pixels on each side to take in background.
			for (int Y = Math.Max(0, C.Y - 2); Y < Math.Min(S.Height, C.Y + C.H + 2); Y++)
				for (int X = Math.Max(0, C.X - 2); X < Math.Min(S.Width, C.X + C.W + 2); X++)
					if (S.Ink[Y * S.Width + X]) { Ink += S.Gray[Y * S.Width + X]; InkCount++; }
					else { Back += S.Gray[Y * S.Width + X]; BackCount++; }
			// With no ink or no background the contrast is 0.
			return InkCount == 0 || BackCount == 0 ? 0 : Math.Abs(Back / BackCount - Ink / InkCount);
		}

		// The match of a sample with a font character in percent: the overlap of their ink (Dice), the best within the jitter, times the ratio of their heights
		static double Similarity(miriRex.CharReader* This, byte[] Sample, int Width, int Height, double RelativeHeight, FontChar F) {
			// Patterns of different sizes never match.
			if (Width != F.PatternWidth || Height != F.PatternHeight) return 0;
			double Best = 0;
			for (int Dy = -This->JitterY; Dy <= This->JitterY; Dy++)
				for (int Dx = -This->JitterX; Dx <= This->JitterX; Dx++) {
					long Common = 0, Total = 0;
					for (int Y = 0; Y < Height; Y++)
						for (int X = 0; X < Width; X++) {
							int Xf = X + Dx, Yf = Y + Dy, A = Sample[Y * Width + X];
							// The font pattern is shifted by the jitter; cells shifted in from
							// outside count as empty.
							int B = Xf >= 0 && Yf >= 0 && Xf < Width && Yf < Height ? F.Pattern[Yf * Width + Xf] : 0;
							Common += Math.Min(A, B);
							Total += A + B;
						}
					// Two empty patterns count as a full match.
					Best = Math.Max(Best, Total == 0 ? 1 : 2.0 * Common / Total);
				}
			// Dice 0.9 with heights 0.8 and 1.0 scores 100 × 0.9 × 0.8 = 72.
			double Ratio = Math.Min(RelativeHeight, F.RelativeHeight) / Math.Max(Math.Max(RelativeHeight, F.RelativeHeight), 1e-9);
			return 100 * Best * Ratio;
		}

		// The lowest safe score of a font character: its best match with a character of another code
		static double SafeScore(miriRex.CharReader* This, Ocr S, FontChar F) =>
			S.Font.Where(G => G.Optimal && G.Code != F.Code).Select(G => Similarity(This, F.Pattern, F.PatternWidth, F.PatternHeight, F.RelativeHeight, G)).DefaultIfEmpty(0).Max();

		// One filter entry per character: %x a category, any other character verbatim
		static List<Tuple<bool, char>> FilterEntries(string Filter) {
			var Entries = new List<Tuple<bool, char>>();
			for (int i = 0; i < Filter.Length; i++)
				if (Filter[i] == '%' && i + 1 < Filter.Length) {
					i++;
					// "%%" gives a verbatim '%'. A lone '%' at the end is taken verbatim.
					Entries.Add(Tuple.Create(Filter[i] == '%', Filter[i]));
				} else
					Entries.Add(Tuple.Create(true, Filter[i]));
			return Entries;
		}

		// The codes a category allows: u/l/a upper, lower, mixed case letters, 9 digits, . specials; the capital adds digits, the next letter (v, m, b, 0) specials
		static bool Allowed(char Category, char Code) {
			// Special means neither a letter nor a digit.
			bool Upper = char.IsUpper(Code), Lower = char.IsLower(Code), Digit = char.IsDigit(Code), Special = !char.IsLetterOrDigit(Code);
			switch (Category) {
				case 'u': return Upper;
				case 'U': return Upper || Digit;
				case 'v': return Upper || Special;
				case 'V': return Upper || Digit || Special;
				case 'l': return Lower;
				case 'L': return Lower || Digit;
				case 'm': return Lower || Special;
				case 'M': return Lower || Digit || Special;
				case 'a': return Upper || Lower;
				case 'A': return Upper || Lower || Digit;
				case 'b': return Upper || Lower || Special;
				case 'B': return true;
				case '9': return Digit;
				case '0': return Digit || Special;
				case '.': return Special;
				// Unknown categories, '*' among them, allow every code.
				default: return true;
			}
		}

		// Reads each character: the best scoring font character that its filter allows; - ignores a character, a verbatim one is taken as it is
		static void Decode(miriRex.CharReader* This, Ocr S) {
			var Ink = Inked(This, S);
			var Entries = FilterEntries(S.Filter);
			// A GlobalFilter of NUL is taken as '*', which Allowed treats as any code.
			char Global = This->GlobalFilter == '\0' ? '*' : This->GlobalFilter;
			var Text = new System.Text.StringBuilder();
			double Scores = 0, Contrasts = 0;
			int Count = 0;
			for (int Index = 0; Index < S.Chars.Count; Index++) {
				var C = S.Chars[Index];
				// Characters beyond the filter take the global category. An entry is verbatim
				// (true) or a category (false).
				var Entry = Index < Entries.Count ? Entries[Index] : Tuple.Create(false, Global);
				// Only the category '-' ignores a character; a verbatim '-' is read as the code
				// '-'.
				C.Ignored = !Entry.Item1 && Entry.Item2 == '-';
				// The results of the previous decoding are cleared, so an ignored character never
				// keeps stale values.
				C.Match = -1; C.Score = 0; C.Code = '\0'; C.Valid = false; C.Contrast = 0;
				if (C.Ignored) continue;
				double RelativeHeight = C.H / (double)Math.Max(1, This->CharHeight), Best = 0;
				var Samples = new Dictionary<long, byte[]>();
				for (int i = 0; i < S.Font.Count; i++) {
					var F = S.Font[i];
					if (!F.Optimal || (Entry.Item1 ? F.Code != Entry.Item2 : !Allowed(Entry.Item2, F.Code))) continue;
					// Patterns are cached by size: width in the high 32 bits, height in the low
					// ones. The uint cast stops the height's sign from spilling into the width
					// bits.
					long Size = (long)F.PatternWidth << 32 | (uint)F.PatternHeight;
					if (!Samples.TryGetValue(Size, out var Sample)) Samples[Size] = Sample = Pattern(S, Ink, C, F.PatternWidth, F.PatternHeight);
					double Score = Similarity(This, Sample, F.PatternWidth, F.PatternHeight, RelativeHeight, F);
					// The first allowed font character is always taken, even at score 0, so Match
					// is set whenever any candidate passes the filter.
					if (C.Match < 0 || Score > Best) { Best = Score; C.Match = i; }
				}
				var Matched = C.Match < 0 ? null : S.Font[C.Match];
				// A verbatim filter entry scores 100 unless OCVScoring asks for the real match
				// score.
				C.Score = Entry.Item1 && !This->OCVScoring ? 100 : Best;
				C.Code = Entry.Item1 ? Entry.Item2 : Matched == null ? '?' : Matched.Code;
				// The contrast is relative to that of the matched sample, and 1 when there is none
				// to compare.
				C.Contrast = Matched == null || Matched.Contrast <= 0 ? 1 : Contrast(S, C) / Matched.Contrast;
				// With UseSafeScores the minimum rises to the best score the sample gets against
				// another code.
				double Minimum = This->UseSafeScores && Matched != null ? Math.Max(This->MinimumScore, SafeScore(This, S, Matched)) : This->MinimumScore;
				// A character is valid with a match, or with a verbatim entry scored without OCV,
				// and only at or above the minimum.
				C.Valid = (Matched != null || (Entry.Item1 && !This->OCVScoring)) && C.Score >= Minimum;
				// A low contrast character counts as ignored: it is left out of the text and the
				// averages. Its separator is lost with it.
				if (C.Contrast < This->MinimumContrast) {
					C.Ignored = true;
					C.Valid = false;
					continue;
				}
				if (!C.Valid && This->DiscardBadScores) C.Code = '?';
				// A newline becomes a space when InsertNewlines is off and InsertSpaces is on.
				// Nothing is put before the first written character.
				if (C.Separator == '\n' && Text.Length > 0) Text.Append(This->InsertNewlines ? "\n" : This->InsertSpaces ? " " : "");
				else if (C.Separator == ' ' && This->InsertSpaces && Text.Length > 0) Text.Append(' ');
				Text.Append(C.Code);
				Scores += C.Score;
				Contrasts += C.Contrast;
				Count++;
			}
			This->AverageScore = Count == 0 ? 0 : Scores / Count;
			This->AverageContrast = Count == 0 ? 0 : Contrasts / Count;
			S.Decoded = true;
			SetText(&This->AsciiString, &This->UnicodeString, Text.ToString());
		}
		#endregion

		#region Training
		static void TrainString(miriRex.CharReader* This, miriRex.Image* Src, string Codes, int Class, int FontCharIndex) {
			Segment(This, Src);
			var S = OcrOf(This);
			var Samples = new List<Tuple<OcrChar, char>>();
			for (int i = 0; i < Math.Min(Codes.Length, S.Chars.Count); i++)
				if (Codes[i] != ' ' && Codes[i] != '\0') Samples.Add(Tuple.Create(S.Chars[i], Codes[i]));
			InsertFontChars(This, S, Samples, Class, FontCharIndex);
		}

		// New font characters from characters of the upright image, at FontCharIndex (at the end when out of range)
		static void InsertFontChars(miriRex.CharReader* This, Ocr S, IList<Tuple<OcrChar, char>> Samples, int Class, int FontCharIndex) {
			var Ink = Inked(This, S);
			// At increases with each insert, so the samples keep their order.
			int At = FontCharIndex < 0 || FontCharIndex > S.Font.Count ? S.Font.Count : FontCharIndex;
			foreach (var Sample in Samples) {
				OcrChar C = Sample.Item1;
				var F = new FontChar {
					Code = Sample.Item2, Class = Class, PatternWidth = This->FontWidth, PatternHeight = This->FontHeight,
					Pattern = Pattern(S, Ink, C, This->FontWidth, This->FontHeight), Contrast = Contrast(S, C),
					RelativeHeight = C.H / (double)Math.Max(1, This->CharHeight), RawWidth = C.W, RawHeight = C.H, Raw = new byte[C.W * C.H]
				};
				for (int Y = 0; Y < C.H; Y++)
					for (int X = 0; X < C.W; X++) {
						int Xs = C.X + X, Ys = C.Y + Y;
						F.Raw[Y * C.W + X] = Xs >= 0 && Ys >= 0 && Xs < S.Width && Ys < S.Height ? S.Gray[Ys * S.Width + Xs] : (byte)0;
					}
				S.Font.Insert(At++, F);
			}
			This->NumFontChars = S.Font.Count;
		}
		#endregion

		#region Files and drawing
		// The settings kept in a font file, by their field names
		static readonly string[] SettingNames = {
			"Quadrant", "LocalThreshold", "Threshold", "WhiteOnBlack", "CharWidth", "CharHeight", "GuessSize", "KeepRatio", "RepairBroken",
			"Dotted", "InkingCorrection", "Masking", "AlignChars", "EvenlySpaceChars", "MaxTouching", "SplitRows", "VariableWidth", "GapFraction",
			"DotFraction", "FontWidth", "FontHeight", "MinimumScore", "MinimumContrast", "UseSafeScores", "DiscardBadScores", "OCVScoring",
			"GlobalFilter", "JitterX", "JitterY", "InsertSpaces", "InsertNewlines", "MinAngle", "MaxAngle", "LayoutMode" };

		static List<string> SettingLines(miriRex.CharReader* This) {
			// The struct is boxed so reflection can read its fields by name.
			object Fields = *This;
			return SettingNames.Select(Name => {
				object V = typeof(miriRex.CharReader).GetField(Name).GetValue(Fields);
				// Doubles use "R" so they read back exactly.
				return Name + " " + (V is double D ? D.ToString("R", CultureInfo.InvariantCulture) : V is char C ? ((int)C).ToString() : Convert.ToString(V, CultureInfo.InvariantCulture));
			}).ToList();
		}

		// The engine's font file: a header, the settings and the filter, then (unless SettingsOnly) the layout and the font characters, one a line
		static void WriteFont(miriRex.CharReader* This, string PathName, bool SettingsOnly, bool OptimalOnly) {
			var S = OcrOf(This);
			var Lines = new List<string> { "miriRex CharReader 1" };
			Lines.AddRange(SettingLines(This));
			Lines.Add("Filter " + S.Filter);
			if (!SettingsOnly) {
				Lines.Add("Layout " + S.Layout.Count);
				Lines.AddRange(S.Layout.Select(L => string.Join(" ", L.X, L.Y, L.W, L.H, L.TrueWidth, (int)L.Separator, (int)L.Code)));
				var Font = S.Font.Where(F => F.Optimal || !OptimalOnly).ToList();
				Lines.Add("Font " + Font.Count);
				Lines.AddRange(Font.Select(F => string.Join(" ", (int)F.Code, F.Class, F.Optimal ? 1 : 0, F.Contrast.ToString("R", CultureInfo.InvariantCulture),
					F.RelativeHeight.ToString("R", CultureInfo.InvariantCulture), F.PatternWidth, F.PatternHeight, F.RawWidth, F.RawHeight,
					BitConverter.ToString(F.Pattern).Replace("-", ""), BitConverter.ToString(F.Raw).Replace("-", ""))));
			}
			try {
				File.WriteAllLines(PathName, Lines);
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "CharReader::Write", "Cannot write the file " + PathName);
			}
		}

		static void ReadFont(miriRex.CharReader* This, string PathName, bool SettingsOnly) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "CharReader::Read", "Cannot open the file " + PathName);
				return;
			}
			string[] Lines = File.ReadAllLines(PathName);
			// A file holds at least the header, the settings and the filter line, plus the layout
			// and font counts unless SettingsOnly.
			if (Lines.Length < SettingNames.Length + (SettingsOnly ? 2 : 4) || Lines[0] != "miriRex CharReader 1") {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "CharReader::Read", "Not a font file " + PathName);
				return;
			}
			// Boxing the struct lets FieldInfo.SetValue change it in place. Reflection on an
			// unboxed struct would only change a temporary copy, so the copy is written back into
			// This after the loop.
			object Fields = *This;
			for (int i = 0; i < SettingNames.Length; i++) {
				var F = typeof(miriRex.CharReader).GetField(SettingNames[i]);
				// Each line is the field name, one space, then the value. Line i + 1 must hold
				// SettingNames[i], so the array order is the file format.
				string Value = Lines[i + 1].Substring(SettingNames[i].Length + 1);
				// Char settings are stored as their code numbers, so a space or control character
				// survives a line-based file.
				F.SetValue(Fields, F.FieldType == typeof(char) ? (object)(char)int.Parse(Value) : Convert.ChangeType(Value, F.FieldType, CultureInfo.InvariantCulture));
			}
			*This = (miriRex.CharReader)Fields;
			// Substring(7) skips "Filter ". SetFilter keeps the unmanaged copies in step.
			SetFilter(This, Lines[SettingNames.Length + 1].Substring(7));
			if (SettingsOnly) return;
			var S = OcrOf(This);
			// Substring(7) skips "Layout ".
			int At = SettingNames.Length + 2, Count = int.Parse(Lines[At++].Substring(7));
			S.Layout = Lines.Skip(At).Take(Count).Select(Line => {
				int[] V = Line.Split(' ').Select(int.Parse).ToArray();
				return new OcrChar { X = V[0], Y = V[1], W = V[2], H = V[3], TrueWidth = V[4], Separator = (char)V[5], Code = (char)V[6] };
			}).ToList();
			At += Count;
			// Substring(5) skips "Font ".
			Count = int.Parse(Lines[At++].Substring(5));
			S.Font = Lines.Skip(At).Take(Count).Select(Line => {
				string[] V = Line.Split(' ');
				return new FontChar {
					Code = (char)int.Parse(V[0]), Class = int.Parse(V[1]), Optimal = V[2] == "1",
					Contrast = double.Parse(V[3], CultureInfo.InvariantCulture), RelativeHeight = double.Parse(V[4], CultureInfo.InvariantCulture),
					PatternWidth = int.Parse(V[5]), PatternHeight = int.Parse(V[6]), RawWidth = int.Parse(V[7]), RawHeight = int.Parse(V[8]),
					Pattern = Bytes(V[9]), Raw = Bytes(V[10])
				};
			}).ToList();
			This->NumFontChars = S.Font.Count;
			This->NumLayoutChars = S.Layout.Count;
			This->NumLayoutStrings = S.Layout.Count == 0 ? 0 : 1 + S.Layout.Skip(1).Count(C => C.Separator != '\0');
		}

		/// <summary>
		/// Two hex digits per byte; an odd last digit is ignored.
		/// </summary>
		static byte[] Bytes(string Hex) => Enumerable.Range(0, Hex.Length / 2).Select(i => Convert.ToByte(Hex.Substring(2 * i, 2), 16)).ToArray();

		// Draws boxes of the upright image where they stand in the source image, with their codes above them
		static void DrawBoxes(Ocr S, List<OcrChar> Chars, Func<OcrChar, miriRex.PredefinedColors> ColorOf, bool Codes) {
			var Previous = LineColor;
			foreach (var C in Chars) {
				var R = ToSource(S, C);
				LineColor = ColorOf(C);
				Box(S.OriginX + R.X, S.OriginY + R.Y, R.Width, R.Height);
				// Codes go TextSize / Zoom above the box top.
				if (Codes && C.Code != '\0') DrawText(S.OriginX + R.X, S.OriginY + R.Y - TextSize / Zoom, C.Code.ToString());
			}
			LineColor = Previous;
		}

		// The cells of the font characters: the index, left and top of each
		static List<Tuple<int, int, int>> FontCells(Ocr S, int X, int Y, int Width, int Height, int ColumnSpacing, int RowSpacing, bool OptimizedOnly) {
			var Codes = new List<char>();
			var Rows = new Dictionary<char, int>();
			var Cells = new List<Tuple<int, int, int>>();
			for (int i = 0; i < S.Font.Count; i++) {
				var F = S.Font[i];
				if (OptimizedOnly && !F.Optimal) continue;
				// Codes get columns in order of first appearance, and samples go down their
				// column: A, B, A fill column 0 row 0, column 1 row 0, then column 0 row 1.
				if (!Codes.Contains(F.Code)) Codes.Add(F.Code);
				Rows.TryGetValue(F.Code, out int Row);
				Rows[F.Code] = Row + 1;
				Cells.Add(Tuple.Create(i, X + Codes.IndexOf(F.Code) * (Width + ColumnSpacing), Y + Row * (Height + RowSpacing)));
			}
			return Cells;
		}

		// A gray bitmap of 8-bit values, inverted when asked
		static Bitmap GrayBitmap(byte[] V, int Width, int Height, bool Invert) {
			// The bitmap is at least 1 x 1, since a Bitmap cannot have a zero side.
			var Bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			for (int Y = 0; Y < Height; Y++)
				for (int X = 0; X < Width; X++) {
					int G = Invert ? 255 - V[Y * Width + X] : V[Y * Width + X];
					Bmp.SetPixel(X, Y, Color.FromArgb(G, G, G));
				}
			return Bmp;
		}
		#endregion
	}
}
