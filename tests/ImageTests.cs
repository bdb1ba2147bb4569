using System;
using System.Drawing;
using System.IO;
using miriRexNET;
using Xunit;

public class ImageTests
{
	static string TempFile(string Extension) => System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + Extension);

	/// <summary>
	/// Each value tells its place: 20 X + Y, or 1000 X + Y for Gray16, so (5, 2) holds 5002.
	/// </summary>
	static miriRexNET.Image Ramp(PixelTypes Type, int Width, int Height)
	{
		var I = new miriRexNET.Image();
		I.Set(Width, Height, Type, IntPtr.Zero, 0, 0);
		for (int Y = 0; Y < Height; Y++)
			for (int X = 0; X < Width; X++)
				if (Type == PixelTypes.Gray16) I.PixelGray16(X, Y, (short)(X * 1000 + Y));
				else I.PixelGray(X, Y, (byte)(X * 20 + Y));
		return I;
	}

	[Theory]
	[InlineData(".bmp")]
	[InlineData(".png")]
	public void GrayImageWrittenAndReadBackKeepsItsPixels(string Extension)
	{
		string File = TempFile(Extension);
		using (var I = Ramp(PixelTypes.Gray, 7, 5))
		using (var J = Ramp(PixelTypes.Gray, 14, 10))
		{
			J.Window(3, 2, 7, 5);                                                    // the file replaces the whole image, not this window
			I.Write(File);
			J.Read(File, PixelTypes.Undefined);
			Assert.Equal(PixelTypes.Gray, J.Type);
			Assert.Equal(7, J.StoreWidth);
			Assert.Equal(7, J.Width);
			Assert.Equal(5, J.Height);
			for (int Y = 0; Y < 5; Y++)
				for (int X = 0; X < 7; X++)
					Assert.Equal(I.PixelGray(X, Y), J.PixelGray(X, Y));
		}
	}

	[Fact]
	public void Gray16ImageWrittenAndReadBackKeepsItsPixels()
	{
		string File = TempFile(".png");
		using (var I = Ramp(PixelTypes.Gray16, 6, 3))
		using (var J = new miriRexNET.Image())
		{
			I.Write(File);
			J.Read(File, PixelTypes.Undefined);
			Assert.Equal(PixelTypes.Gray16, J.Type);
			// The cast to ushort reads the 16-bit value without sign.
			Assert.Equal(5002, (int)(ushort)J.PixelGray16(5, 2));
			Assert.Equal(1001, (int)(ushort)J.PixelGray16(1, 1));
		}
	}

	[Fact]
	public void ColorFileReadAsGrayTakesTheRgbLumaRule()
	{
		string File = TempFile(".png");
		using (var B = new Bitmap(2, 1, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
		{
			B.SetPixel(0, 0, Color.FromArgb(200, 40, 100));
			B.SetPixel(1, 0, Color.FromArgb(10, 20, 30));
			B.Save(File, System.Drawing.Imaging.ImageFormat.Png);
		}
		using (var I = new miriRexNET.Image())
		{
			I.Read(File, PixelTypes.Undefined);
			Assert.Equal(PixelTypes.Rgb, I.Type);
			Status.RgbLumaDefault = ColorComponents.Value_HSV;
			I.Read(File, PixelTypes.Gray);
			// Value takes the largest component of (200, 40, 100).
			Assert.Equal(200, I.PixelGray(0, 0));
			Status.RgbLumaDefault = ColorComponents.Lightness_HLS;
			I.Read(File, PixelTypes.Gray);
			// Lightness takes (max + min) / 2 = (200 + 40) / 2.
			Assert.Equal(120, I.PixelGray(0, 0));
			Status.RgbLumaDefault = ColorComponents.Value_HSV;
		}
	}

	[Fact]
	public void GrayConvertsToBinaryAtMidLevel()
	{
		string File = TempFile(".bmp");
		using (var I = Ramp(PixelTypes.Gray, 8, 1))
		using (var J = new miriRexNET.Image())
		{
			I.Write(File);
			J.Read(File, PixelTypes.Gray1);
			Assert.Equal(PixelTypes.Gray1, J.Type);
			Assert.False(J.PixelGray1(6, 0));                                  // 120
			Assert.True(J.PixelGray1(7, 0));                                   // 140
		}
	}

	[Fact]
	public void MissingFileSetsTheErrorStatusAndThrowsWhenAsked()
	{
		string File = TempFile(".bmp");
		using (var I = new miriRexNET.Image())
		{
			Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
			// The status is cleared first, so a code left by an earlier call cannot pass the
			// check.
			Status.Error = ErrorCodes.NoError;
			I.Read(File, PixelTypes.Gray);
			Assert.Equal(ErrorCodes.CannotOpen, Status.Error);
			Assert.Contains(File, Status.AsciiError);
			Assert.Equal("Image::Read", Status.UnicodeFunction);
			Status.ErrorBehavior(PredefinedBehaviors.ThrowIt);
			Assert.ThrowsAny<Exception>(() => I.Read(File, PixelTypes.Gray));
			Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
		}
	}

	[Fact]
	public void UnsupportedTypeCannotBeWritten()
	{
		using (var I = new miriRexNET.Image())
		{
			Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
			I.Set(4, 4, PixelTypes.Float, IntPtr.Zero, 0, 0);
			I.Write(TempFile(".bmp"));
			Assert.Equal(ErrorCodes.UnsupportedType, Status.Error);
		}
	}

	[Fact]
	public void WindowRestrictsPixelAccessAndIsClipped()
	{
		using (var I = Ramp(PixelTypes.Gray, 10, 8))
		{
			// The width of 20 is clipped to 10 − 2 = 8, making the area 8 · 2 = 16. Pixel (0, 0)
			// is stored pixel (2, 3).
			Assert.True(I.Window(2, 3, 20, 2));
			Assert.True(I.HasWindow);
			Assert.Equal(8, I.Width);
			Assert.Equal(2, I.Height);
			Assert.Equal(10, I.StoreWidth);
			Assert.Equal(16, I.Area);
			Assert.Equal(2 * 20 + 3, I.PixelGray(0, 0));
			// A window starting past the right border is refused.
			Assert.False(I.Window(12, 0, 3, 3));
			I.Window();
			Assert.False(I.HasWindow);
			Assert.Equal(0, I.Pitch % 4);
		}
	}

	[Fact]
	public void ToImageGivesAGrayBitmapOfTheSamePixels()
	{
		using (var I = Ramp(PixelTypes.Gray, 5, 4))
		using (var B = I.ToImage())
			Assert.Equal(Color.FromArgb(3 * 20 + 2, 3 * 20 + 2, 3 * 20 + 2).ToArgb(), B.GetPixel(3, 2).ToArgb());
	}

	[Fact]
	public void WindowHandleIsHitAndDragged()
	{
		using (var I = Ramp(PixelTypes.Gray, 40, 30))
		{
			Graph.Zoom = 1;
			Graph.Offset();
			I.Window(10, 10, 10, 10);
			// The window spans 10..20, so (20, 20) is its lower right corner. Dragging it to (25,
			// 28) gives 15 × 18.
			Assert.Equal(DraggingHandles.SEHandle, I.HitHandle(20, 20));
			I.Drag(25, 28);
			Assert.Equal(15, I.Width);
			Assert.Equal(18, I.Height);
			Assert.Equal(DraggingHandles.AllHandle, I.HitHandle(17, 17));
			// Dragging from (17, 17) to (15, 17) shifts the window by (−2, 0).
			I.Drag(15, 17);
			Assert.Equal(8, I.X);
			Assert.Equal(10, I.Y);
			Assert.Equal(DraggingHandles.NoHandle, I.HitHandle(2, 2));
		}
	}
}
