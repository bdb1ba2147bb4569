/*
 * Wraps a native image pyramid, held as a raw pointer in This. Build fills the levels from a
 * source image, and NumLevels then reports how many levels there are. Bitmap fetches one level and
 * copies it into a caller image, so the caller never holds the pyramid's own level pointer. The
 * static members (doubling, halving, per-tile statistics and tile windows) work on images alone.
 * Construction, GC.KeepAlive and disposal follow the same pattern as Geometry.
 */
namespace miriRexNET
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.ComponentModel;
	using miriRex;
	[Description("A set of stacked images of decreasing resolution")]
	public unsafe partial class Pyramid : IDisposable
	{
		public miriRex.Pyramid* This;
		public bool Allocated;

		#region Construction
		[Description("Creates a void Pyramid object")]
		public Pyramid()
		{
			Allocated = true;
			This = miriRex.Pyramid.Create();
			GC.KeepAlive(this);
		}

		[Description("Initializing constructor (reserved)")]
		public Pyramid(miriRex.Pyramid* This)
		{
			Allocated = false;
			this.This = This;
		}
		#endregion
		#region Operations
		[Description("Create the pyramid from the high-resolution image")]
		public void Build(Image Src, int MinSize, int MaxLevels, bool BaseApart, bool Dyadic)
		{
			// All sizing and mode arguments go to the native build without any checks on this
			// side.
			miriRex.Pyramid.Build(This, Src.This, MinSize, MaxLevels, BaseApart, Dyadic);
			GC.KeepAlive(this);
		}

		[Description("Total number of levels in the pyramid")]
		public int NumLevels
		{
			get
			{
				// Read straight from the native struct each time, so it follows the most recent
				// Build.
				unsafe { return This->NumLevels; }
			}
		}

		[Description("Get the image at a given level, or the original base image")]
		public void Bitmap(Image Src, int Level, Image Dst)
		{
			unsafe
			{
				// The level pointer stays owned by the pyramid; only its pixels reach Dst through
				// PlainCopy with AnyDepth, so later Build calls leave Dst unchanged.
				miriRex.Image* Bitmap = miriRex.Pyramid.Bitmap(This, Src.This, Level);
				miriRex.Image.PlainCopy(Bitmap, Dst.This, miriRex.PixelTypes.AnyDepth);
			}
			GC.KeepAlive(this);
		}

		[Description("Get the image at a given level")]
		public void Bitmap(int Level, Image Dst)
		{
			unsafe
			{
				// Level is forwarded unchecked, and Dst receives a copy in the same way as in the
				// overload above.
				miriRex.Image* Bitmap = miriRex.Pyramid.Bitmap(This, Level);
				miriRex.Image.PlainCopy(Bitmap, Dst.This, miriRex.PixelTypes.AnyDepth);
			}
			GC.KeepAlive(this);
		}

		[Description("Double the image resolution, with bilinear resampling")]
		public static void Double(Image Src, Image Dst)
		{
			miriRex.Pyramid.Double(Src.This, Dst.This);
		}

		[Description("Halve the image resolution, with averaging (binning)")]
		public static void Halve(Image Src, Image Dst, bool Dyadic)
		{
			// Dyadic is forwarded the same way it is in Build.
			miriRex.Pyramid.Halve(Src.This, Dst.This, Dyadic);
		}

		[Description(" computes the average gray level, per tile ")]
		public static void TileMean(int TileSize, Image Src, Image Dst, bool PartialTiles)
		{
			miriRex.Pyramid.TileMean(TileSize, Src.This, Dst.This, PartialTiles);
		}

		[Description("Computes the average of the minimum and maximum gray level, per tile")]
		public static void TileMidRange(int TileSize, Image Src, Image Dst, bool PartialTiles)
		{
			miriRex.Pyramid.TileMidRange(TileSize, Src.This, Dst.This, PartialTiles);
		}

		[Description("Computes the standard deviation of gray levels, per tile")]
		public static void TileDeviation(int TileSize, Image Src, Image Dst, bool PartialTiles)
		{
			miriRex.Pyramid.TileDeviation(TileSize, Src.This, Dst.This, PartialTiles);
		}

		[Description("Computes the difference of the minimum and maximum gray level")]
		public static void TileRange(int TileSize, Image Src, Image Dst, bool PartialTiles)
		{
			miriRex.Pyramid.TileRange(TileSize, Src.This, Dst.This, PartialTiles);
		}

		[Description("Sets the Window of an image to correspond to the tile at column i and row j")]
		public static bool TileWindow(int TileSize, int I, int J, Image Dst)
		{
			return miriRex.Pyramid.TileWindow(TileSize, I, J, Dst.This);
		}

		[Description("Draw the images of all levels")]
		public void Draw(bool Overlapped)
		{
			miriRex.Pyramid.Draw(This, Overlapped);
			GC.KeepAlive(this);
		}

		[Description("Draw the images of all levels")]
		public void Draw(Image Src, bool Overlapped)
		{
			// Unlike the overload above, this one also passes Src's native pointer to the native
			// draw.
			miriRex.Pyramid.Draw(This, Src.This, Overlapped);
			GC.KeepAlive(this);
		}
		#endregion
		#region Destruction
		private void Release()
		{
			Destroy();
		}

		protected virtual void Dispose(bool Disposing)
		{
			// Disposing is ignored, so both paths run the same Destroy.
			Destroy();
		}

		public void Dispose()
		{
			Dispose(true);
			// SuppressFinalize follows Destroy, and a second call runs Destroy again, because
			// nothing here guards against it.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		#endregion
	};
}
