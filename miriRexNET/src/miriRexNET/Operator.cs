/*
 * Wraps a native operator object and exposes pixel-wise and sample-wise arithmetic, logic,
 * comparison, thresholding, color and shading-correction routines over Image and Profile wrappers.
 * Each static method reads the native pointer from each wrapper's This field and casts managed
 * enums to their native counterparts by numeric value. It then forwards everything in a single
 * call to Module1, with no checks in between. Several overloads reuse another operation's native
 * call with rearranged arguments: subtracting a constant becomes adding its negation, and the
 * greater tests raise constants by one, swap operands, or swap the Black and White arguments.
 * Instance state is only a native pointer and an ownership flag, which together decide what
 * Dispose releases. GrayDepth exposes one static value shared by every caller.
 */
using System;
using System.Runtime.InteropServices;

namespace miriRexNET
{
	/// <summary>
	/// Every operation is static and none reads This, so callers never need an Operator instance to
	/// run them; an instance only allocates or borrows a native object and later releases it.
	/// </summary>
	[global::System.ComponentModel.Description("The Operator class defines arithmetic and logical operations that are performed pixel-by-pixel between images. For instance the sum of two images is an image where every pixel is the sum of the corresponding pixels in two source images. Instead of a source image, a constant value can also be used")]
	public class Operator : global::System.IDisposable
	{
		/// <summary>
		/// Public native pointer, so callers can read or replace it; it becomes null once the
		/// wrapper is released.
		/// </summary>
		public unsafe miriRex.Operator* This;
		/// <summary>
		/// True only when this wrapper allocated the native object itself; release deletes the
		/// pointer only in that case.
		/// </summary>
		public bool Allocated;

		/// <summary>
		/// Despite its name this is an ordinary private method, not a C# destructor; the class
		/// declares no ~Operator, so the native object is freed only through Dispose.
		/// </summary>
		[global::System.ComponentModel.Description("Finalizer")]
		private unsafe void Finalizer()
		{
			// A wrapper built around a caller-supplied pointer skips deletion, leaving that
			// object's lifetime with whoever supplied it.
			if ((this.Allocated)) { Module1.delete(this.This); }
			// The pointer is cleared in both ownership cases, but Allocated is not reset, so a
			// second release of an owning wrapper passes a null pointer to Module1.delete.
			this.This = null;
		}
		
		[global::System.ComponentModel.Description("Constructor")]
		public unsafe Operator ()
		{
			// Ownership is marked before allocation so that Dispose deletes the object created on
			// the next line.
			this.Allocated = true;
			// The raw result of Module1.@new is reinterpreted as an Operator pointer; nothing here
			// checks it for null.
			this.This = (miriRex.Operator*)Module1.@new(1);
			// Keeps the wrapper reachable until the pointer has been stored.
			System.GC.KeepAlive(this);
		}
		
		[global::System.ComponentModel.Description("Initializing constructor (reserved)")]
		public unsafe Operator(miriRex.Operator* This)
		{
		 	// Borrowed pointer: with Allocated false, Dispose only clears This, so the supplied
		 	// object must outlive this wrapper's use and be freed by its owner.
		 	this.Allocated = false;
			this.This = This;
		}

		[global::System.ComponentModel.Description("Pixel-by-pixel copy of a constant to an image")]
		public static unsafe void Copy(int Const, miriRexNET.Profile Dst)
		{
			// The wrapper adds no checks: a null Dst throws NullReferenceException when its This
			// field is read, before Module1 is reached, and nothing here compares sizes or pixel
			// types.
			Module1.xd(Const, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel copy of a constant to an image")]
		public static unsafe void Copy(miriRexNET.Image Src, miriRexNET.Image Dst, miriRexNET.PixelTypes DstType)
		{
			// The managed PixelTypes value is cast by number to the native enum, so both enums
			// must keep identical member values; the same rule holds for every enum cast in this
			// class.
			Module1.xd(Src.This, Dst.This, ((miriRex.PixelTypes)DstType));
		}

		[global::System.ComponentModel.Description("Pixel-by-pixel copy of a constant to an image")]
		public static unsafe void Copy(int Const, miriRexNET.Image Dst)
		{
			// Shares Module1.xd with the other two Copy overloads; C# overload resolution on the
			// argument types picks the native variant.
			Module1.xd(Const, Dst.This);
		}

		[global::System.ComponentModel.Description("Negative")]
		public static unsafe void Invert(miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			// Src and Dst are forwarded separately; whether they may be the same image is not
			// checked here.
			Module1.xe(Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel copy with color conversion")]
		public static unsafe void Convert(miriRexNET.Image Src, miriRexNET.Image Dst, miriRexNET.ColorComponents Component)
		{
			Module1.xf(Src.This, Dst.This, ((miriRex.ColorComponents)Component));
		}
		
		[global::System.ComponentModel.Description("Converts between the RGB and BGR image storage formats")]
		public static unsafe void RedBlueSwap(miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			Module1.xg(Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Perform a Bayer demosaicing of the grayscale input, yielding a true color output")]
		public static unsafe void DeBayer(miriRexNET.Image Src, miriRexNET.Image Dst, miriRexNET.BayerAlignments TopLeft, miriRexNET.BayerQualities Quality)
		{
			Module1.xh(Src.This, Dst.This, ((miriRex.BayerAlignments)TopLeft), ((miriRex.BayerQualities)Quality));
		}
		
		[global::System.ComponentModel.Description("Increases the lightness of all pixels of a color image to the maximum value, removing all shading")]
		public static unsafe void ColorsLighten(miriRexNET.Image Src, miriRexNET.Image Dst, int Black)
		{
			// Black is forwarded unchanged after both images.
			Module1.xi(Src.This, Dst.This, Black);
		}
		
		[global::System.ComponentModel.Description("Increases the saturation of all pixels of a color image to the maximum value")]
		public static unsafe void ColorsSaturate(miriRexNET.Image Src, miriRexNET.Image Dst, int Black)
		{
			Module1.xj(Src.This, Dst.This, Black);
		}
		
		[global::System.ComponentModel.Description("Changes the hue of all pixels of a color image")]
		public static unsafe void ColorsHueSet(int Hue, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			// Hue comes before the images here, while Black in ColorsLighten and ColorsSaturate
			// follows them; each wrapper keeps its native call's own argument order.
			Module1.xk(Hue, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample addition, profile plus profile")]
		public static unsafe void Add(miriRexNET.Profile Src, miriRexNET.Profile SrcB, miriRexNET.Profile Dst)
		{
			Module1.xl(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample addition, constant plus profile")]
		public static unsafe void Add(int Const, miriRexNET.Profile Src, miriRexNET.Profile Dst)
		{
			// The constant-first form shares Module1.xl with profile plus profile; two Subtract
			// overloads below also reuse it with a negated constant.
			Module1.xl(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel addition, image plus image")]
		public static unsafe void Add(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			// Only the image forms take a GrayClipping mode, cast by value and passed last.
			Module1.xl(Src.This, SrcB.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel addition, constant plus image")]
		public static unsafe void Add(int Const, miriRexNET.Image Src, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			Module1.xl(Const, Src.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel subtraction, constant minus image")]
		public static unsafe void Subtract(miriRexNET.Profile Src, miriRexNET.Profile SrcB, miriRexNET.Profile Dst)
		{
			// Src is passed first and SrcB second, matching the parameter order.
			Module1.fz(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample subtraction, profile minus profile")]
		public static unsafe void Subtract(miriRexNET.Profile Src, int Const, miriRexNET.Profile Dst)
		{
			// Profile minus constant reuses addition with the constant negated: Subtract(p, 5, d)
			// issues Module1.xl(-5, p, d), exactly the call Add(-5, p, d) makes. In the default
			// unchecked context, int.MinValue negates to itself.
			Module1.xl(-Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample subtraction, profile minus constant")]
		public static unsafe void Subtract(int Const, miriRexNET.Profile Src, miriRexNET.Profile Dst)
		{
			// Only the constant-first and two-profile subtractions reach Module1.fz; the
			// constant-last form goes through addition.
			Module1.fz(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample subtraction, constant minus profile")]
		public static unsafe void Subtract(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			Module1.fz(Src.This, SrcB.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel subtraction, image minus constant")]
		public static unsafe void Subtract(miriRexNET.Image Src, int Const, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			// Same negation with clipping: Subtract(img, 20, d, c) calls Module1.xl(-20, img, d,
			// c), identical to Add(-20, img, d, c), so its clipping is whatever that addition call
			// applies.
			Module1.xl(-Const, Src.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel subtraction, constant minus image")]
		public static unsafe void Subtract(int Const, miriRexNET.Image Src, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			// Constant first, then the image, then the clipping mode, as in the two-image form.
			Module1.fz(Const, Src.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample multiplication, profile times profile")]
		public static unsafe void Multiply(miriRexNET.Profile Src, miriRexNET.Profile SrcB, miriRexNET.Profile Dst)
		{
			Module1.xm(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample multiplication, constant times profile")]
		public static unsafe void Multiply(double Const, miriRexNET.Profile Src, miriRexNET.Profile Dst)
		{
			// Multiply and Divide take the constant as double, unlike the int constants of Add,
			// Subtract, Maximize and Minimize, so a factor such as 0.5 reaches Module1.xm without
			// rounding.
			Module1.xm(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel multiplication, image times image")]
		public static unsafe void Multiply(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			Module1.xm(Src.This, SrcB.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel multiplication, constant times image")]
		public static unsafe void Multiply(double Const, miriRexNET.Image Src, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			Module1.xm(Const, Src.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel division, constant over image")]
		public static unsafe void Divide(miriRexNET.Profile Src, miriRexNET.Profile SrcB, miriRexNET.Profile Dst)
		{
			Module1.xn(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample division, profile over profile")]
		public static unsafe void Divide(miriRexNET.Profile Src, double Const, miriRexNET.Profile Dst)
		{
			// Both constant overloads of Divide call Module1.xn; only the position of Const, after
			// or before Src, selects between the native overloads.
			Module1.xn(Src.This, Const, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample division, profile over constant")]
		public static unsafe void Divide(double Const, miriRexNET.Profile Src, miriRexNET.Profile Dst)
		{
			Module1.xn(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample division, constant over profile")]
		public static unsafe void Divide(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			Module1.xn(Src.This, SrcB.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel division, image over constant")]
		public static unsafe void Divide(miriRexNET.Image Src, double Const, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			// Const sits between the two images here, which picks a different xn overload than the
			// constant-first form below.
			Module1.xn(Src.This, Const, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel division, constant over image")]
		public static unsafe void Divide(double Const, miriRexNET.Image Src, miriRexNET.Image Dst, miriRexNET.GrayClipping Clip)
		{
			Module1.xn(Const, Src.This, Dst.This, ((miriRex.GrayClipping)Clip));
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample largest value, maximum of two images")]
		public static unsafe void Maximize(miriRexNET.Profile Src, miriRexNET.Profile SrcB, miriRexNET.Profile Dst)
		{
			Module1.xo(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample largest value, maximum of constant and profile")]
		public static unsafe void Maximize(int Const, miriRexNET.Profile Src, miriRexNET.Profile Dst)
		{
			// Maximize and Minimize take int constants and have no clipping argument in any form.
			Module1.xo(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel largest value, maximum of two images")]
		public static unsafe void Maximize(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst)
		{
			Module1.xo(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel largest value, maximum of constant and image")]
		public static unsafe void Maximize(int Const, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			Module1.xo(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample smallest value, minimum of two images")]
		public static unsafe void Minimize(miriRexNET.Profile Src, miriRexNET.Profile SrcB, miriRexNET.Profile Dst)
		{
			Module1.xp(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Sample-by-sample smallest value, minimum of constant and profile")]
		public static unsafe void Minimize(int Const, miriRexNET.Profile Src, miriRexNET.Profile Dst)
		{
			Module1.xp(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel smallest value, minimum of two images")]
		public static unsafe void Minimize(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst)
		{
			Module1.xp(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel smallest value, minimum of constant and image")]
		public static unsafe void Minimize(int Const, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			Module1.xp(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Linearly combines two images using two complementary weights: Alpha . A + (1 - Alpha) . B")]
		public static unsafe void Blend(double Alpha, miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst)
		{
			// Alpha is forwarded as given, with no clamping to the range 0 to 1.
			Module1.xq(Alpha, Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for strict equality, between two images")]
		public static unsafe void EqualTest(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst, int Black, int White)
		{
			// Black and White are forwarded in that order; the greater tests below reuse one
			// native call by swapping exactly these two arguments.
			Module1.xr(Src.This, SrcB.This, Dst.This, Black, White);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for strict equality, between constant and image")]
		public static unsafe void EqualTest(int Const, miriRexNET.Image Src, miriRexNET.Image Dst, int Black, int White)
		{
			Module1.xr(Const, Src.This, Dst.This, Black, White);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for greater-than inequality, between two images")]
		public static unsafe void GreaterTest(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst, int Black, int White)
		{
			// Baseline form: operands in order, Black before White; the other greater tests are
			// expressed relative to it.
			Module1.ga(Src.This, SrcB.This, Dst.This, Black, White);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for greater-than inequality, between image and constant")]
		public static unsafe void GreaterTest(miriRexNET.Image Src, int Const, miriRexNET.Image Dst, int Black, int White)
		{
			// Image greater than constant reuses the constant-first call with the constant raised
			// by one and Black and White exchanged. For Const = 10 the call is Module1.ga(11, Src,
			// Dst, White, Black); on integers a pixel exceeds 10 exactly when it is at least 11.
			// Const = int.MaxValue wraps to int.MinValue in an unchecked context.
			Module1.ga(Const + 1, Src.This, Dst.This, White, Black);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for greater-than inequality, between constant and image")]
		public static unsafe void GreaterTest(int Const, miriRexNET.Image Src, miriRexNET.Image Dst, int Black, int White)
		{
			// Passes everything straight through; the image-first overload above rewrites its
			// arguments into this call.
			Module1.ga(Const, Src.This, Dst.This, Black, White);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for greater-or-equal inequality, between two images")]
		public static unsafe void GreaterEqualTest(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst, int Black, int White)
		{
			// Compared with GreaterTest on two images, the operands are swapped and White precedes
			// Black; on ordered values, Src >= SrcB holds exactly when SrcB > Src fails.
			Module1.ga(SrcB.This, Src.This, Dst.This, White, Black);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for greater-or-equal inequality, between image and constant")]
		public static unsafe void GreaterEqualTest(miriRexNET.Image Src, int Const, miriRexNET.Image Dst, int Black, int White)
		{
			// Same constant and order as the constant-first greater test but with the two levels
			// swapped; for Const = 10, a pixel is at least 10 exactly when 10 > pixel fails.
			Module1.ga(Const, Src.This, Dst.This, White, Black);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise comparison for greater-or-equal inequality, between constant and image")]
		public static unsafe void GreaterEqualTest(int Const, miriRexNET.Image Src, miriRexNET.Image Dst, int Black, int White)
		{
			// Constant raised by one, levels kept: for Const = 10 the call is Module1.ga(11, Src,
			// Dst, Black, White), since on integers 10 >= pixel exactly when 11 > pixel.
			// int.MaxValue wraps as above.
			Module1.ga(Const + 1, Src.This, Dst.This, Black, White);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise image and image")]
		public static unsafe void And(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst)
		{
			// Bitwise operations exist only for images; And, Or and Xor each pair a two-image form
			// with a constant-first form on the same native entry.
			Module1.xs(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise constant and image")]
		public static unsafe void And(int Const, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			Module1.xs(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise image or image")]
		public static unsafe void Or(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst)
		{
			Module1.xt(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise constant or image")]
		public static unsafe void Or(int Const, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			Module1.xt(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise image exclusive-or constant")]
		public static unsafe void Xor(miriRexNET.Image Src, miriRexNET.Image SrcB, miriRexNET.Image Dst)
		{
			Module1.xu(Src.This, SrcB.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Pixel-by-pixel bitwise constant exclusive-or image")]
		public static unsafe void Xor(int Const, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			Module1.xu(Const, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Turns a grayscale image to a binary one by thresholding")]
		public static unsafe int Binarize(miriRexNET.Image Src, miriRexNET.Image Dst, [MarshalAs(UnmanagedType.U1)] bool Above, miriRexNET.Binarization Mode)
		{
			// The native result is cast to int and returned unchanged; this overload and the
			// Threshold one return a value, the other two return nothing.
			return ((int)Module1.xv(Src.This, Dst.This, Above, ((miriRex.Binarization)Mode)));
		}
		
		[global::System.ComponentModel.Description("Turns a grayscale image to a binary one by thresholding; the threshold value is computed locally as the average in a sliding window, offset with the Noise value")]
		public static unsafe void Binarize(byte Background, byte Foreground, miriRexNET.Image Src, miriRexNET.Image Dst, [MarshalAs(UnmanagedType.U1)] bool Above, miriRexNET.Binarization Mode)
		{
			// Background and Foreground are bytes, so these two values are limited to 0 through
			// 255 by the parameter type.
			Module1.xv(Background, Foreground, Src.This, Dst.This, Above, ((miriRex.Binarization)Mode));
		}
		
		[global::System.ComponentModel.Description("Turns a grayscale image to a binary one by thresholding; the threshold value is chosen by using a global optimization rule")]
		public static unsafe void Binarize(int Size, int Noise, miriRexNET.Image Src, miriRexNET.Image Dst, [MarshalAs(UnmanagedType.U1)] bool Above)
		{
			// This overload takes no Binarization mode; Size and Noise precede the images.
			Module1.xv(Size, Noise, Src.This, Dst.This, Above);
		}
		
		[global::System.ComponentModel.Description("Turns a grayscale image to a binary one by thresholding")]
		public static unsafe int Binarize(int Threshold, miriRexNET.Image Src, miriRexNET.Image Dst, [MarshalAs(UnmanagedType.U1)] bool Above, miriRexNET.Binarization Mode)
		{
			// Threshold is forwarded as an int with no range check here, and the native result is
			// returned as an int.
			return ((int)Module1.xv(Threshold, Src.This, Dst.This, Above, ((miriRex.Binarization)Mode)));
		}
		
		[global::System.ComponentModel.Description("Corrects the shading of the source image by comparing to a uniform reference, using a one-point additive rule")]
		public static unsafe void AddCorrect(miriRexNET.Image Src, miriRexNET.Image SrcWhite, miriRexNET.Image Dst, int White)
		{
			// The reference image sits between source and destination; White is forwarded
			// unchanged.
			Module1.xw(Src.This, SrcWhite.This, Dst.This, White);
		}
		
		[global::System.ComponentModel.Description("Corrects the shading of the source image by comparing to a uniform reference, using a one-point multiplicative rule")]
		public static unsafe void MultiplyCorrect(miriRexNET.Image Src, miriRexNET.Image SrcWhite, miriRexNET.Image Dst, int White)
		{
			Module1.xx(Src.This, SrcWhite.This, Dst.This, White);
		}
		
		[global::System.ComponentModel.Description("Corrects the shading of the source image by comparing to two uniform references, using a two-point linear rule")]
		public static unsafe void Correct(miriRexNET.Image Src, miriRexNET.Image SrcBlack, miriRexNET.Image SrcWhite, miriRexNET.Image Dst, int Black, int White)
		{
			// Black and White follow the same order as SrcBlack and SrcWhite.
			Module1.xy(Src.This, SrcBlack.This, SrcWhite.This, Dst.This, Black, White);
		}
		
		[global::System.ComponentModel.Description("Define a linear transform, i.e. a gain followed by an offset")]
		public static unsafe void GainOffset(double Gain, double Offset, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			// Gain and Offset are forwarded as doubles in that order; nothing here rounds or
			// clamps them.
			Module1.xz(Gain, Offset, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Applies linear contrast stretching to standardize it to predefined values")]
		public static unsafe void Normalize(double Mean, double Variance, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			// Mean and Variance are forwarded unchecked, so a negative variance reaches the native
			// call as is.
			Module1.ya(Mean, Variance, Src.This, Dst.This);
		}

		[global::System.ComponentModel.Description("Redistributes the gray-levels in an image in such a way that its histogram becomes flat; this is a classical process that greatly improves the visual contrast")]
		public static unsafe void Equalize(int FilterSize, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			Module1.yb(FilterSize, Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Redistributes the gray-levels in an image in such a way that its histogram becomes flat; this is a classical process that greatly improves the visual contrast")]
		public static unsafe void Equalize(miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			// Rather than supplying a default FilterSize here, this form calls a separate
			// Module1.yb overload.
			Module1.yb(Src.This, Dst.This);
		}
		
		[global::System.ComponentModel.Description("Applies a pixel-by-pixel grayscale transform such as histogram stretching, defined by means of a lookup-table")]
		public static unsafe void Transform(miriRexNET.Profile LookupTable, miriRexNET.Image Src, miriRexNET.Image Dst)
		{
			// The lookup table is a Profile wrapper passed ahead of the images; its length is not
			// compared with the image's pixel range here.
			Module1.yc(LookupTable.This, Src.This, Dst.This);
		}

		[global::System.ComponentModel.Description("Tells the actual number of significant bits used with Gray16 images; between 9 and 16 inclusive")]
		public static unsafe int GrayDepth
		{
			// Reads and writes the static Module1.eq directly, so the value is process-wide and
			// shared by every caller; the setter accepts any int without a range check.
			set { Module1.eq = value; }
			get { return Module1.eq; }
		}
		
		private void Destroy()
		{
			// Runs the same release as Dispose but does not suppress finalization or keep the
			// wrapper alive.
			Finalizer();
		}
		
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches run the same release, so the disposing flag does not change behavior;
			// an override must call this base method for the native object to be freed.
			if (disposing)
			{
				Finalizer();
			}
			else
			{
				Finalizer();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Called after release; KeepAlive then keeps the wrapper reachable until both steps
			// have finished.
			System.GC.SuppressFinalize(this);
			System.GC.KeepAlive(this);
		}
	}
}
