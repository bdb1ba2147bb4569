using miriRex;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace miriRexNET
{
    /// <summary>The class that stores and handles 1D pixel data, for signal processing</summary>
    [Description("The class that stores and handles 1D pixel data, for signal processing")]
    public class Profile : IDisposable
    {

        /// <summary>Reference to Profile C++ object</summary>
        public unsafe miriRex.Profile* This;

        /// <summary>Set to <c>true</c> when the destructor must release the object</summary>
        public bool Allocated;

        /// <summary>Finalizes the <see cref="Profile"/> class.</summary>
        [Description("Finalizer")]
        private unsafe void Release()
        {
            // Only objects created by the parameterless constructor are deleted; wrappers over
            // borrowed pointers never free them.
            if (Allocated)
            {
                miriRex.Profile* Profile_0 = This;
                if (Profile_0 != null)
                {
                    // The strip member lives at byte offset 104 in the 128-byte native Profile and
                    // is released before the object is deleted, the same order ArcPath uses.
                    Module1.ProfileStripRelease((miriRex.ProfileStrip*)((byte*)Profile_0 + 104));
                    Module1.delete(Profile_0);
                }
            }
            // Clearing This makes a repeated Dispose, or a later finalizer, do nothing.
            This = null;
        }
        /// <summary>Initializes a new instance of the <see cref="Profile"/> class.</summary>
        [Description("Creates a void Profile object")]
        public unsafe Profile()
        {
            miriRex.Profile* Profile_0;
            miriRex.Profile* Constructed_0;
            bool Constructed = false;
            // Set before allocation so that the release path applies to this instance; a null This
            // is skipped there.
            Allocated = true;
            // 128 bytes is the native Profile size; every field offset read below, up to the strip
            // at 104, lies inside it.
            Profile_0 = (miriRex.Profile*)Module1.@new(128u);
            try
            {
                // A failed allocation yields a null This, and every later member would then
                // dereference null.
                Constructed_0 = Profile_0 != null ? Module1.ProfileConstruct(Profile_0) : null;
                Constructed = true;
            }
            finally
            {
                // Frees the raw block only when the native constructor threw, because This was
                // never set and could not be released later.
                if (!Constructed)
                    Module1.delete(Profile_0);
            }
            This = Constructed_0;
            GC.KeepAlive(this);
        }
        /// <summary>Initializes a new instance of the <see cref="Profile"/> class.</summary>
        /// <param name="This">The Profile was This.</param>
        [Description("Initializing constructor (reserved)")]
        public unsafe Profile(miriRex.Profile* This)
        {
            // A wrapper over an existing native Profile: it does not own the pointer and will not
            // delete it.
            Allocated = false;
            this.This = This;
        }

        /// <summary>The <see cref="P:miriRexNET.Profile.Length"><c>Length</c></see> and <see cref="P:miriRexNET.Profile.Type"><c>Type</c></see> of the profile data are adjusted, with or without duplication. The data buffer is allocated if necessary, and the profile window is resetted.</summary>
        /// <param name="Length">The desired length for the new profile data</param>
        /// <param name="Type">The pixel type of the new profile data</param>
        /// <param name="Store">Address of the sample buffer data source</param>
        /// <param name="Pitch">buffer length, in bytes</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <seealso cref="M:miriRexNET.Profile.Set(miriRexNET.Profile,miriRexNET.PixelTypes)"><c>Set</c></seealso>
        [Description("Adjust the length and pixel type of the profile data by replicating from another profile")]
        public unsafe void Set(int Length,
                               PixelTypes Type,
                               IntPtr Store,
                               int Pitch)
        {
            // Store is passed as an int pointer and must hold at least Length samples laid out
            // with the given Pitch; the wrapper checks neither value.
            Module1.ProfileSet(This, Length, (miriRex.PixelTypes)Type, (int*)(void*)Store, Pitch);
            GC.KeepAlive(this);
        }
        /// <summary>The <see cref="P:miriRexNET.Profile.Length"><c>Length</c></see> and <see cref="P:miriRexNET.Profile.Type"><c>Type</c></see> of the profile data are adjusted, with or without duplication. The data buffer is allocated if necessary, and the profile window is resetted.</summary>
        /// <param name="Src">The source profile from which samples will be duplicated</param>
        /// <param name="Type">The pixel type of the new profile data</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <seealso cref="M:miriRexNET.Profile.Set(System.Int32,miriRexNET.PixelTypes,System.IntPtr,System.Int32)"><c>Set</c></seealso>
        [Description("Adjust the length and pixel type of the profile data explicitly")]
        public unsafe void Set(Profile Src,
                               PixelTypes Type)
        {
            // Src must not be disposed, otherwise Src.This is null; Src itself is not kept alive
            // across this call.
            Module1.ProfileSet(This, Src.This, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
        }
        /// <summary>Drop all profile samples</summary>
        [Description("Drop all profile samples")]
        public unsafe void Clear()
        {
            Module1.ProfileClear(This);
            GC.KeepAlive(this);
        }
        /// <summary>Append to the end of a color profile built incrementally</summary>
        /// <param name="RedValue">Red component of the pixel to append</param>
        /// <param name="GreenValue">Green component of the pixel to append</param>
        /// <param name="BlueValue">Blue component of the pixel to append</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <seealso cref="M:miriRexNET.Profile.Append(System.Int32)"><c>Append</c></seealso>
        [Description("Add a color sample to the end of a color profile")]
        public unsafe void Append(int RedValue,
                                  int GreenValue,
                                  int BlueValue)
        {
            Module1.ProfileAppend(This, RedValue, GreenValue, BlueValue);
            GC.KeepAlive(this);
        }
        /// <summary>Append to the end of a gray-scale profile built incrementally</summary>
        /// <param name="GrayValue">Gray-scale value of the pixel to append</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <seealso cref="M:miriRexNET.Profile.Append(System.Int32,System.Int32,System.Int32)"><c>Append</c></seealso>
        [Description("Add a grayscale sample to the end of a grayscale profile")]
        public unsafe void Append(int GrayValue)
        {
            Module1.ProfileAppend(This, GrayValue);
            GC.KeepAlive(this);
        }
        /// <summary>Extract the pixel profile along an image row</summary>
        /// <param name="Y">Row of interest</param>
        /// <param name="Src">Source image</param>
        [Description("Gets the pixel profile along an image row")]
        public unsafe void RowGet(int Y,
                                  Image Src)
        {
            Module1.ProfileRowGet(This, Y, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Compute a row projection, i.e. a horizontal profile with vertically accumulated pixel values</summary>
        /// <param name="Y">Row of interest</param>
        /// <param name="Breadth">Thickness of the horizontal band</param>
        /// <param name="Src">Source image</param>
        /// <param name="Average">Set <c>True</c> to compute average pixel values, <c>False</c> to obtain a sum</param>
        [Description("Computes a row projection, i.e. a horizontal profile with vertically accumulated pixel values")]
        public unsafe void RowAdd(int Y,
                                  int Breadth,
                                  Image Src,
                                  [MarshalAs(UnmanagedType.U1)] bool Average)
        {
            Module1.ProfileRowAdd(This, Y, Breadth, Src.This, Average);
            GC.KeepAlive(this);
        }
        /// <summary>Variance or standard deviation  per image row</summary>
        /// <param name="Y">Row of interest</param>
        /// <param name="Breadth">Thickness of the horizontal band</param>
        /// <param name="Src">Source image</param>
        /// <param name="RMS">Set <c>True</c> to compute the RMS deviation, <c>False</c> to compute the variance</param>
        [Description("Variance or standard deviation  per image row")]
        public unsafe void RowVariance(int Y,
                                       int Breadth,
                                       Image Src,
                                       [MarshalAs(UnmanagedType.U1)] bool RMS)
        {
            Module1.ProfileRowVariance(This, Y, Breadth, Src.This, RMS);
            GC.KeepAlive(this);
        }
        /// <summary>Compute row maxima, i.e. an horizontal profile with vertically largest pixel values</summary>
        /// <param name="Y">Row of interest</param>
        /// <param name="Breadth">Thickness of the horizontal band</param>
        /// <param name="Src">Source image</param>
        [Description("Computes row maxima, i.e. an horizontal profile with vertically largest pixel values")]
        public unsafe void RowMaximize(int Y,
                                       int Breadth,
                                       Image Src)
        {
            Module1.ProfileRowMaximize(This, Y, Breadth, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Compute row minima, i.e. an horizontal profile with vertically smallest pixel values</summary>
        /// <param name="Y">Row of interest</param>
        /// <param name="Breadth">Thickness of the horizontal band</param>
        /// <param name="Src">Source image</param>
        [Description("Computes row minima, i.e. an horizontal profile with vertically smallest pixel values")]
        public unsafe void RowMinimize(int Y,
                                       int Breadth,
                                       Image Src)
        {
            Module1.ProfileRowMinimize(This, Y, Breadth, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Compute row minima, i.e. an horizontal profile with vertical difference bewteen largest and smallest pixel values</summary>
        /// <param name="Y">Row of interest</param>
        /// <param name="Breadth">Thickness of the horizontal band</param>
        /// <param name="Src">Source image</param>
        [Description("Computes row minima, i.e. an horizontal profile with vertical difference bewteen largest and smallest pixel values")]
        public unsafe void RowRange(int Y,
                                    int Breadth,
                                    Image Src)
        {
            Module1.ProfileRowRange(This, Y, Breadth, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Extract the pixel profile along an image column</summary>
        /// <param name="X">column of interest</param>
        /// <param name="Src">Source image</param>
        [Description("Gets the pixel profile along an image column")]
        public unsafe void ColumnGet(int X,
                                     Image Src)
        {
            Module1.ProfileColumnGet(This, X, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Compute a column projection, i.e. a vertical profile with horizontally accumulated pixel values</summary>
        /// <param name="X">Column of interest</param>
        /// <param name="Breadth">Thickness of the vertical band</param>
        /// <param name="Src">Source image</param>
        /// <param name="Average">Set <c>True</c> to compute average pixel values, <c>False</c> to obtain a sum</param>
        [Description("Computes a column projection, i.e. a vertical profile with horizontally accumulated pixel values")]
        public unsafe void ColumnAdd(int X,
                                     int Breadth,
                                     Image Src,
                                     [MarshalAs(UnmanagedType.U1)] bool Average)
        {
            Module1.ProfileColumnAdd(This, X, Breadth, Src.This, Average);
            GC.KeepAlive(this);
        }
        /// <summary>Variance or standard deviation  per image column</summary>
        /// <param name="X">Column of interest</param>
        /// <param name="Breadth">Thickness of the vertical band</param>
        /// <param name="Src">Source image</param>
        /// <param name="RMS">Set <c>True</c> to compute the RMS deviation, <c>False</c> to compute the variance</param>
        [Description("Variance or standard deviation  per image column")]
        public unsafe void ColumnVariance(int X,
                                          int Breadth,
                                          Image Src,
                                          [MarshalAs(UnmanagedType.U1)] bool RMS)
        {
            Module1.ProfileColumnVariance(This, X, Breadth, Src.This, RMS);
            GC.KeepAlive(this);
        }
        /// <summary>Compute column maxima, i.e. a vertical profile with horizontally largest pixel values</summary>
        /// <param name="X">Column of interest</param>
        /// <param name="Breadth">Thickness of the vertical band</param>
        /// <param name="Src">Source image</param>
        [Description("Computes column maxima, i.e. a vertical profile with horizontally largest pixel values")]
        public unsafe void ColumnMaximize(int X,
                                          int Breadth,
                                          Image Src)
        {
            Module1.ProfileColumnMaximize(This, X, Breadth, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Compute column minima, i.e. a vertical profile with horizontally smallest pixel values</summary>
        /// <param name="X">Column of interest</param>
        /// <param name="Breadth">Thickness of the vertical band</param>
        /// <param name="Src">Source image</param>
        [Description("Computes column minima, i.e. a vertical profile with horizontally smallest pixel values")]
        public unsafe void ColumnMinimize(int X,
                                          int Breadth,
                                          Image Src)
        {
            Module1.ProfileColumnMinimize(This, X, Breadth, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Compute column ranges, i.e. a vertical profile with horizontal difference bewteen largest and smallest pixel values</summary>
        /// <param name="X">Column of interest</param>
        /// <param name="Breadth">Thickness of the vertical band</param>
        /// <param name="Src">Source image</param>
        [Description("Computes column ranges, i.e. a vertical profile with horizontal difference bewteen largest and smallest pixel values")]
        public unsafe void ColumnRange(int X,
                                       int Breadth,
                                       Image Src)
        {
            Module1.ProfileColumnRange(This, X, Breadth, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Gets the gray-values from an image along a given path</summary>
        /// <param name="Pathway">Source path</param>
        /// <param name="Src">Source image</param>
        [Description("Gets the gray-values from an image along a given path")]
        public unsafe void CurveGet(Path Pathway,
                                    Image Src)
        {
            Module1.ProfileCurveGet(This, Pathway.This, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Reset the profile to its full extent</summary>
        /// <param name="I">The profile are restricted to the range of indices [<paramref name="I"/> .. <paramref name="I"/>+<paramref name="Length"/>-1], inclusive</param>
        /// <param name="Length">The profile are restricted to the range of indices [I .. I+Length-1], inclusive</param>
        [Description("Reset the profile to its full extent")]
        public unsafe void Window(int I,
                                  int Length)
        {
            Module1.ProfileWindow(This, I, Length);
            GC.KeepAlive(this);
        }
        /// <summary>Restrict the profile to the interval of interest given by the properties <see cref="P:miriRexNET.Profile.X"><c>Profile.X</c></see> and <see cref="P:miriRexNET.Profile.Breadth"><c>Profile.Breadth</c></see></summary>
        [Description("Restrict the profile to an interval of interest")]
        public unsafe void Window()
        {
            Module1.ProfileWindow(This);
            GC.KeepAlive(this);
        }
        /// <summary>Starting index of the pixel or sample</summary>
        [Description("Starting index of the pixel or sample")]
        public unsafe int I
        {
            get
            {
                // Start index of the current window, at offset 0; Length at offset 4 gives the
                // window size, while StoreLength gives the full size.
                return *(int*)This;
            }
        }
        /// <summary>Number of pixels or samples</summary>
        [Description("Number of pixels or samples")]
        public unsafe int Length
        {
            get
            {
                return *(int*)((byte*)This + 4);
            }
        }
        /// <summary>True when a profile window is in use</summary>
        [Description("True when a profile window is in use")]
        public unsafe bool HasWindow
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool Result = Module1.ProfileHasWindow(This);
                GC.KeepAlive(this);
                return Result;
            }
        }
        /// <summary>Specifies the value that occurs at rank <paramref name="Percent"/> in the set of <see cref="T:miriRexNET.Profile"><c>Profile</c></see> data values</summary>
        /// <param name="Percent">Specifies the rank of the value, in percents</param>
        /// <returns>The pixel gray-level at the rank, expressed as a fraction of the total number of samples. When none of the sample data is within the gray-level range indicated for this <see cref="T:miriRexNET.Profile"><c>Profile</c></see>, then the return value is gray level 0 (black) (Visual Basic Help)</returns>
        [Description("The value that occurs at the given rank in the set of values")]
        public unsafe int Quantile(double Percent)
        {
            int Result = Module1.ProfileQuantile(This, Percent);
            GC.KeepAlive(this);
            return Result;
        }
        /// <summary>Specifies the value that splits the values in two disjoint sets of equal size, computed from an existing <see cref="P:miriRexNET.Profile.Buffer"><c>Profile.Buffer</c></see></summary>
        /// <returns>The return value is the sample level of the central pixel, or the average between the two central pixels (Visual Basic Help)</returns>
        [Description("The value that splits the values in two disjoint sets of equal size, computed from an existing profile")]
        public unsafe int Median()
        {
            int Result = Module1.ProfileMedian(This);
            GC.KeepAlive(this);
            return Result;
        }
        /// <summary>Specifies the arithmetic mean of the sample values, computed from an existing <see cref="P:miriRexNET.Profile.Buffer"><c>Profile.Buffer</c></see></summary>
        /// <returns>The sum of all samples divided by number of samples (Visual Basic Help)</returns>
        [Description("The arithmetic mean of the sample values, computed from an existing profile")]
        public unsafe double Mean()
        {
            double Result = Module1.ProfileMean(This);
            GC.KeepAlive(this);
            return Result;
        }
        /// <summary>Specifies a robust estimate of the mean, obtained by discarding outliers, computed from the profile samples</summary>
        /// <param name="Percent">Specifies the percent ratio of samples that will be discarded for the mean computation</param>
        /// <returns>Upon return, this <see cref="T:miriRexNET.Profile"><c>Profile</c></see> contains the samples with discarded values at both ends replaced with unsigned extreme values. The data buffer is allocated if necessary</returns>
        [Description("A robust estimate of the mean, obtained by discarding outliers, computed from the profile samples")]
        public unsafe double TrimmedMean(double Percent)
        {
            double Result = Module1.ProfileTrimmedMean(This, Percent);
            GC.KeepAlive(this);
            return Result;
        }
        /// <summary>An approximation of the Gaussian blur filter; the computing time does not depend on the filter length</summary>
        /// <param name="FilterLength">Filtering lenth in pixels, minimum 2</param>
        /// <param name="Src">Source profile</param>
        /// <param name="Dst">Destination profile</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <exception cref="System.ArithmeticException">thrown if the <paramref name="FilterLength"/> argument is greater than 99</exception>
        /// <seealso cref="M:miriRexNET.Profile.BoxLowPass(System.Int32,miriRexNET.Profile,miriRexNET.Profile)"><c>BoxLowPass</c></seealso>
        [Description("An approximation of the Gaussian blur filter; the computing time does not depend on the filter length")]
        public static unsafe void GaussLowPass(int FilterLength,
                                               Profile Src,
                                               Profile Dst)
        {
            // Static filters keep neither Src nor Dst alive, so callers must hold both wrappers
            // until the call returns.
            Module1.ProfileGaussLowPass(FilterLength, Src.This, Dst.This);
        }
        /// <summary>A uniform filter obtained by averaging in a sliding window around every value; the computing time does not depend on the box size</summary>
        /// <param name="FilterLength">Filtering lenth in pixels, minimum 2</param>
        /// <param name="Src">Source profile</param>
        /// <param name="Dst">Destination profile</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <exception cref="System.ArithmeticException">thrown if the <paramref name="FilterLength"/> argument is greater than 99</exception>
        /// <seealso cref="M:miriRexNET.Profile.GaussLowPass(System.Int32,miriRexNET.Profile,miriRexNET.Profile)"><c>GaussLowPass</c></seealso>
        [Description("A uniform filter obtained by averaging in a sliding window around every value; the computing time does not depend on the box size")]
        public static unsafe void BoxLowPass(int FilterLength,
                                             Profile Src,
                                             Profile Dst)
        {
            Module1.ProfileBoxLowPass(FilterLength, Src.This, Dst.This);
        }
        /// <summary>A high-pass filter obtained by subtracting the output of a Gaussian blur filter from the profile values; the computing time does not depend on the filter length</summary>
        /// <param name="FilterLength">Filter box dimension in pixels, minimum 2</param>
        /// <param name="Src">Source profile</param>
        /// <param name="Dst">Destination profile</param>
        [Description("A high-pass filter obtained by subtracting the output of a Gaussian blur filter from the profile values; the computing time does not depend on the filter length")]
        public static unsafe void GaussHighPass(int FilterLength,
                                                Profile Src,
                                                Profile Dst)
        {
            Module1.ProfileGaussHighPass(FilterLength, Src.This, Dst.This);
        }
        /// <summary>A high-pass filter obtained by averaging in a sliding window around every value and subtracting from the original value; the computing time does not depend on the box size</summary>
        /// <param name="FilterLength">Filtering lenth in pixels, minimum 2</param>
        /// <param name="Src">Source profile</param>
        /// <param name="Dst">Destination profile</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <exception cref="System.ArithmeticException">thrown if the <paramref name="FilterLength"/> argument is greater than 99</exception>
        [Description("A high-pass filter obtained by averaging in a sliding window around every value and subtracting from the original value; the computing time does not depend on the box size")]
        public static unsafe void BoxHighPass(int FilterLength,
                                              Profile Src,
                                              Profile Dst)
        {
            Module1.ProfileBoxHighPass(FilterLength, Src.This, Dst.This);
        }
        /// <summary>Computes a simple integral by accumulating the profile values from left to right</summary>
        /// <param name="Src">Source profile</param>
        /// <param name="Dst">Destination profile</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        [Description("Computes a simple integral by accumulating the profile values from left to right")]
        public static unsafe void Integrate(Profile Src,
                                            Profile Dst)
        {
            // Dst receives the running sum, so with narrow pixel types the accumulated values can
            // exceed the source range.
            Module1.ProfileIntegrate(Src.This, Dst.This);
        }
        /// <summary>Estimates the first derivative by a simple central difference formula (factor 2 omitted)</summary>
        /// <param name="Src">Source profile</param>
        /// <param name="Dst">Destination profile</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        [Description("Estimates the first derivative by a simple central difference formula (factor 2 omitted)")]
        public static unsafe void Derive(Profile Src,
                                         Profile Dst)
        {
            Module1.ProfileDerive(Src.This, Dst.This);
        }
        /// <summary>Detect significant gray-level changes in a 1D profile</summary>
        /// <param name="MinimumStep">Gray-scale level range, for a transition</param>
        /// <param name="Noise">Dead zone range, in gray-scale units</param>
        /// <param name="Polarity">Rising or falling edges</param>
        /// <param name="Dst">Destination profile</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        [Description("Detect significant gray-level changes in a 1D profile")]
        public unsafe void EdgeDetect(int MinimumStep,
                                      int Noise,
                                      Polarities Polarity,
                                      Profile Dst)
        {
            Module1.ProfileEdgeDetect(This, MinimumStep, Noise, (miriRex.Polarities)Polarity, Dst.This);
            GC.KeepAlive(this);
        }
        /// <summary>Detect local minima and/or maxima</summary>
        /// <param name="Polarity">Minima or Maxima</param>
        /// <param name="Dst">Destination profile</param>
        /// <seealso cref="M:miriRexNET.Profile.EdgeDetect(System.Int32,System.Int32,miriRexNET.Polarities,miriRexNET.Profile)"><c>EdgeDetect</c></seealso>
        [Description("Detect local minima and/or maxima")]
        public unsafe void LocalExtrema(Polarities Polarity,
                                        Profile Dst)
        {
            Module1.ProfileLocalExtrema(This, (miriRex.Polarities)Polarity, Dst.This);
            GC.KeepAlive(this);
        }
        /// <summary>The lookup table is defined to subtract a gray-scale level from all pixel values, then multiply by a gain factor, and eventually add an offset. The gain factor is factored for the maximum pixel value, so that pixel values are always within range</summary>
        /// <param name="Gain">Gain factor</param>
        /// <param name="Offset">Gray-scale level offset in digital units</param>
        /// <param name="Type">The pixel type of the profile</param>
        [Description("Defines a lookup table to apply a gain followed by an offset")]
        public unsafe void GainOffset(double Gain,
                                      double Offset,
                                      PixelTypes Type)
        {
            Module1.ProfileGainOffset(This, Gain, Offset, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
        }
        /// <summary>The lookup table is defined so that gray-levels greater than a certain <paramref name="Threshold"/> are turned to white, other turned to black</summary>
        /// <param name="Threshold">Gray-scale level threshold in digital units</param>
        /// <param name="Black">Gray-scale level assigned to pixels lower than <paramref name="Threshold"/></param>
        /// <param name="White">Gray-scale level assigned to pixels greater than <paramref name="Threshold"/></param>
        /// <param name="Type">The pixel type of the profile</param>
        [Description("Defines a lookup table to binarize with a threshold")]
        public unsafe void Threshold(int Threshold,
                                     int Black,
                                     int White,
                                     PixelTypes Type)
        {
            Module1.ProfileThreshold(This, Threshold, Black, White, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
        }
        /// <summary>The lookup table is defined so that gray-levels within <paramref name="Threshold"/> and <paramref name="Threshold"/>+<paramref name="Delta"/> are turned to white, other turned to black or mid-gray</summary>
        /// <param name="Threshold">Gray-scale level threshold, in digital units</param>
        /// <param name="Delta">Range added to <paramref name="Threshold"/></param>
        /// <param name="Black">Sample value assigned to pixels lower than <paramref name="Threshold"/>, in digital units</param>
        /// <param name="MidGray">Sample value assigned to pixels greater than <paramref name="Threshold"/> and lower than <paramref name="Threshold"/>+<paramref name="Delta"/>, in digital units</param>
        /// <param name="White">Sample value assigned to pixels greater than <paramref name="Threshold"/>+<paramref name="Delta"/>, in digital units</param>
        /// <param name="Type">The pixel type of the profile</param>
        /// <seealso cref="M:miriRexNET.Profile.Threshold(System.Int32,System.Int32,System.Int32,miriRexNET.PixelTypes)"><c>Threshold</c></seealso>
        [Description("Prepares a lookup-table for double thresholding, using threshold and threshold+delta limits")]
        public unsafe void BiThreshold(int Threshold,
                                       int Delta,
                                       int Black,
                                       int MidGray,
                                       int White,
                                       PixelTypes Type)
        {
            Module1.ProfileBiThreshold(This, Threshold, Delta, Black, MidGray, White, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
        }
        /// <summary>Reduces the number of significant bits</summary>
        /// <param name="Resolution">Number of significant bits</param>
        /// <param name="Type">The pixel type of the profile</param>
        [Description("Reduces the number of significant bits")]
        public unsafe void Quantize(int Resolution,
                                    PixelTypes Type)
        {
            Module1.ProfileQuantize(This, Resolution, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
        }
        /// <summary>Define a logarithmic or exponential transform (both are used to compress the  data range): this means the log of a sample is stored</summary>
        /// <param name="Inverse">True to define an inverse logarithmic transform i.e. an exponential</param>
        /// <param name="Type">The pixel type of the profile</param>
        [Description("Define a logarithmic or exponential transform")]
        public unsafe void Logarithm([MarshalAs(UnmanagedType.U1)] bool Inverse,
                                     PixelTypes Type)
        {
            Module1.ProfileLogarithm(This, Inverse, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
        }
        /// <summary>Define a Gamma (exponent) transform (range [0..1] by default): this means the contrast is enhanced</summary>
        /// <param name="Exponent">Exponent value, range [0..1]</param>
        /// <param name="Type">The pixel type of the profile</param>
        [Description("Define a Gamma (exponent) transform")]
        public unsafe void Gamma(double Exponent,
                                 PixelTypes Type)
        {
            Module1.ProfileGamma(This, Exponent, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
        }
        /// <summary>The lookup table is defined for a spectral range including red, yellow, green, blue and black, corresponding to increasing gray-level values</summary>
        /// <param name="Inverse">True to inverse the pseudou-color scale</param>
        [Description("Defined a gamut of colors to be mapped to a grayscale")]
        public unsafe void PseudoColor([MarshalAs(UnmanagedType.U1)] bool Inverse)
        {
            Module1.ProfilePseudoColor(This, Inverse);
            GC.KeepAlive(this);
        }
        /// <summary>Set the sample at a given index in a color profile, where component 0 is red, 1 is green and 2 is blue</summary>
        /// <param name="I">index to sample</param>
        /// <param name="Component">0 is red, 1 is green and 2 is blue</param>
        /// <param name="Set">color value to set at index</param>
        /// <exception cref="System.ArithmeticException">thrown if the index is outside the buffer</exception>
        [Description("Access a component of the sample at a given index in a color profile")]
        public unsafe void Sample(int I,
                                  uint Component,
                                  int Set)
        {
            *(int*)Module1.ProfileSample(This, I, Component) = Set;
            GC.KeepAlive(this);
        }
        /// <summary>Get the sample at a given index in a color profile, where component 0 is red, 1 is green and 2 is blue</summary>
        /// <param name="I">index to sample</param>
        /// <param name="Component">0 is red, 1 is green and 2 is blue</param>
        /// <returns>Red, green or blue component value retrieved from profile</returns>
        /// <exception cref="System.ArithmeticException">thrown if the index is outside the buffer</exception>
        [Description("Access a component of the sample at a given index in a color profile")]
        public unsafe int Sample(int I,
                                 uint Component)
        {
            // The value is read as a 32-bit int whatever the pixel type, so it depends on the
            // native layout of each component.
            int Result = *(int*)Module1.ProfileSample(This, I, Component);
            GC.KeepAlive(this);
            return Result;
        }
        /// <summary>Set the sample at a given index in a grayscale profile</summary>
        /// <param name="I">index to sample</param>
        /// <param name="Set">gray-scale value to set at index</param>
        /// <exception cref="System.ArithmeticException">thrown if the index is outside the buffer</exception>
        [Description("Access the sample at a given index in a grayscale profile")]
        public unsafe void Sample(int I,
                                  int Set)
        {
            *(int*)Module1.ProfileSample(This, I) = Set;
            GC.KeepAlive(this);
        }
        /// <summary>Get the sample at a given index in a grayscale profile</summary>
        /// <param name="I">index to sample</param>
        /// <returns>Gray-scale value retrieved from profile</returns>
        /// <exception cref="System.ArithmeticException">thrown if the index is outside the buffer</exception>
        [Description("Access the sample at a given index in a grayscale profile")]
        public unsafe int Sample(int I)
        {
            int Result = *(int*)Module1.ProfileSample(This, I);
            GC.KeepAlive(this);
            return Result;
        }
        /// <summary>Address of the profile data</summary>
        [Description("Address of the profile data")]
        public unsafe IntPtr Buffer
        {
            get
            {
                // Buffer is a pointer field at offset 120; it becomes invalid after Set, Clear, Read
                // or Dispose, which may reallocate or free the data.
                IntPtr Result = new IntPtr(*(void**)((byte*)This + 120));
                GC.KeepAlive(this);
                return Result;
            }
        }
        /// <summary>Profile sample length, in bytes</summary>
        [Description("Profile sample length, in bytes")]
        public unsafe int Pitch
        {
            get
            {
                // Pitch is the per-sample stride in bytes, which differs from Length; for example
                // 100 Rgb samples would need Length times Pitch bytes.
                return *(int*)((byte*)This + 12);
            }
        }
        /// <summary>Draw a plot of the profile data in a rectangular area in the current window, as specified by the property <see cref="P:miriRexNET.Status.DrawTo"><c>Status.DrawTo</c></see></summary>
        /// <param name="X">Rectangle position: horizontal and vertical coordinates of the upper left corner</param>
        /// <param name="Y">Rectangle position: horizontal and vertical coordinates of the upper left corner</param>
        /// <param name="Width">Rectangle size, in pixels</param>
        /// <param name="Height">Rectangle size, in pixels</param>
        /// <param name="Frame">True to draw a rectangular border around the figure</param>
        /// <param name="MinValue">Minimum signal amplitude, in gray-scale units</param>
        /// <param name="MaxValue">Maximum signal amplitude, in gray-scale units</param>
        /// <param name="Sample">Location of the secondary samples</param>
        /// <param name="NumSamples">Number of secondary samples</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <exception cref="System.ArithmeticException">thrown if the x-coordinate is not an integer greater or equal to 0</exception>
        /// <exception cref="System.ArithmeticException">thrown if the y-coordinate is not an integer greater or equal to 0</exception>
        [Description("Draw a plot of the profile data in a rectangular area in the current window, as specified by the property Status::DrawTo")]
        public unsafe void Plot(int X,
                                int Y,
                                int Width,
                                int Height,
                                [MarshalAs(UnmanagedType.U1)] bool Frame,
                                int MinValue,
                                int MaxValue,
                                IntPtr Sample,
                                int NumSamples)
        {
            // Sample must point to NumSamples ints, or be null when NumSamples is 0.
            Module1.ProfilePlot(This, X, Y, Width, Height, Frame, MinValue, MaxValue, (int*)(void*)Sample, NumSamples);
            GC.KeepAlive(this);
        }
        /// <summary>Image pixel type, an enumerated value in <see cref="T:miriRexNET.PixelTypes"><c>PixelTypes</c></see>; one of <see cref="F:miriRexNET.PixelTypes.Gray"><c>Gray</c></see>, <see cref="F:miriRexNET.PixelTypes.Gray16"><c>Gray16</c></see>, <see cref="F:miriRexNET.PixelTypes.Gray32"><c>Gray32</c></see>, <see cref="F:miriRexNET.PixelTypes.Rgb"><c>Rgb</c></see></summary>
        [Description("Image pixel type, an enumerated value in PixelTypes; one of Gray, Gray16, Gray32, Rgb")]
        public unsafe PixelTypes Type
        {
            get
            {
                // Type is read at offset 16 and cast by value to the managed PixelTypes
                // enumeration.
                int Result = *(int*)((byte*)This + 16);
                GC.KeepAlive(this);
                return (PixelTypes)Result;
            }
        }
        /// <summary>Profile data scaling factor; for internal use only</summary>
        [Description("Profile data scaling factor; for internal use only")]
        public unsafe int Scale
        {
            get
            {
                return *(int*)((byte*)This + 20);
            }
        }
        /// <summary>Number of pixels or samples of the full profile</summary>
        [Description("Number of pixels or samples of the full profile")]
        public unsafe int StoreLength
        {
            get
            {
                return *(int*)((byte*)This + 24);
            }
        }
        /// <summary>Load a <see cref="T:miriRexNET.Profile"><c>Profile</c></see> from a disk file. The file attributes specify the width, height and pixel type of the <see cref="T:miriRexNET.Profile"><c>Profile</c></see> data and ancillary information</summary>
        /// <param name="PathName">Profile PathName</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <exception cref="System.IO.FileLoadException">thrown if the file is not successfully loaded</exception>
        [Description("Load the Profile data from a file (ASCII or UNICODE path and name)")]
        public unsafe void Read(String PathName)
        {
            char* PathName_0;
            IntPtr Marshal_0;
            // The path is copied into unmanaged UTF-16 memory because the native call takes a
            // wide-char pointer.
            Marshal_0 = Marshal.StringToHGlobalUni(PathName);
            PathName_0 = (char*)(void*)Marshal_0;
            // If ProfileRead throws, the unmanaged string copy is still freed.
            try
            {
                Module1.ProfileRead(This, PathName_0);
            }
            finally
            {
                // The copy is freed only after the native call returns, because the native code reads
                // the path during that call.
                Marshal.FreeHGlobal((IntPtr)PathName_0);
            }
            GC.KeepAlive(this);
        }
        /// <summary>Load a <see cref="T:miriRexNET.Profile"><c>Profile</c></see> from a disk file. The file attributes specify the width, height and pixel type of the <see cref="T:miriRexNET.Profile"><c>Profile</c></see> data and ancillary information</summary>
        /// <param name="PathName">Image PathName (ASCII path)</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        /// <exception cref="System.IO.FileLoadException">thrown if the file is not successfully loaded</exception>
        [Description("Load the Profile data from a file (ASCII or UNICODE path and name)")]
        public unsafe void Read(sbyte* PathName)
        {
            Module1.ProfileRead(This, PathName);
            GC.KeepAlive(this);
        }
        /// <summary>Save a <see cref="T:miriRexNET.Profile"><c>Profile</c></see> to a disk file, along with its pixel type and other ancillary information</summary>
        /// <param name="PathName">Profile PathName</param>
        /// <exception cref="System.IO.FileLoadException">thrown if the file is not successfully created</exception>
        [Description("Save the Profile data to a file (ASCII or UNICODE path and name)")]
        public unsafe void Write(String PathName)
        {
            char* PathName_0;
            IntPtr Marshal_0;
            Marshal_0 = Marshal.StringToHGlobalUni(PathName);
            PathName_0 = (char*)(void*)Marshal_0;
            // Same marshalling as Read: the string copy lives only for the duration of this native
            // call.
            try
            {
                Module1.ProfileWrite(This, PathName_0);
            }
            finally
            {
                Marshal.FreeHGlobal((IntPtr)PathName_0);
            }
            GC.KeepAlive(this);
        }
        /// <summary>Save a <see cref="T:miriRexNET.Profile"><c>Profile</c></see> to a disk file, along with its pixel type and other ancillary information</summary>
        /// <param name="PathName">Profile PathName (ASCII path)</param>
        /// <exception cref="System.IO.FileLoadException">thrown if the file is not successfully created</exception>
        [Description("Save the Profile data to a file (ASCII or UNICODE path and name)")]
        public unsafe void Write(sbyte* PathName)
        {
            Module1.ProfileWrite(This, PathName);
            GC.KeepAlive(this);
        }
        /// <summary>Sets a region of interest (window) for other functions to use, within the image reference by this <see cref="T:miriRexNET.Profile"><c>Profile</c></see>. The window only applies to this object and not to the source image</summary>
        /// <param name="Src">Source image</param>
        /// <exception cref="System.InsufficientMemoryException">thrown if there is not enough memory for the operation</exception>
        [Description("Sets the size of the underlying image; needs to be called before drawing")]
        public unsafe void SetWindow(Image Src)
        {
            Module1.ProfileSetWindow(This, Src.This);
            GC.KeepAlive(this);
        }
        /// <summary>Upper left point abscissa, in pixels</summary>
        [Description("Upper left point abscissa, in pixels")]
        public unsafe int X
        {
            get
            {
                return *(int*)((byte*)This + 28);
            }
            set
            {
                *(int*)((byte*)This + 28) = value;
            }
        }
        /// <summary>Upper left point ordinate, in pixels, top-down</summary>
        [Description("Upper left point ordinate, in pixels, top-down")]
        public unsafe int Y
        {
            get
            {
                return *(int*)((byte*)This + 32);
            }
            set
            {
                *(int*)((byte*)This + 32) = value;
            }
        }
        /// <summary>Rectangle dimension, in pixels, horizontally; Shape is a <see cref="P:miriRexNET.DraggingHandles.ARect"><c>DraggingHandles.ARect</c></see> or <see cref="P:miriRexNET.DraggingHandles.AEllipse"><c>DraggingHandles.AEllipse</c></see> only</summary>
        [Description("Number of pixels, horizontally")]
        public unsafe int Width
        {
            get
            {
                return *(int*)((byte*)This + 36);
            }
            set
            {
                *(int*)((byte*)This + 36) = value;
            }
        }
        /// <summary>Rectangle dimension, in pixels, vertically; Shape is a <see cref="P:miriRexNET.DraggingHandles.ARect"><c>DraggingHandles.ARect</c></see> or <see cref="P:miriRexNET.DraggingHandles.AEllipse"><c>DraggingHandles.AEllipse</c></see> only</summary>
        [Description("Number of pixels, vertically")]
        public unsafe int Height
        {
            get
            {
                return *(int*)((byte*)This + 40);
            }
            set
            {
                *(int*)((byte*)This + 40) = value;
            }
        }
        /// <summary>Abscissa of the profile column</summary>
        [Description("Abscissa of the profile column")]
        public unsafe int XCol
        {
            get
            {
                return *(int*)((byte*)This + 80);
            }
            set
            {
                *(int*)((byte*)This + 80) = value;
            }
        }
        /// <summary>Ordinate of the profile row</summary>
        [Description("Ordinate of the profile row")]
        public unsafe int YRow
        {
            get
            {
                return *(int*)((byte*)This + 84);
            }
            set
            {
                *(int*)((byte*)This + 84) = value;
            }
        }
        /// <summary>Length of the transverse profiles used for computation</summary>
        [Description("Length of the transverse profiles used for computation")]
        public unsafe int Breadth
        {
            get
            {
                return *(int*)((byte*)This + 88);
            }
            set
            {
                *(int*)((byte*)This + 88) = value;
            }
        }
        /// <summary>True for a thick profile, i.e. a sum of rows/columns, false for a thin profile</summary>
        [Description("True for a thick profile, i.e. a sum of rows/columns, false for a thin profile")]
        public unsafe bool IsSum
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                *((bool*)((byte*)This + 92)) = value;
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *((byte*)This + 92) != 0;
            }
        }
        /// <summary>Specifies the direction of the sampling area: <see cref="P:miriRexNET.DraggingHandles.NHandle"><c>DraggingHandles.NHandle</c></see> for rows, <see cref="P:miriRexNET.DraggingHandles.WHandle"><c>DraggingHandles.WHandle</c></see> for columns, <see cref="P:miriRexNET.DraggingHandles.AllHandle"><c>DraggingHandles.AllHandle</c></see> for an oblique line</summary>
        /// <seealso cref="P:miriRexNET.Profile.IsSum" />
        [Description("Specifies the direction of the sampling area: NHandle for rows, WHandle for columns, AllHandle for an oblique line")]
        public unsafe DraggingHandles Direction
        {
            get
            {
                return (DraggingHandles)(*(int*)((byte*)This + 96));
            }
            set
            {
                *(int*)((byte*)This + 96) = (int)(value);
            }
        }
        /// <summary>Each draggable handle is displayed in <paramref name="Handles"/>, allowing analysis by this interaction tool. The standard convention is to define the same rectangular window for a <see cref="T:miriRexNET.Profile"><c>Profile</c></see> and other tools such as <see cref="T:miriRexNET.Spectrum"><c>Spectrum</c></see> that are assigned to the same <see cref="T:miriRexNET.Image"><c>Image</c></see>. When Shape is <see cref="P:miriRexNET.DraggingHandles.NHandle"><c>DraggingHandles.NHandle</c></see>, the target is the current row of interest; when Shape is <see cref="P:miriRexNET.DraggingHandles.WHandle"><c>DraggingHandles.WHandle</c></see>, the target is the current column of interest</summary>
        /// <param name="Handles">True to show draggable handles</param>
        /// <exception cref="System.ArithmeticException">thrown if size argument is less than 2</exception>
        [Description("Draw a thin or thick line at the profile abscissa or ordinate (column or row)")]
        public unsafe void Draw([MarshalAs(UnmanagedType.U1)] bool Handles)
        {
            Module1.ProfileDraw(This, Handles);
            GC.KeepAlive(this);
        }
        /// <summary>Dragging handles are defined for a <see cref="P:miriRexNET.DraggingHandles.WHandle"><c>DraggingHandles.WHandle</c></see> or a <see cref="P:miriRexNET.DraggingHandles.NHandle"><c>DraggingHandles.NHandle</c></see> shape at the position of this <see cref="T:miriRexNET.Profile"><c>Profile</c></see>. The handle under the cursor is saved in the <see cref="P:miriRexNET.Spotting.Handle"><c>Spotting.Handle</c></see> property, together with <paramref name="CursorX"/> and <paramref name="CursorY"/>. The positions may be duplicated directly in the <see cref="P:miriRexNET.Status.DraggingHandle"><c>Status.DraggingHandle</c></see> structure. Visually, handles representing draggable vertices are square and should not overlap (Visual Basic Help)</summary>
        /// <param name="CursorX">Cursor position: abscissa, in pixels</param>
        /// <param name="CursorY">Cursor position: ordinate, in pixels</param>
        /// <returns>An enumerated value specifying the handle under the pointer: <see cref="P:miriRexNET.DraggingHandles.NoHandle"><c>DraggingHandles.NoHandle</c></see> when the cursor hits the <see cref="T:miriRexNET.Profile"><c>Profile</c></see>, or one of <see cref="P:miriRexNET.DraggingHandles.NHandle"><c>DraggingHandles.NHandle</c></see>, <see cref="P:miriRexNET.DraggingHandles.WHandle"><c>DraggingHandles.WHandle</c></see>, <see cref="P:miriRexNET.DraggingHandles.FourCorners"><c>DraggingHandles.FourCorners</c></see></returns>
        [Description("Returns the dragging handle under the cursor")]
        public unsafe DraggingHandles HitHandle(int CursorX,
                                                int CursorY)
        {
            miriRex.DraggingHandles Result = Module1.ProfileHitHandle(This, CursorX, CursorY);
            GC.KeepAlive(this);
            return (DraggingHandles)Result;
        }
        /// <summary>Returns the value of the <see cref="P:miriRexNET.Spotting.Handle"><c>Spotting.Handle</c></see> property last set by the subprogram <see cref="M:miriRexNET.Profile.HitHandle(System.Int32,System.Int32)"><c>Profile.HitHandle</c></see>. Those node identities are returned by the latter subprogram in the <see cref="P:miriRexNET.Spotting.Handle"><c>Spotting.Handle</c></see> property</summary>
        /// <returns>An enumerated value specifying the handle last accessed when the property <see cref="M:miriRexNET.Profile.HitHandle(System.Int32,System.Int32)"><c>Profile.HitHandle</c></see> was set</returns>
        [Description("Returns the last handle that was hit")]
        public unsafe DraggingHandles Handle
        {
            get
            {
                // The last handle found by HitHandle, stored at offset 100, just before the strip
                // at 104.
                int Result = *(int*)((byte*)This + 100);
                GC.KeepAlive(this);
                return (DraggingHandles)Result;
            }
        }
        /// <summary>it is called by the event procedure to move a handle (draggable vertex) to an arbitrary position specified by <paramref name="CursorX"/> and <paramref name="CursorY"/>. The value of the property <see cref="P:miriRexNET.Status.DraggingHandle"><c>Status.DraggingHandle</c></see> specifies the shape to be moved</summary>
        /// <param name="CursorX">target abscissa</param>
        /// <param name="CursorY">target ordinate</param>
        [Description("Move the current handle")]
        public unsafe void Drag(int CursorX,
                                int CursorY)
        {
            Module1.ProfileDrag(This, CursorX, CursorY);
            GC.KeepAlive(this);
        }
        /// <summary>Finalizes an instance of the <see cref="Profile"/> class.</summary>
        ~Profile()
        {
            Release();
        }
        /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
        /// <param name="Disposing">Set <c>True</c> to release managed resources, else only unmanaged ones.</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
        {
            // Both branches release only the native object; there is no managed state to dispose.
            if (Disposing)
            {
                Release();
            }
            else
            {
                Release();
            }
        }
        /// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</summary>
        /// <seealso cref="M:System.IDisposable.Dispose"><c>Dispose</c></seealso>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
