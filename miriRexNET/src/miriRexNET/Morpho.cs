/*
 * Wraps a native miriRex.Morpho structuring element for .NET callers. An instance either allocates
 * and owns its native object or borrows a pointer passed in; Set and the shape methods configure
 * the element, and the instance filters then apply it to a source image and write a destination
 * image. The static members need no structuring element and pass Image, Blobs or Path pointers
 * straight to Module1. Every instance method that calls Module1 follows the call with
 * GC.KeepAlive, so the finalizer cannot release the native object while a call that uses it is
 * still running.
 */
using System;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using miriRex;
using System.Runtime.InteropServices;

namespace miriRexNET
{
    [Description("Support for the morphological filters")]
    public unsafe class Morpho : IDisposable
    {

#pragma warning disable 109
        /// <summary>
        /// Native object that the instance members act on. The new modifier hides no inherited
        /// member, hence the disabled warning 109.
        /// </summary>
        new public miriRex.Morpho* This;
        /// <summary>
        /// True only when the parameterless constructor allocated the native object; only then does
        /// Release delete it.
        /// </summary>
        new public bool Allocated;
#pragma warning restore 109

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization. It
        /// releases through the same path.
        /// </summary>
        ~Morpho()
        {
            Dispose(false);
        }

        [Description("Finalizer")]
        private void Release()
		{
			if (Allocated == true)
            {
                // The object is deleted directly, with no separate call on any of its members
                // first.
                Module1.delete(This);
            }
            // This is cleared for borrowed pointers too, so a disposed wrapper no longer refers to
            // the native object.
            This = null;
		}

        [Description("Creates a void Morpho object")]
        public Morpho()
        {
            Allocated = true;
            // Raw block the size of the native struct; the pointer that Module1.akk returns for it
            // becomes This.
            miriRex.Morpho* Memory = (miriRex.Morpho*)Module1.@new((uint)sizeof(miriRex.Morpho));
            try
            {
                // A null allocation leaves This null instead of passing null to Module1.akk.
                This = Memory != null ? Module1.akk(Memory) : null;
            }
            catch
            {
                // If the call on the fresh block throws, the block is deleted before rethrowing,
                // so it does not leak.
                Module1.delete(Memory);
                throw;
            }
            GC.KeepAlive(this);
        }
        
        [Description("Initializing constructor (reserved)")]
        public Morpho(miriRex.Morpho* This)
        {
            // Borrowed pointer: Release clears it but does not delete it, and the owner must keep
            // it valid while this wrapper is used.
            Allocated = false;
            this.This = This;
        }
        
        [Description("Sets the size and shape of the structuring element")]
        public void Set(int Width, int Height, int Diagonal)
        {
            // The Width, Height and Diagonal properties below read the native fields directly, so
            // after this call they report what those fields hold.
            Module1.akl(This, Width, Height, Diagonal);
            GC.KeepAlive(this);
        }
        
        [Description("Defines a rectangular structuring element of the given size")]
        public void Box(int Width, int Height)
        {
            Module1.akm(This, Width, Height);
            GC.KeepAlive(this);
        }

        [Description("Defines a square structuring element of the given size")]
        public void Square(int Size)
        {
            Module1.akn(This, Size);
            GC.KeepAlive(this);
        }
        
        [Description("Defines a regular octagonal structuring element of the given size")]
        public void Octagon(int Size)
        {
            Module1.ako(This, Size);
            GC.KeepAlive(this);
        }
        
        [Description("Defines a diamond structuring element, i.e. a rotated square")]
        public void Diamond(int Size)
        {
            Module1.akp(This, Size);
            GC.KeepAlive(this);
        }
        
        [Description("Defines an horizontal structuring element of the given width")]
        public void Horizontal(int Width)
        {
            Module1.akq(This, Width);
            GC.KeepAlive(this);
        }
        
        [Description("Defines a vertical structuring element of the given height")]
        public void Vertical(int Height)
        {
            Module1.akr(This, Height);
            GC.KeepAlive(this);
        }

        [Description("Number of pixels, horizontally")]
        public int Width
        {
            get
            {
                // No managed copy exists; each read goes to the native struct.
                return This->Width;
            }
        }
        [Description("Number of pixels, vertically")]
        public int Height
        {
            get
            {
                return This->Height;
            } 
        }
        [Description("Number of corner pixel rows to be removed")]
        public int Diagonal
        {
            get
            {
                // Read like Width and Height, straight from the native field.
                return This->Diagonal;
            }
        }
        
        [Description("Replaces every pixel of the image by the largest value in a sliding neighborhood called the structuring element; " +
            "this filter enlarges the light features")]
        public void Dilate(Image Src, Image Dst)
        {
            // This filter and the instance filters below all use the element configured by the
            // last shape call on this object.
            Module1.aks(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }
        
        [Description("Replaces every pixel of the image by the smallest value in a sliding neighborhood called the structuring element; " +
            "this filter enlarges the dark features ")]
        public void Erode(Image Src, Image Dst)
        {
            Module1.akt(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }
        
        [Description("An erosion followed by a dilation with the same structuring element; " +
            "this filter connects the dark features")]
        public void Open(Image Src, Image Dst)
        {
            Module1.aku(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }
        
        [Description("A dilation followed by an erosion with the same structuring element; " +
            "this filter connects the light features")]
        public void Close(Image Src, Image Dst)
        {
            Module1.akv(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }
        
        [Description("White top-hat morphological filter; " +
            "detects the light features that fit in the structuring element shape")]
        public void WhiteHat(Image Src, Image Dst, bool Binarize)
        {
            // Binarize is forwarded unchanged after the images; the black top-hat below takes it
            // in the same position.
            Module1.akw(This, Src.This, Dst.This, Binarize);
            GC.KeepAlive(this);
        }
        
        [Description("Black top-hat morphological filter; " +
            "detects the dark features that fit in the structuring element shape")]
        public void BlackHat(Image Src, Image Dst, bool Binarize)
        {
            Module1.akx(This, Src.This, Dst.This, Binarize);
            GC.KeepAlive(this);
        }
        
        [Description("The difference between the source, dilated or eroded image, " +
            "used as an edge detection filter")]
        public void Gradient(Image Src, Image Dst, GradientTypes Type)
        {
            // GradientTypes is cast by its underlying value to the native enum, so the two enums
            // must keep matching numeric values.
            Module1.aky(This, Src.This, Dst.This, (miriRex.GradientTypes)Type);
            GC.KeepAlive(this);
        }
        
        [Description("The average of the dilated and the eroded image, " +
            "used as a smoothing filter")]
        public void MidRange(Image Src, Image Dst)
        {
            Module1.akz(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }
        
        [Description("The average of the closed and the opened image, " +
            "used as a smoothing filter")]
        public void PseudoMedian(Image Src, Image Dst)
        {
            Module1.ala(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }
        
        [Description("The difference of the closed and the opened image, " +
            "used as a contrast assessment filter")]
        public void Contrast(Image Src, Image Dst)
        {
            Module1.alb(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }

        [Description("Median filter, for edge-preserving denoising")]
        public void Median(Image Src, Image Dst)
        {
            Module1.alc(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }

        [Description("Rank filter for robust feature detection")]
        public void Rank(double Percent, Image Src, Image Dst)
        {
            // Percent is passed before the images, unlike the other instance filters.
            Module1.ald(This, Percent, Src.This, Dst.This);
            GC.KeepAlive(this);
        }

        [Description("Morphological thinning of a binary image (only black & white pixels)")]
        public static int BinaryThin(Image Src, Image Dst, int MaxLayers, bool KeepEnds)
        {
            // The integer from the native call is returned unchanged; BinaryThick below does the
            // same.
            return Module1.ale(Src.This, Dst.This, MaxLayers, KeepEnds);
        }

        [Description("Morphological thickening of a binary image (black & white pixels), " +
            "i.e. thinning of the background")]
        public static int BinaryThick(Image Src, Image Dst, int MaxLayers, bool KeepEnds)
        {
            return Module1.alf(Src.This, Dst.This, MaxLayers, KeepEnds);
        }
        
        [Description("Isophotes are connected curves joining pixels at the same gray-level")]
        public static void Isophotes(int Level, int Step, bool Connexity8, Image Src, Image Dst)
        {
            Module1.alg(Level, Step, Connexity8, Src.This, Dst.This);
        }

        [Description("Morphological watershed, segments a gradient image, growing regions from local minima")]
        public static int Watershed(bool Connexity8, Image Grd, Blobs Dst, int Noise)
        {
            // All three Watershed overloads call Module1.alh, chosen by argument types: this one
            // writes to a Blobs object, the next to an Image with a source image and Average, and
            // the third to an Image with Binarize. Each returns the native result unchanged.
            return Module1.alh(Connexity8, Grd.This, Dst.This, Noise);
        }

        [Description("Morphological watershed, segments a gradient image, growing regions from local minima")]
        public static int Watershed(bool Connexity8, Image Grd, Image Src, Image Dst, int Noise, bool Average)
        {
            return Module1.alh(Connexity8, Grd.This, Src.This, Dst.This, Noise, Average);
        }

        [Description("Morphological watershed, segments a gradient image, growing regions from local minima")]
        public static int Watershed(bool Connexity8, Image Grd, Image Dst, int Noise, bool Binarize)
        {
            return Module1.alh(Connexity8, Grd.This, Dst.This, Noise, Binarize);
        }

        [Description("Detects the (strongest) regional maxima, i.e. the pixels or plateaus brighter than all their neigbors")]
        public static void RegionalMaxima(int MinGray, int MaxCount, Image Src, Path Dst, bool Connexity8)
        {
            // MinGray and MaxCount come first; the results are written to a Path object, not an
            // image.
            Module1.ali(MinGray, MaxCount, Src.This, Dst.This, Connexity8);
        }
        
        [Description("Detects the (weakest) regional minima, i.e. the pixels or plateaus darker than all their neigbors")]
        public static void RegionalMinima(int MaxGray, int MaxCount, Image Src, Path Dst, bool Connexity8)
        {
            // Mirrors RegionalMaxima, with MaxGray in place of MinGray.
            Module1.alj(MaxGray, MaxCount, Src.This, Dst.This, Connexity8);
        }

        [Description("Segment in uniform regions using a graph-based method")]
        public static void GraphSegment(Image Src, Image Dst, int Filter, double Step, int MinArea, bool Connexity8)
        {
            // Parameters follow the images here, in the native order: filter, step, minimum area,
            // connexity.
            Module1.alk(Src.This, Dst.This, Filter, Step, MinArea, Connexity8);
        }

        [Description("Replace all pixels in regions by their average value")]
        public static void AverageRegions(Image Msk, Image Src, Image Dst)
        {
            // Msk is passed first, ahead of the source and destination.
            Module1.all(Msk.This, Src.This, Dst.This);
        }

        [Description("Topological or Euclidean distance map to the black or to the white pixels; " +
            "distances are limited to 255")]
        public static void Distance(Image Src, Image Dst, bool Above, bool Euclidean, bool Connexity8, bool Large)
        {
            // The four flags are forwarded in the order Above, Euclidean, Connexity8, Large, after
            // the images.
            Module1.alm(Src.This, Dst.This, Above, Euclidean, Connexity8, Large);
        }

        [Description("Erase the pixels with hight connexity")]
        public static void KillConnect(int MinNeighbors, int MaxNeighbors, Image Src, Image Dst)
        {
            // The neighbor bounds come before the images.
            Module1.aln(MinNeighbors, MaxNeighbors, Src.This, Dst.This);
        }

        public void Dispose()
        {
            Dispose(true);
            // Since Release has already run, finalization is suppressed so the finalizer does not
            // release the object a second time.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
        {
			// The Disposing flag is not consulted, so the finalizer and Dispose release the native
			// object in exactly the same way.
			Release();
		}
    }
}
