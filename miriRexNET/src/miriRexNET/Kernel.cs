/*
 * Wraps a native miriRex.Kernel convolution object for .NET callers. An instance either allocates
 * and owns its native kernel or borrows a pointer passed in, and its instance members read or
 * change that kernel's size, coefficients, clipping rule and offset before Convolve applies it to
 * an image. The static filters need no kernel instance: each hands the native pointers of the
 * source and destination Image objects, with any parameters, straight to a routine in Module1.
 * Instance calls into Module1 are followed by GC.KeepAlive. Disposal frees the native object only
 * when this wrapper allocated it, and always clears the pointer afterwards.
 */
using System;
using System.Runtime.InteropServices;
using miriRex;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace miriRexNET
{
    [Description("The Kernel class handles convolutions filters, i.e. linear combinations of image values " +
        "in a small sliding neighborhood. A convolution is characterized by a small array of multiplicative " +
        "coefficients, or convolution weights. A number of predefined convolutions kernels, " +
        "implementing classical filters, are available")]
    public unsafe class Kernel : IDisposable
    {
#pragma warning disable 109
        /// <summary>
        /// Native object that every instance member acts on; it is public so other wrappers can
        /// pass it along. The new modifier hides no inherited member, which is why warning 109 is
        /// turned off around these two fields.
        /// </summary>
        new public miriRex.Kernel* This;
        /// <summary>
        /// True only when the parameterless constructor allocated the native object. Release frees
        /// the object only in that case, so a pointer given to the other constructor stays owned by
        /// whoever supplied it.
        /// </summary>
        new public bool Allocated;
#pragma warning restore 109

        [Description("Finalizer")]
        private void Release()
		{
			// A borrowed pointer skips this block and is never freed here.
			if (Allocated == true)
            {
                miriRex.Kernel* ReleaseThis = This;
                // This is set to null at the end of every call, so a second release finds null
                // here and skips both native calls.
                if (ReleaseThis != null)
                {
                    // Module1.ajd is given the Window member while the object is still allocated,
                    // so this step has to come before the delete that follows.
                    Module1.ajd((CppAbiGeneratedStdAllocator0*)&(ReleaseThis->Window));
                    Module1.delete(ReleaseThis);
                }
            }
            // This is cleared for borrowed pointers too, so after disposal the wrapper no longer
            // refers to the native object.
            This = null;
		}

        [Description("Creates a void Kernel object")]
        public Kernel()
        {
            // Marks this wrapper as the owner, which is what lets Release free the object later.
            Allocated = true;
            // Raw block the size of the native struct; the pointer that Module1.ari returns for it
            // becomes This.
            miriRex.Kernel* Memory = (miriRex.Kernel*)Module1.@new((uint)sizeof(miriRex.Kernel));
            try
            {
                // If the allocation returned null, This stays null and Module1.ari is never called
                // with a null block.
                This = Memory != null ? Module1.ari(Memory) : null;
            }
            catch
            {
                // If the call on the fresh block throws, the block is deleted before the exception
                // is rethrown, so it is not leaked.
                Module1.delete(Memory);
                throw;
            }
            GC.KeepAlive(this);
        }
        
        [Description("Initializing constructor (reserved)")]
        public Kernel(miriRex.Kernel* This)
        {
            // Borrowed pointer: Release will clear it but will not delete it.
            Allocated = false;
            this.This = This;
        }


        [Description("Image gradient magnitude, defined as the maximum of the horizontal and vertical derivatives ")]
        public static void Gradient(Image Src, Image Dst)
        {
            // This filter and the other static ones below use only the images' native pointers; no
            // Kernel instance is involved.
            Module1.arj(Src.This, Dst.This);
        }
        
        [Description("A variant of the gradient magnitude, defined as the sum of the horizontal and vertical derivatives")]
        public static void GradientSum(Image Src, Image Dst, GrayClipping Clip)
        {
            // Clip is cast by its underlying value to the native enum, so the managed GrayClipping
            // members must keep the same numeric values as the native ones. The same applies to
            // every Clip argument in this class.
            Module1.ark(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Horizontal derivative, computed as the first order symmetric difference")]
        public static void GradientX(Image Src, Image Dst)
        {
            Module1.arl(Src.This, Dst.This);
        }
        
        [Description("Vertical derivative, computed as the first order symmetric difference")]
        public static void GradientY(Image Src, Image Dst)
        {
            Module1.arm(Src.This, Dst.This);
        }
        
        [Description("The classical Sobel magnitude filter, the maximum of horizontal and vertical Sobel derivatives")]
        public static void Sobel(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.arn(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("A variant of the Sobel magnitude filter, the sum of horizontal and vertical Sobel derivatives")]
        public static void SobelSum(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.aro(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Horizontal derivative combined with a vertical 1x3 lowpass (binomial) filter")]
        public static void SobelX(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.arp(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Vertical derivative combined with an horizontal 3x1 lowpass (binomial) filter")]
        public static void SobelY(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.arq(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("The classical Prewitt magnitude filter, the maximum of horizontal and vertical Prewitt derivatives")]
        public static void Prewitt(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.arr(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Prewitt magnitude filter, the sum of horizontal and vertical Prewitt derivatives")]
        public static void PrewittSum(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.ars(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Horizontal derivative combined with a vertical 1x3 lowpass (uniform) filter")]
        public static void PrewittX(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.art(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Vertical derivative combined with a vertical 1x3 lowpass (uniform) filter")]
        public static void PrewittY(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.aru(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Canny edge filter, modulus")]
        public static void Canny(Image Src, Image Dst, GradientTypes Type)
        {
            // GradientTypes is likewise cast by value to the native enum, so both enums must stay
            // aligned.
            Module1.arv(Src.This, Dst.This, (miriRex.GradientTypes)Type);
        }
        
        [Description("Canny edge filter, argument, scaled to the range [0..255]")]
        public static void CannyPhase(Image Src, Image Dst, GradientTypes Type, bool FullTurn)
        {
            // FullTurn is forwarded unchanged, after the gradient type.
            Module1.arw(Src.This, Dst.This, (miriRex.GradientTypes)Type, FullTurn);
        }
        
        [Description("Image gradient magnitude, defined as the correlation with a straight edge")]
        public static void CorrelatedGradient(Image Src, Image Dst)
        {
            Module1.arx(Src.This, Dst.This);
        }
        
        [Description("An 'activity' filter obtained by computing the standard deviation in a rectangular window " +
            "around every pixel; the computing time does not depend on the window size")]
        public static void BoxDeviation(int FilterWidth, int FilterHeight, Image Src, Image Dst)
        {
            // The window size comes before the images here, unlike the filters above, matching the
            // native argument order.
            Module1.ary(FilterWidth, FilterHeight, Src.This, Dst.This);
        }
        
        [Description("A low-pass filter that averages all 9 pixels around the kernel center")]
        public static void Smooth(Image Src, Image Dst)
        {
            Module1.arz(Src.This, Dst.This);
        }
        
        [Description("A low-pass filter that averages the 8 pixels around the kernel center")]
        public static void Smooth8(Image Src, Image Dst)
        {
            Module1.asa(Src.This, Dst.This);
        }
        
        [Description("The 3x3 binomial lowpass filter, an approximation of a Gaussian kernel with " +
            "a unit standard deviation")]
        public static void Binomial(Image Src, Image Dst)
        {
            Module1.asb(Src.This, Dst.This);
        }
        
        [Description("The 5x5 binomial lowpass filter, an approximation of a Gaussian kernel with standard " +
            "deviation 1.22")]
        public static void Binomial5(Image Src, Image Dst)
        {
            Module1.asc(Src.This, Dst.This);
        }
        
        [Description("The 7x7 binomial lowpass filter, an approximation of a Gaussian kernel with standard " +
            "deviation 1.5")]
        public static void Binomial7(Image Src, Image Dst)
        {
            Module1.asd(Src.This, Dst.This);
        }
        
        [Description("The 9x9 binomial lowpass filter, an approximation of a Gaussian kernel with " +
            "standard deviation 2")]
        public static void Binomial9(Image Src, Image Dst)
        {
            Module1.ase(Src.This, Dst.This);
        }
        
        [Description("A uniform filter obtained by averaging in a rectangular window around every pixel; " +
            "the computing time does not depend on the window size")]
        public static void BoxLowPass(int FilterWidth, int FilterHeight, Image Src, Image Dst)
        {
            Module1.asf(FilterWidth, FilterHeight, Src.This, Dst.This);
        }
        
        [Description("An approximation of the Gaussian filter of a desired size; " +
            "the computing time does not depend on the window size")]
        public static void GaussLowPass(int FilterWidth, int FilterHeight, Image Src, Image Dst)
        {
            Module1.asg(FilterWidth, FilterHeight, Src.This, Dst.This);
        }
        
        [Description("Fast bilateral filter approximation")]
        public static void Bilateral(int FilterSize, int GrayRange, Image Src, Image Dst)
        {
            // FilterSize and GrayRange are passed as given, ahead of the images.
            Module1.ash(FilterSize, GrayRange, Src.This, Dst.This);
        }
        
        [Description("A sharpening filter obtained by subtracting a 4-way Laplacian filter from the source image")]
        public static void Sharpen4(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.asi(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("A sharpening filter obtained by subtracting a 8-way Laplacian filter from the source image")]
        public static void Sharpen8(Image Src, Image Dst, GrayClipping Clip)
        {
            Module1.asj(Src.This, Dst.This, (miriRex.GrayClipping)Clip);
        }
        
        [Description("Lessens the blur by comparison to a further blurred image (unsharp masking)")]
        public static void Unsharp(double Strength, Image Src, Image Dst)
        {
            // Strength is forwarded as a double before the source and destination.
            Module1.ask(Strength, Src.This, Dst.This);
        }
        
        [Description("A high-pass filter obtained by averaging in a rectangular window around every pixel and " +
            "subtracting from the original image; the computing time does not depend on the window size")]
        public static void BoxHighPass(int FilterWidth, int FilterHeight, Image Src, Image Dst, GrayClipping Clip, double Gain)
        {
            // Gain goes last, after the clipping rule; swapping these arguments would not compile
            // because their types differ.
            Module1.asl(FilterWidth, FilterHeight, Src.This, Dst.This, (miriRex.GrayClipping)Clip, Gain);
        }
        
        [Description("The difference between the image and a Gauss-lowpass version of it")]
        public static void GaussHighPass(int FilterWidth, int FilterHeight, Image Src, Image Dst, GrayClipping Clip, double Gain)
        {
            Module1.asm(FilterWidth, FilterHeight, Src.This, Dst.This, (miriRex.GrayClipping)Clip, Gain);
        }
        
        [Description("Strength of the corners as defined by the Harris detector")]
        public static void Cornerness(int FilterSize, Image Src, Image Dst, bool Edges)
        {
            // The Edges flag is passed after the images, unlike the size, which comes first.
            Module1.asn(FilterSize, Src.This, Dst.This, Edges);
        }

        [Description("Number of pixels, horizontally")]
        public int Width
        {
            get
            {
                // Read directly from the native struct on every access; there is no managed copy,
                // so the value reflects the native kernel's current state.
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
        
        [Description("Adjusts the size of the convolution kernel")]
        public void Set(int Width, int Height)
        {
            // Resizing happens entirely in native code; Width and Height above then report
            // whatever the native fields hold.
            Module1.aso(This, Width, Height);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The setter writes through the pointer that Module1.asp returns for cell (X, Y); the
        /// getter below reads through the same pointer, so both address coefficients in the same
        /// way.
        /// </summary>
        [Description("Accesses the value of a given convolution coefficient")]
        public void Coefficient(int X, int Y, double Set)
        {
            *Module1.asp(This, X, Y) = Set;
            GC.KeepAlive(this);
        }
        
        [Description("Accesses the value of a given convolution coefficient")]
        public double Coefficient(int X, int Y)
        {
            // The value is copied out before KeepAlive, so the result no longer depends on the
            // native memory once returned.
            double result = *Module1.asp(This, X, Y);
            GC.KeepAlive(this);

            return result;
        }
        
        [Description("Value adjustment rule in case of underflow or overflow; one of Saturate, Absolute, Negative")]
        public GrayClipping Clip
        {
            set
            {
                // Stored straight into the native struct, with only the by-value enum cast in
                // between.
                This->Clip = (miriRex.GrayClipping)value;
            }
            get
            {
                return (GrayClipping)This->Clip;
            }
        }
        
        [Description("A global offset added to the convolution result")]
        public double Offset
        {
            set
            {
                // Offset also lives only in the native struct; the wrapper keeps no copy.
                This->Offset = value;
            }
            get
            {
                return This->Offset;
            }
        }
        
        [Description("Automatic rescaling of the kernel coefficients so that their sum equals the given gain constant")]
        public void Normalize(double Gain)
        {
            // The rescaling is done in native code on this kernel's coefficients in place.
            Module1.asq(This, Gain);
            GC.KeepAlive(this);
        }

        [Description("Applies a convolution to the image, using the user-defined kernel")]
        public void Convolve(Image Src, Image Dst)
        {
            // Passes this kernel's native pointer together with both images; the KeepAlive that
            // follows keeps the wrapper reachable until the native call returns.
            Module1.asr(This, Src.This, Dst.This);
            GC.KeepAlive(this);
        }

        public void Dispose()
        {
            Dispose(true);
            // Follows the standard dispose pattern, so a finalizer in a derived class will not run
            // a second release.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// The disposing flag is not consulted; release is the same whichever way this is
			// reached. MarshalAs U1 gives the bool a one-byte form in interop signatures.
			Release();
		}
    }
}
