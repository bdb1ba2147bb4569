using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using miriRex;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Image..ctor
		public static miriRex.Image* afo(miriRex.Image* This) {
			*This = default;
			return This;
		}

		// Image.Release, Histogram.Release: frees the pixel store
		public static void aon(bi* Store) {
			delete(Store->Memory);
			Store->Memory = null;
		}

		// Image.Read
		public static void afp(miriRex.Image* This, char* PathName, miriRex.PixelTypes Type) => ReadImage(This, new string(PathName), Type);
		public static void afp(miriRex.Image* This, sbyte* PathName, miriRex.PixelTypes Type) => ReadImage(This, new string(PathName), Type);

		// Image.Write
		public static void afq(miriRex.Image* This, char* PathName) => WriteImage(This, new string(PathName));
		public static void afq(miriRex.Image* This, sbyte* PathName) => WriteImage(This, new string(PathName));

		// Image.Set
		public static void afr(miriRex.Image* This, miriRex.Image* Src, miriRex.PixelTypes Type) => ConvertImage(Src, This, Type);

		public static void afr(miriRex.Image* This, int Width, int Height, miriRex.PixelTypes Type, byte* Buffer, int Pitch, int Pad) {
			int Depth = PixelBits(Type);
			if (Depth == 0 || Width < 0 || Height < 0) {
				Raise(miriRex.ErrorCodes.UnsupportedType, "Image::Set", "Unsupported pixel type or size");
				return;
			}
			// Rows are aligned to at least 4 bytes, Pad rounded up to a multiple of 4: Pad 0 gives
			// 4, Pad 6 gives 8.
			int Align = Math.Max(4, (Pad + 3) & ~3);
			// Default pitch is the row in bytes rounded up to Align: Gray1 width 10 needs 2 bytes,
			// giving 4; Rgb width 5 needs 15, giving 16.
			if (Pitch <= 0) Pitch = ((Width * Depth + 7) / 8 + Align - 1) / Align * Align;
			if (Buffer == null) {
				// The store is reused only when size, type and pitch all match, so repeating the
				// same Set keeps memory and pixels.
				bool Same = This->Store.Memory != null && This->StoreWidth == Width && This->StoreHeight == Height
					&& This->Type == (int)Type && This->Pitch == Pitch;
				if (!Same) {
					aon(&This->Store);
					This->Store.Memory = @new((uint)(Pitch * Height));
				}
				Buffer = (byte*)This->Store.Memory;
			} else {
				aon(&This->Store);                                                   // a caller's buffer is borrowed, never freed
			}
			This->Type = (int)Type;
			// Base stays at the top-left of the store, Buffer follows the window; Set always
			// resets the window to the whole image.
			This->Base = This->Buffer = Buffer;
			This->Pitch = Pitch;
			This->StoreWidth = This->Width = Width;
			This->StoreHeight = This->Height = Height;
			This->X = This->Y = 0;
		}

		// Image.Window
		public static void afs(miriRex.Image* This) => afs(This, 0, 0, This->StoreWidth, This->StoreHeight);

		public static bool afs(miriRex.Image* This, int X, int Y, int Width, int Height) {
			// The far edge is taken from the unclamped X, so a negative origin shortens the
			// window: X = -3, Width = 10 gives X 0, Width 7.
			int X1 = Math.Min(X + Width, This->StoreWidth), Y1 = Math.Min(Y + Height, This->StoreHeight);
			X = Math.Max(X, 0); Y = Math.Max(Y, 0);
			// An empty or fully outside window leaves the image as it was and returns false.
			if (X1 <= X || Y1 <= Y) return false;
			This->X = X; This->Y = Y;
			This->Width = X1 - X; This->Height = Y1 - Y;
			// For Gray1, X / 8 truncates, so Buffer points at the byte holding the first column;
			// the Gray1 accessors do not use it.
			This->Buffer = This->Base + Y * This->Pitch + X * PixelBits((miriRex.PixelTypes)This->Type) / 8;
			return true;
		}

		// Image.HasWindow
		public static bool aft(miriRex.Image* This) =>
			This->X != 0 || This->Y != 0 || This->Width != This->StoreWidth || This->Height != This->StoreHeight;

		// Image.PixelGray1
		public static bool afu(miriRex.Image* This, int X, int Y) {
			// Gray1 packs 8 pixels per byte with the leftmost in the high bit, so it addresses
			// from Base plus the window origin, not Buffer; e.g. column 10 is byte 1, mask 0x20.
			int Col = This->X + X;
			return (This->Base[(This->Y + Y) * This->Pitch + (Col >> 3)] & (0x80 >> (Col & 7))) != 0;
		}

		public static void afu(miriRex.Image* This, int X, int Y, bool Pixel) {
			int Col = This->X + X;
			byte* P = This->Base + (This->Y + Y) * This->Pitch + (Col >> 3);
			*P = (byte)(Pixel ? *P | (0x80 >> (Col & 7)) : *P & ~(0x80 >> (Col & 7)));
		}

		// Image.PixelGray
		public static byte* afv(miriRex.Image* This, int X, int Y) => This->Buffer + Y * This->Pitch + X;

		// Image.PixelGray16
		public static ushort* afw(miriRex.Image* This, int X, int Y) => (ushort*)(This->Buffer + Y * This->Pitch) + X;

		// Image.PixelGray32
		public static int* afx(miriRex.Image* This, int X, int Y) => (int*)(This->Buffer + Y * This->Pitch) + X;

		// Image.Area
		public static int agh(miriRex.Image* This) => This->Width * This->Height;

		// Image.Draw
		public static void agb(miriRex.Image* This, bool WindowOnly) => DrawImage(This, WindowOnly, null);

		public static void agb(miriRex.Image* This, miriRex.Profile* LookupTable, bool WindowOnly) {
			var Colors = new Color[256];
			for (int i = 0; i < 256; i++) {
				// Entries past the table are black; a non-gray table holds packed colors, forced
				// opaque.
				int Value = i < LookupTable->Length ? ProfileEntry(LookupTable, i) : 0;
				Colors[i] = LookupTable->Type == (int)miriRex.PixelTypes.Gray ? Color.FromArgb(Value, Value, Value) : Color.FromArgb(255, Color.FromArgb(Value));
			}
			DrawImage(This, WindowOnly, Colors);
		}

		// Image.DrawWindow
		public static void agc(miriRex.Image* This, bool Handles) {
			Box(This->X, This->Y, This->Width, This->Height);
			if (Handles)
				foreach (var H in WindowHandles(This))
					Handle(H.Item2, H.Item3, false, HandleSize);
		}

		// Image.HitHandle
		public static int agd(miriRex.Image* This, int CursorX, int CursorY) {
			// The tolerance is HandleSize screen pixels in image units; the max-of-axes distance
			// makes the hit area a square. Nearest shrinks, so the closest handle wins and ties
			// keep the earlier one.
			double X = ToImageX(CursorX), Y = ToImageY(CursorY), Nearest = HandleSize / Zoom;
			fe = miriRex.DraggingHandles.NoHandle;
			foreach (var H in WindowHandles(This)) {
				double Distance = Math.Max(Math.Abs(X - H.Item2), Math.Abs(Y - H.Item3));
				if (Distance <= Nearest) {
					fe = H.Item1;
					Nearest = Distance;
				}
			}
			if (fe == miriRex.DraggingHandles.NoHandle && X >= This->X && X < This->X + This->Width && Y >= This->Y && Y < This->Y + This->Height)
				fe = miriRex.DraggingHandles.AllHandle;
			// Recorded even when nothing is hit; Drag subtracts it so the grabbed point stays
			// under the cursor.
			DragX = X - This->X;
			DragY = Y - This->Y;
			return (int)fe;
		}

		// Image.Drag
		public static void age(miriRex.Image* This, int CursorX, int CursorY) {
			// Clamped to the store including its far edge, since the cursor gives an edge
			// position, not a pixel.
			int X = (int)Math.Round(Math.Max(0, Math.Min(This->StoreWidth, ToImageX(CursorX))));
			int Y = (int)Math.Round(Math.Max(0, Math.Min(This->StoreHeight, ToImageY(CursorY))));
			int X0 = This->X, Y0 = This->Y, X1 = X0 + This->Width, Y1 = Y0 + This->Height;
			switch (fe) {
				case miriRex.DraggingHandles.AllHandle:
					// Moving keeps the window size and holds it inside the store.
					X0 = Math.Max(0, Math.Min(This->StoreWidth - This->Width, (int)Math.Round(X - DragX)));
					Y0 = Math.Max(0, Math.Min(This->StoreHeight - This->Height, (int)Math.Round(Y - DragY)));
					X1 = X0 + This->Width; Y1 = Y0 + This->Height;
					break;
				case miriRex.DraggingHandles.NoHandle:
					return;
				default:
					// The handle is decoded from its enum name, so the members must keep their N/S
					// prefixes and WHandle/EHandle endings; NoHandle and AllHandle are handled
					// above.
					string Name = fe.ToString();
					// Each edge stops one pixel short of the opposite edge, so the window never
					// becomes empty or inverted.
					if (Name.StartsWith("N")) Y0 = Math.Min(Y, Y1 - 1);
					if (Name.StartsWith("S")) Y1 = Math.Max(Y, Y0 + 1);
					if (Name.EndsWith("WHandle")) X0 = Math.Min(X, X1 - 1);
					if (Name.EndsWith("EHandle")) X1 = Math.Max(X, X0 + 1);
					break;
			}
			afs(This, X0, Y0, X1 - X0, Y1 - Y0);
		}

		// Image.Handle
		public static miriRex.DraggingHandles fe;

		static double DragX, DragY;                                               // cursor position in the window at the last hit

		// The eight handles of the image window, with their positions
		static Tuple<miriRex.DraggingHandles, double, double>[] WindowHandles(miriRex.Image* This) {
			double X0 = This->X, Y0 = This->Y, X1 = X0 + This->Width, Y1 = Y0 + This->Height, Xm = (X0 + X1) / 2, Ym = (Y0 + Y1) / 2;
			return new[] {
				Tuple.Create(miriRex.DraggingHandles.NWHandle, X0, Y0), Tuple.Create(miriRex.DraggingHandles.NHandle, Xm, Y0),
				Tuple.Create(miriRex.DraggingHandles.NEHandle, X1, Y0), Tuple.Create(miriRex.DraggingHandles.EHandle, X1, Ym),
				Tuple.Create(miriRex.DraggingHandles.SEHandle, X1, Y1), Tuple.Create(miriRex.DraggingHandles.SHandle, Xm, Y1),
				Tuple.Create(miriRex.DraggingHandles.SWHandle, X0, Y1), Tuple.Create(miriRex.DraggingHandles.WHandle, X0, Ym),
			};
		}

		// Bits per pixel of a pixel type; 0 when it cannot be stored
		internal static int PixelBits(miriRex.PixelTypes Type) {
			switch (Type) {
				case miriRex.PixelTypes.Gray1: return 1;
				case miriRex.PixelTypes.Gray: case miriRex.PixelTypes.Bool: return 8;
				case miriRex.PixelTypes.Gray16: case miriRex.PixelTypes.Short: return 16;
				case miriRex.PixelTypes.Rgb: return 24;
				case miriRex.PixelTypes.Gray32: case miriRex.PixelTypes.Rgba: case miriRex.PixelTypes.Int:
				case miriRex.PixelTypes.Float: case miriRex.PixelTypes.IntXY: return 32;
				case miriRex.PixelTypes.Grad: case miriRex.PixelTypes.GeoMap: case miriRex.PixelTypes.Dble: case miriRex.PixelTypes.FloatXY: return 64;
				case miriRex.PixelTypes.DbleXY: return 128;
				default: return 0;
			}
		}

		static bool IsColor(int Type) => Type == (int)miriRex.PixelTypes.Rgb || Type == (int)miriRex.PixelTypes.Rgba;

		// A pixel of a color image as blue, green, red and alpha; a gray level is replicated
		static void GetColor(miriRex.Image* I, int X, int Y, out int B, out int G, out int R, out int A) {
			if (IsColor(I->Type)) {
				// Bytes are in B, G, R(, A) order, the layout of GDI+ 24- and 32-bit bitmaps.
				byte* P = I->Buffer + Y * I->Pitch + X * (I->Type == (int)miriRex.PixelTypes.Rgb ? 3 : 4);
				B = P[0]; G = P[1]; R = P[2]; A = I->Type == (int)miriRex.PixelTypes.Rgb ? 255 : P[3];
			} else {
				// Non-color values are clamped, not scaled, so Gray16 values above 255 show as
				// white.
				B = G = R = (int)Math.Max(0, Math.Min(255, GetGray(I, X, Y)));
				A = 255;
			}
		}

		// A pixel as a gray value; a color is reduced by the RgbLumaDefault rule
		internal static double GetGray(miriRex.Image* I, int X, int Y) {
			byte* Row = I->Buffer + Y * I->Pitch;
			switch ((miriRex.PixelTypes)I->Type) {
				case miriRex.PixelTypes.Gray1: return afu(I, X, Y) ? 255 : 0;
				case miriRex.PixelTypes.Gray: case miriRex.PixelTypes.Bool: return Row[X];
				case miriRex.PixelTypes.Gray16: return ((ushort*)Row)[X];
				case miriRex.PixelTypes.Short: return ((short*)Row)[X];
				case miriRex.PixelTypes.Gray32: case miriRex.PixelTypes.Int: return ((int*)Row)[X];
				case miriRex.PixelTypes.Float: return ((float*)Row)[X];
				case miriRex.PixelTypes.Dble: return ((double*)Row)[X];
				case miriRex.PixelTypes.Rgb: case miriRex.PixelTypes.Rgba:
					GetColor(I, X, Y, out int B, out int G, out int R, out int A);
					return Luma(R, G, B);
				// Types not listed here read as 0.
				default: return 0;
			}
		}

		static double Luma(int R, int G, int B) {
			switch (RgbLumaDefault) {
				// Integer division truncates: max 255 and min 0 give 127.
				case miriRex.ColorComponents.Lightness_HLS: return (Math.Max(R, Math.Max(G, B)) + Math.Min(R, Math.Min(G, B))) / 2;
				case miriRex.ColorComponents.Luma_YUV: return Math.Round(0.299 * R + 0.587 * G + 0.114 * B);
				default: return Math.Max(R, Math.Max(G, B));
			}
		}

		// Stores a gray value, saturated to the range of the pixel type
		internal static void SetGray(miriRex.Image* I, int X, int Y, double Value) {
			byte* Row = I->Buffer + Y * I->Pitch;
			// Math.Round rounds halves to even, e.g. 2.5 gives 2; Float and Dble store the
			// unrounded value.
			double V = Math.Round(Value);
			switch ((miriRex.PixelTypes)I->Type) {
				// Gray1 thresholds the unrounded value at 128.
				case miriRex.PixelTypes.Gray1: afu(I, X, Y, Value >= 128); break;
				case miriRex.PixelTypes.Gray: case miriRex.PixelTypes.Bool: Row[X] = (byte)Math.Max(0, Math.Min(255, V)); break;
				case miriRex.PixelTypes.Gray16: ((ushort*)Row)[X] = (ushort)Math.Max(0, Math.Min(65535, V)); break;
				case miriRex.PixelTypes.Short: ((short*)Row)[X] = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, V)); break;
				case miriRex.PixelTypes.Gray32: case miriRex.PixelTypes.Int: ((int*)Row)[X] = (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, V)); break;
				case miriRex.PixelTypes.Float: ((float*)Row)[X] = (float)Value; break;
				case miriRex.PixelTypes.Dble: ((double*)Row)[X] = Value; break;
				case miriRex.PixelTypes.Rgb: case miriRex.PixelTypes.Rgba:
					int G = (int)Math.Max(0, Math.Min(255, V));
					SetColor(I, X, Y, G, G, G, 255);
					break;
			}
		}

		static void SetColor(miriRex.Image* I, int X, int Y, int B, int G, int R, int A) {
			// SetGray calls SetColor only for color types and this calls SetGray only for the
			// others, so they cannot recurse endlessly.
			if (!IsColor(I->Type)) {
				SetGray(I, X, Y, Luma(R, G, B));
				return;
			}
			byte* P = I->Buffer + Y * I->Pitch + X * (I->Type == (int)miriRex.PixelTypes.Rgb ? 3 : 4);
			P[0] = (byte)B; P[1] = (byte)G; P[2] = (byte)R;
			if (I->Type == (int)miriRex.PixelTypes.Rgba) P[3] = (byte)A;
		}

		// Copies the window of Src into Dst, converted to the given pixel type (Default, Undefined: the type of Src)
		internal static void ConvertImage(miriRex.Image* Src, miriRex.Image* Dst, miriRex.PixelTypes Type) {
			// Undefined or any lower value keeps the type of Src.
			if (Type <= miriRex.PixelTypes.Undefined) Type = (miriRex.PixelTypes)Src->Type;
			// Converting into itself does nothing, whatever Type is.
			if (Src == Dst) return;
			if (Dst->Width != Src->Width || Dst->Height != Src->Height || Dst->Type != (int)Type)
				afr(Dst, Src->Width, Src->Height, Type, null, 0, 0);
			// afr leaves Dst unchanged for a type with no size, so stop here.
			if (Dst->Type != (int)Type) return;
			for (int Y = 0; Y < Src->Height; Y++)
				if (Src->Type == Dst->Type && Type != miriRex.PixelTypes.Gray1)
					System.Buffer.MemoryCopy(Src->Buffer + Y * Src->Pitch, Dst->Buffer + Y * Dst->Pitch, Dst->Pitch, Src->Width * PixelBits(Type) / 8);
				else
					for (int X = 0; X < Src->Width; X++)
						if (IsColor(Dst->Type)) {
							GetColor(Src, X, Y, out int B, out int G, out int R, out int A);
							SetColor(Dst, X, Y, B, G, R, A);
						} else
							SetGray(Dst, X, Y, GetGray(Src, X, Y));
		}

		static void ReadImage(miriRex.Image* This, string PathName, miriRex.PixelTypes Type) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "Image::Read", "Cannot open the file " + PathName);
				return;
			}
			try {
				byte[] Data = File.ReadAllBytes(PathName);
				if (IsGray16Png(Data)) {
					ReadGray16Png(This, Data, Type);
					return;
				}
				using (var Stream = new MemoryStream(Data))
				using (var Bmp = new Bitmap(Stream)) {
					// With no type given: 1 bpp becomes Gray1, an 8-bit all-gray palette Gray, a
					// format with alpha Rgba, anything else Rgb.
					if (Type <= miriRex.PixelTypes.Undefined)
						Type = Bmp.PixelFormat == PixelFormat.Format1bppIndexed ? miriRex.PixelTypes.Gray1
							: IsGrayPalette(Bmp) ? miriRex.PixelTypes.Gray
							: (Bmp.PixelFormat & PixelFormat.Alpha) != 0 ? miriRex.PixelTypes.Rgba : miriRex.PixelTypes.Rgb;
					var Rect = new Rectangle(0, 0, Bmp.Width, Bmp.Height);
					// Every file is locked as 32-bit ARGB whatever its format, so a single Rgba
					// path converts all of them.
					var Bits = Bmp.LockBits(Rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
					try {
						var Argb = new miriRex.Image();
						// The locked GDI+ bits are wrapped, not copied, so this image must not be
						// used after UnlockBits.
						afr(&Argb, Bmp.Width, Bmp.Height, miriRex.PixelTypes.Rgba, (byte*)Bits.Scan0, Bits.Stride, 0);
						afs(This);                                                    // the file replaces the whole image, not its window
						ConvertImage(&Argb, This, Type);
					}
					finally {
						Bmp.UnlockBits(Bits);
					}
				}
			}
			catch (ArgumentException) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Image::Read", "Unsupported file format " + PathName);
			}
			catch (IOException) {
				Raise(miriRex.ErrorCodes.CannotRead, "Image::Read", "Cannot read the file " + PathName);
			}
		}

		static bool IsGrayPalette(Bitmap Bmp) {
			if (Bmp.PixelFormat != PixelFormat.Format8bppIndexed) return false;
			foreach (var C in Bmp.Palette.Entries)
				if (C.R != C.G || C.G != C.B) return false;
			return true;
		}

		static void WriteImage(miriRex.Image* This, string PathName) {
			string Extension = System.IO.Path.GetExtension(PathName).ToLowerInvariant();
			ImageFormat Format = Extension == ".bmp" ? ImageFormat.Bmp : Extension == ".png" ? ImageFormat.Png
				: Extension == ".jpg" || Extension == ".jpeg" ? ImageFormat.Jpeg : null;
			var Type = (miriRex.PixelTypes)This->Type;
			if (Format == null) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Image::Write", "Unsupported file format " + PathName);
				return;
			}
			if (Type == miriRex.PixelTypes.Gray16 && Format == ImageFormat.Png) {
				WriteGray16Png(This, PathName);
				return;
			}
			// Only Gray, Gray1, Rgb and Rgba can go through GDI+.
			if (Type != miriRex.PixelTypes.Gray && Type != miriRex.PixelTypes.Gray1 && !IsColor((int)Type)) {
				Raise(miriRex.ErrorCodes.UnsupportedType, "Image::Write", "Unsupported pixel type for " + PathName);
				return;
			}
			try {
				using (var Bmp = ToBitmap(This, Format == ImageFormat.Jpeg, null)) {
					if (Format == ImageFormat.Jpeg) {
						var Parameters = new EncoderParameters(1);
						Parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)JpegQuality);
						// The JPEG encoder is found by its format GUID so the quality can be
						// passed.
						Bmp.Save(PathName, Array.Find(ImageCodecInfo.GetImageEncoders(), C => C.FormatID == ImageFormat.Jpeg.Guid), Parameters);
					} else
						Bmp.Save(PathName, Format);
				}
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException || E is System.Runtime.InteropServices.ExternalException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Image::Write", "Cannot write the file " + PathName);
			}
		}

		// A GDI+ copy of the image window: indexed for gray and binary images (unless TrueColor), else 24 or 32 bits
		static Bitmap ToBitmap(miriRex.Image* This, bool TrueColor, Color[] Palette) {
			var Type = (miriRex.PixelTypes)This->Type;
			PixelFormat Format = Type == miriRex.PixelTypes.Rgba ? PixelFormat.Format32bppArgb
				: Type == miriRex.PixelTypes.Gray1 && !TrueColor ? PixelFormat.Format1bppIndexed
				: (Type == miriRex.PixelTypes.Gray || Palette != null) && !TrueColor ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb;
			// A zero-size window still yields a 1 x 1 bitmap, since GDI+ rejects zero sizes.
			var Bmp = new Bitmap(Math.Max(1, This->Width), Math.Max(1, This->Height), Format);
			if (Format == PixelFormat.Format8bppIndexed || Format == PixelFormat.Format1bppIndexed) {
				var P = Bmp.Palette;
				// Bmp.Palette returns a copy, so the edited entries only take effect once it is
				// assigned back.
				for (int i = 0; i < P.Entries.Length; i++)
					P.Entries[i] = Palette != null ? Palette[i] : Format == PixelFormat.Format1bppIndexed ? (i == 0 ? Color.Black : Color.White) : Color.FromArgb(i, i, i);
				Bmp.Palette = P;
			}
			var Bits = Bmp.LockBits(new Rectangle(0, 0, Bmp.Width, Bmp.Height), ImageLockMode.WriteOnly, Format);
			try {
				var Dst = new miriRex.Image();
				var DstType = Format == PixelFormat.Format32bppArgb ? miriRex.PixelTypes.Rgba : Format == PixelFormat.Format24bppRgb ? miriRex.PixelTypes.Rgb
					: Format == PixelFormat.Format1bppIndexed ? miriRex.PixelTypes.Gray1 : miriRex.PixelTypes.Gray;
				afr(&Dst, This->Width, This->Height, DstType, (byte*)Bits.Scan0, Bits.Stride, 0);
				// With a lookup table, each gray level clamped to 0..255 becomes the palette
				// index; Gray pixels already are indices and take the copy path.
				if (Palette != null && Type != miriRex.PixelTypes.Gray)
					for (int Y = 0; Y < This->Height; Y++)
						for (int X = 0; X < This->Width; X++)
							SetGray(&Dst, X, Y, Math.Max(0, Math.Min(255, GetGray(This, X, Y))));
				else
					ConvertImage(This, &Dst, DstType);
			}
			finally {
				Bmp.UnlockBits(Bits);
			}
			return Bmp;
		}

		static void DrawImage(miriRex.Image* This, bool WindowOnly, Color[] Palette) {
			// A copy of the struct, so changing its window leaves the caller's image alone while
			// sharing its pixels.
			var Full = *This;
			if (!WindowOnly) afs(&Full);
			var At = Device(Full.X, Full.Y);
			var Area = new RectangleF(At.X, At.Y, (float)(Full.Width * Zoom), (float)(Full.Height * Zoom));
			using (var Bmp = ToBitmap(&Full, false, Palette))
				Paint(G => {
					// Smoothing only when shrinking; PixelOffsetMode.Half keeps enlarged pixels
					// from shifting by half a pixel.
					G.InterpolationMode = Zoom < 1 && SmoothZoom ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
					G.PixelOffsetMode = PixelOffsetMode.Half;
					G.DrawImage(Bmp, Area);
				});
		}

		// 16 bits grayscale PNG files, which GDI+ does not keep
		static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		static bool IsGray16Png(byte[] Data) =>
			Data.Length > 26 && Data.Take(8).SequenceEqual(PngSignature) && Data[24] == 16 && Data[25] == 0;

		static void ReadGray16Png(miriRex.Image* This, byte[] Data, miriRex.PixelTypes Type) {
			int Width = BigEndian(Data, 16), Height = BigEndian(Data, 20);
			var Compressed = new MemoryStream();
			// Each chunk is length, four-letter name, data and a four-byte CRC, hence 12 + Length;
			// all IDAT chunks are joined in file order and CRCs are not checked.
			for (int At = 8; At + 8 <= Data.Length; ) {
				int Length = BigEndian(Data, At);
				string Name = System.Text.Encoding.ASCII.GetString(Data, At + 4, 4);
				if (Name == "IDAT") Compressed.Write(Data, At + 8, Length);
				At += 12 + Length;
			}
			// DeflateStream reads raw deflate, so these header bytes are skipped; the trailing
			// Adler-32 is never read or checked.
			Compressed.Position = 2;                                                  // zlib header
			var Raw = new MemoryStream();
			using (var Inflater = new DeflateStream(Compressed, CompressionMode.Decompress)) Inflater.CopyTo(Raw);
			byte[] Rows = Raw.ToArray();
			int Stride = Width * 2;
			var Gray16 = new miriRex.Image();
			afr(&Gray16, Width, Height, miriRex.PixelTypes.Gray16, null, 0, 0);
			var Prior = new byte[Stride];
			for (int Y = 0; Y < Height; Y++) {
				int Filter = Rows[Y * (Stride + 1)];
				var Line = new byte[Stride];
				Array.Copy(Rows, Y * (Stride + 1) + 1, Line, 0, Stride);
				for (int i = 0; i < Stride; i++) {
					// Filters work per byte, and the left neighbour is one pixel back, which is 2
					// bytes for 16-bit gray; before the first row Prior is all zeros.
					int Left = i >= 2 ? Line[i - 2] : 0, Up = Prior[i], UpLeft = i >= 2 ? Prior[i - 2] : 0;
					int Predictor = Filter == 1 ? Left : Filter == 2 ? Up : Filter == 3 ? (Left + Up) / 2 : Filter == 4 ? Paeth(Left, Up, UpLeft) : 0;
					// The byte cast wraps modulo 256, which the PNG filters rely on.
					Line[i] = (byte)(Line[i] + Predictor);
				}
				for (int X = 0; X < Width; X++) *afw(&Gray16, X, Y) = (ushort)(Line[2 * X] << 8 | Line[2 * X + 1]);
				Prior = Line;
			}
			afs(This);
			ConvertImage(&Gray16, This, Type);
			// Frees the temporary store once its pixels are copied into This.
			aon(&Gray16.Store);
		}

		static int Paeth(int A, int B, int C) {
			// Ties prefer A, then B.
			int P = A + B - C, PA = Math.Abs(P - A), PB = Math.Abs(P - B), PC = Math.Abs(P - C);
			return PA <= PB && PA <= PC ? A : PB <= PC ? B : C;
		}

		static void WriteGray16Png(miriRex.Image* This, string PathName) {
			var Raw = new MemoryStream();
			for (int Y = 0; Y < This->Height; Y++) {
				// Filter type 0 on every row; samples are written high byte first.
				Raw.WriteByte(0);
				for (int X = 0; X < This->Width; X++) {
					ushort V = *afw(This, X, Y);
					Raw.WriteByte((byte)(V >> 8));
					Raw.WriteByte((byte)V);
				}
			}
			byte[] Rows = Raw.ToArray();
			var Zlib = new MemoryStream();
			// DeflateStream writes raw deflate only, so the two-byte zlib header is written by
			// hand first and the checksum after.
			Zlib.WriteByte(0x78); Zlib.WriteByte(0x01);
			// Disposing the deflater flushes its last block, so it must close before the Adler-32
			// is appended; leaveOpen keeps Zlib usable afterwards.
			using (var Deflater = new DeflateStream(Zlib, CompressionMode.Compress, true)) Deflater.Write(Rows, 0, Rows.Length);
			uint A = 1, B = 0;
			// Adler-32 of the uncompressed rows, both sums taken modulo 65521, stored big-endian
			// as B then A.
			foreach (byte V in Rows) { A = (A + V) % 65521; B = (B + A) % 65521; }
			Zlib.Write(BigEndian((int)(B << 16 | A)), 0, 4);
			var Header = new MemoryStream();
			Header.Write(BigEndian(This->Width), 0, 4);
			Header.Write(BigEndian(This->Height), 0, 4);
			// Bit depth 16, colour type 0, then compression, filter and interlace all 0.
			Header.Write(new byte[] { 16, 0, 0, 0, 0 }, 0, 5);
			try {
				// FileMode.Create truncates an existing file.
				using (var File = new FileStream(PathName, FileMode.Create)) {
					File.Write(PngSignature, 0, 8);
					WriteChunk(File, "IHDR", Header.ToArray());
					WriteChunk(File, "IDAT", Zlib.ToArray());
					WriteChunk(File, "IEND", new byte[0]);
				}
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Image::Write", "Cannot write the file " + PathName);
			}
		}

		static void WriteChunk(Stream File, string Name, byte[] Data) {
			byte[] Tag = System.Text.Encoding.ASCII.GetBytes(Name);
			File.Write(BigEndian(Data.Length), 0, 4);
			File.Write(Tag, 0, 4);
			File.Write(Data, 0, Data.Length);
			// The CRC covers name and data, not the length, and is inverted at the end.
			uint Crc = 0xffffffff;
			foreach (byte V in Tag) Crc = CrcStep(Crc, V);
			foreach (byte V in Data) Crc = CrcStep(Crc, V);
			File.Write(BigEndian((int)~Crc), 0, 4);
		}

		static uint CrcStep(uint Crc, byte V) {
			Crc ^= V;
			// Bitwise CRC-32 with the reflected polynomial used by PNG.
			for (int k = 0; k < 8; k++) Crc = (Crc & 1) != 0 ? 0xedb88320 ^ (Crc >> 1) : Crc >> 1;
			return Crc;
		}

		/// <summary>
		/// Big-endian 32-bit read; values of 2^31 or more come out negative.
		/// </summary>
		static int BigEndian(byte[] Data, int At) => Data[At] << 24 | Data[At + 1] << 16 | Data[At + 2] << 8 | Data[At + 3];

		static byte[] BigEndian(int V) => new[] { (byte)(V >> 24), (byte)(V >> 16), (byte)(V >> 8), (byte)V };
	}
}
