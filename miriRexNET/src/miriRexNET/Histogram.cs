/*
 * Wraps a native histogram as a subclass of Profile. The default constructor reuses the native
 * object that the Profile base created, viewing base.This as a histogram pointer, so bin access,
 * statistics and thresholds all work on that one object. Most measures come in pairs: a static
 * form that takes an Image's native pointer, and an instance form that passes this histogram's
 * pointer and then calls GC.KeepAlive. The static filter, difference and noise helpers only
 * forward the native pointers of their arguments. Disposal releases this wrapper's pointer and
 * then always runs the Profile base disposal. LabeledRun, a plain value type for pixel runs, is
 * defined here as well.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
namespace miriRexNET {
	[DescriptionAttribute("A histogram is a statistical measure of the pixel gray value distribution; its counts the number of pixels for every possible gray level and is used for global characterization of the image")]
	public unsafe class Histogram : Profile {
		/// <summary>
		/// Hides the base Profile pointer with a typed view. Members that take a Profile, such as
		/// Compute(Profile, bool), read the base field through Src.This instead.
		/// </summary>
		public miriRex.Histogram* This;
		/// <summary>
		/// False in both constructors shown, so Release frees nothing unless a caller sets this to
		/// true.
		/// </summary>
		public bool Allocated;
		[DescriptionAttribute("Finalizer")]
		unsafe void Release () {
			// An owned object passes its Components member to Module1.aon before the delete. This
			// is set to null either way, so a repeated call does nothing.
			if (Allocated) {
				if (This != null) {
					Module1.aon (&This->Base.Components);
					Module1.delete (This);
				}
			}
			This = null;
		}
		[DescriptionAttribute("Creates a void Histogram object")]
		public Histogram () {
			// A histogram is natively a profile: the native object is the one the base constructor
			// created, which the base owns and releases, so this wrapper does not.
			Allocated = false;
			This = (miriRex.Histogram* )base.This;
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Initializing constructor (reserved)")]
		public Histogram (miriRex.Histogram* This) {
			bool constructed = false;
			try {
				// Borrowed pointer. The finally block disposes the base only if these assignments
				// throw, so the base part is cleaned up when construction fails.
				Allocated = false;
				this.This = This;
				constructed = true;
			}
			finally {
				if (!constructed)
					base.Dispose (true);
			}
		}
		[DescriptionAttribute("Access the bin at a given index in a histogram")]
		public void Bin (int I, ColorComponents Component, int Set) {
			*(Module1.aao (This, I, (miriRex.ColorComponents )Component)) = Set;
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Access the bin at a given index in a histogram")]
		public int Bin (int I, ColorComponents Component) {
			int Result = *(Module1.aao (This, I, (miriRex.ColorComponents )Component));
			GC.KeepAlive (this);
			return Result;
		}
		/// <summary>
		/// Same bin access without a component argument, using the two-argument aao overload.
		/// </summary>
		[DescriptionAttribute("Access the bin at a given index in a histogram")]
		public void Bin (int I, int Set) {
			*(Module1.aao (This, I)) = Set;
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Access the bin at a given index in a histogram")]
		public int Bin (int I) {
			int Result = *(Module1.aao (This, I));
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Resets all bins to the zero value")]
		public void ClearBins () {
			Module1.aap (This);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Accumulates the pixel counts for the given image")]
		public void Compute (Profile Src, [MarshalAs(UnmanagedType.U1)] bool Clear) {
			// Src is typed as a Profile, so its base native pointer is what gets passed.
			Module1.aaq (This, Src.This, Clear);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Accumulates the pixel counts for the given image; only pixels spanned by the region are counted")]
		public void Compute (Image Src, Region Mask, [MarshalAs(UnmanagedType.U1)] bool Clear) {
			// Overload chosen by argument types: the image, its region mask and the flag all go to
			// the four-argument aaq.
			Module1.aaq (This, Src.This, Mask.This, Clear);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Accumulates the pixel counts for the given image")]
		public void Compute (Image Src, [MarshalAs(UnmanagedType.U1)] bool Clear) {
			Module1.aaq (This, Src.This, Clear);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Computes the cumulative histogram associated to the given histogram, i.e. the prefix sum of the bin values")]
		public void Cumulate (Histogram Src) {
			Module1.aar (This, Src.This);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Count pixels above or below a given threshold, computed from an image")]
		public static int Count (int Threshold, [MarshalAs(UnmanagedType.U1)] bool Above, Image Src) {
			// Static forms use no instance state, so they call no KeepAlive; only Src's native
			// pointer is passed.
			return Module1.aas (Threshold, Above, Src.This);
		}
		[DescriptionAttribute("Count pixels above or below a given threshold, computed from an existing histogram")]
		public int Count (int Threshold, [MarshalAs(UnmanagedType.U1)] bool Above) {
			// The instance form orders its arguments differently from the static one: the
			// histogram pointer comes first, then Threshold before Above.
			int Result = Module1.aas (This, Threshold, Above);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("The arithmetic mean of all pixel values in an image")]
		public static double Mean (Image Src) {
			return Module1.aat (Src.This);
		}
		[DescriptionAttribute("The arithmetic mean of the pixel values, computed from an existing histogram")]
		public double Mean () {
			// Instance statistics pass only this histogram's pointer, so they depend on whatever
			// bins Compute, Cumulate or Bin last left there.
			double Result = Module1.aat (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("The value that splits the histogram area in two equal parts, computed from an image")]
		public static int Median (Image Src) {
			return Module1.aau (Src.This);
		}
		[DescriptionAttribute("The value that splits the histogram area in two equal parts, computed from an existing histogram")]
		public int Median () {
			int Result = Module1.aau (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("The pixel value that has the highest frequency in an image")]
		public static int Mode (Image Src) {
			return Module1.aav (Src.This);
		}
		[DescriptionAttribute("The value that has the highest frequency in an histogram")]
		public int Mode () {
			int Result = Module1.aav (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("A robust estimate of the mean, obtained by discarding outliers, computed from an image")]
		public static double TrimmedMean (double Percent, Image Src) {
			return Module1.aaw (Percent, Src.This);
		}
		[DescriptionAttribute("A robust estimate of the mean, obtained by discarding outliers, computed from an existing histogram")]
		public double TrimmedMean (double Percent) {
			// Percent is forwarded unchanged; the managed side does no range check.
			double Result = Module1.aaw (This, Percent);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("The value that has a given fraction of the histogram area before it, computed from an image")]
		public static int Quantile (double Percent, Image Src) {
			// Same Percent pass-through, but the image pointer comes second, after Percent.
			return Module1.abb (Percent, Src.This);
		}
		[DescriptionAttribute("The value that has a given fraction of the histogram area before it, computed from an existing histogram")]
		public int Quantile (double Percent) {
			int Result = Module1.abb (This, Percent);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Statistical measure of the information contained in the image histogram, as defined by information theory")]
		public static double Entropy (Image Src) {
			return Module1.abe (Src.This);
		}
		[DescriptionAttribute("Statistical measure of the information contained in the histogram, as defined by information theory")]
		public double Entropy () {
			double Result = Module1.abe (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("A suitable threshold value for use in binarization, obtained by analysis of the variance of the pixel values in an image; when the image essentially contains two shades of gray, this method performs extremely well")]
		public static int BestThreshold (Image Src) {
			return Module1.abf (Src.This);
		}
		[DescriptionAttribute("A suitable threshold value for use in binarization, obtained by analysis of the variance of an existing histogram; when the image essentially contains two shades of gray, this method performs extremely well")]
		public int BestThreshold () {
			// The instance threshold methods differ from the static ones only in passing this
			// histogram's pointer instead of an image's.
			int Result = Module1.abf (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Computes an automatic threshold based on the Maximum Entropy criterion (Kapur & al.); applies to an image")]
		public static int EntropyThreshold (Image Src) {
			return Module1.abg (Src.This);
		}
		[DescriptionAttribute("Computes an automatic threshold based on the Maximum Entropy criterion (Kapur & al.); applies to an histogram")]
		public int EntropyThreshold () {
			int Result = Module1.abg (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("Computes an automatic threshold based on the ISODATA criterion (Ridler & al.); applies to an image")]
		public static int IsodataThreshold (Image Src) {
			return Module1.abh (Src.This);
		}
		[DescriptionAttribute("Computes an automatic threshold based on the ISODATA criterion (Ridler & al.); applies to an histogram")]
		public int IsodataThreshold () {
			int Result = Module1.abh (This);
			GC.KeepAlive (this);
			return Result;
		}
		[DescriptionAttribute("An approximation of the Gaussian blur filter; the computing time does not depend on the filter length")]
		public static void GaussLowPass (int FilterLength, Profile Src, Profile Dst) {
			// The filters take Profile arguments, so a Histogram can be passed as Src or Dst; the
			// base Profile pointer of each is forwarded.
			Module1.abi (FilterLength, Src.This, Dst.This);
		}
		[DescriptionAttribute("A uniform filter obtained by averaging in a sliding window around every bin value; the computing time does not depend on the box size")]
		public static void BoxLowPass (int FilterLength, Profile Src, Profile Dst) {
			Module1.abj (FilterLength, Src.This, Dst.This);
		}
		[DescriptionAttribute("A high-pass filter obtained by subtracting the output of a Gaussian blur filter from the frequency values; the computing time does not depend on the filter length")]
		public static void GaussHighPass (int FilterLength, Profile Src, Profile Dst) {
			Module1.abk (FilterLength, Src.This, Dst.This);
		}
		[DescriptionAttribute("A high-pass filter obtained by averaging in a sliding window around every bin value and subtracting from the original value; the computing time does not depend on the box size")]
		public static void BoxHighPass (int FilterLength, Profile Src, Profile Dst) {
			Module1.abl (FilterLength, Src.This, Dst.This);
		}
		[DescriptionAttribute("Computes a simple integral by accumulating the bin values from left to right")]
		public static void Integrate (Profile Src, Profile Dst) {
			Module1.abm (Src.This, Dst.This);
		}
		[DescriptionAttribute("Estimates the first derivative by a simple central difference formula (factor 2 omitted)")]
		public static void Derive (Profile Src, Profile Dst) {
			Module1.abn (Src.This, Dst.This);
		}
		[DescriptionAttribute("Estimate of the noise level, the standard deviation of the distribution, assuming a Gaussian model")]
		public static double Noise (Image Src, [MarshalAs(UnmanagedType.U1)] bool Large) {
			return Module1.abo (Src.This, Large);
		}
		[DescriptionAttribute("Shows an estimate of the local noise intensity")]
		public static void ShowNoise (Image Src, Image Dst, [MarshalAs(UnmanagedType.U1)] bool Large) {
			Module1.abp (Src.This, Dst.This, Large);
		}
		[DescriptionAttribute("Prepares an image for display of the saturated areas, in blue and red")]
		public static void ShowSaturation (Image Src, Image Dst, int Dark, int Light) {
			// Dark and Light are forwarded as given, with no ordering check on the managed side.
			Module1.abr (Src.This, Dst.This, Dark, Light);
		}
		[DescriptionAttribute("Reports the number of different pixels between two images")]
		public static int CountDifferences (Image Src, Image SrcB) {
			return Module1.abs (Src.This, SrcB.This);
		}
		[DescriptionAttribute("Sum of Absolute Differences (SAD) between respective pixels in two images")]
		public static double SumAbsoluteDifferences (Image Src, Image SrcB, [MarshalAs(UnmanagedType.U1)] bool Average) {
			return Module1.abt (Src.This, SrcB.This, Average);
		}
		[DescriptionAttribute("Sum of Squared Differences (SSD) between respective pixels in two images")]
		public static double SumSquaredDifferences (Image Src, Image SrcB, [MarshalAs(UnmanagedType.U1)] bool RMS) {
			return Module1.abu (Src.This, SrcB.This, RMS);
		}
		[DescriptionAttribute("Correlation coefficient between respective pixels in two images")]
		public static double NormalizedCorrelation (Image Src, Image SrcB) {
			return Module1.abv (Src.This, SrcB.This);
		}
		[DescriptionAttribute("Compare two images and enhance the positive [negative] differences in red [blue]")]
		public static void ShowDifferences (Image Src, Image SrcB, Image Dst, int Threshold, [MarshalAs(UnmanagedType.U1)] bool Normalize) {
			// Three images are involved: Src and SrcB are compared, and Dst is passed as the third
			// pointer.
			Module1.abx (Src.This, SrcB.This, Dst.This, Threshold, Normalize);
		}
		[DescriptionAttribute("Draw a plot of the profile data in a rectangular area in the current window, as specified by the property Status::DrawTo")]
		public void Plot (int X, int Y, int Width, int Height, [MarshalAs(UnmanagedType.U1)] bool Frame, int MinValue, int MaxValue, IntPtr Bin, int NumBins) {
			// Bin is reinterpreted as an int pointer and sent along with NumBins. Nothing here
			// copies or pins that memory, so it must stay valid and fixed until the call returns.
			Module1.aby (This, X, Y, Width, Height, Frame, MinValue, MaxValue, (int* )Bin.ToPointer (), NumBins);
			GC.KeepAlive (this);
		}
		protected override void Dispose ([MarshalAs(UnmanagedType.U1)] bool IsDisposing) {
			// Both branches release this wrapper's pointer first, then run the Profile disposal in
			// finally with the same flag, so base cleanup happens even if Release throws.
			if (IsDisposing) {
				try {
					Release();
					}
				finally {
					base.Dispose(true);;
					}
				}
			else {
				try {
					Release();
					}
				finally {
					base.Dispose(false);;
					}
				}
			}
		
		}
	/// <summary>
	/// A value type with four fields. X0, X1 and Y are 16-bit, so coordinates must lie in
	/// -32768..32767; a value such as 40000 cannot be stored without an explicit narrowing cast.
	/// </summary>
	[DescriptionAttribute("A run is a contiguous row of pixels of the same class; used for internal purposes by the Blobs class")]
	public struct LabeledRun {
		public short X0;
		public short X1;
		public short Y;
		public int Label;
		[DescriptionAttribute("Creates a void LabeledRun object")]
		public LabeledRun (short X0, short X1, short Y, int Label) {
			{
				this.X0 = X0;
				this.X1 = X1;
				this.Y = Y;
				this.Label = Label;
				}
			}
		}
	}
