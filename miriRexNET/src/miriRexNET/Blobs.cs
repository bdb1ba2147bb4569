using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using miriRex;

namespace miriRexNET
{
    using static Module1;

    /// <summary>
    /// The main object for blob analysis. It holds a description of all blobs
    /// segmented from the image and computes features from them
    /// </summary>
    [Description("The main object for blob analysis. It holds a description of all blobs " +
        "segmented from the image and computes features from them")]
    public unsafe class Blobs : IDisposable
    {
        /// <summary>
        /// Raw pointer to the native blob set. Every member dereferences it without a null check,
        /// so it must point to a live object for as long as this wrapper is used.
        /// </summary>
        public unsafe miriRex.Blobs* This;

        /// <summary>
        /// True only when this wrapper created the native object and so must delete it. False for a
        /// wrapper built around a pointer owned elsewhere.
        /// </summary>
        public bool Allocated;

        /// <summary>
        /// Finalizer
        /// </summary>
        [Description("Finalizer")]
        private unsafe void  ReleaseNative()
        {
            // Only an owned object is deleted. A wrapper made by the pointer constructor leaves
            // the native object to its real owner, so disposing it frees nothing.
            if (Allocated)
            {
                // The pointer is read once into a local so the null test and both calls below act
                // on the same value.
                miriRex.Blobs* ThisValue = This;
                if (ThisValue != null)
                {
                    // This call gets the pointer while the object still exists. It must stay
                    // before the delete, because the pointer refers to freed memory afterwards.
                    ha(ThisValue);
                    Module1.delete(ThisValue);
                }
            }
            // The field is cleared whether or not anything was deleted. A second Dispose or
            // Destroy then finds null and skips the delete instead of freeing the same block
            // twice.
            This = null;
        }

        /// <summary>
        /// Creates a void Blobs object
        /// </summary>
        [Description("Creates a void Blobs object")]
        public unsafe Blobs()
        {
            // Set before allocating, so this wrapper always counts as the owner, even when the
            // allocation below yields null.
            Allocated = true;
            // Raw allocation of 472 bytes, cast to the native type. The block must be at least as
            // large as the native object, or the constructor call below writes past it.
            miriRex.Blobs* ThisValue = (miriRex.Blobs*) Module1.@new(472);
            // Mem_OK is set only after construction returns. If the native constructor throws, the
            // finally block frees the raw block so it does not leak; on success, ownership passes
            // to This.
            bool Mem_OK = false;
            miriRex.Blobs* Result;
            try
            {
                // When allocation returns null, no constructor runs and This stays null. Any later
                // member that dereferences This would then fault.
                if (ThisValue != null)
                {
                    Result = alq(ThisValue);
                }
                else
                {
                    Result = null;
                }
                Mem_OK = true;
            }
            finally
            {
                if (!Mem_OK)
                    Module1.delete(ThisValue);
            }
            // The pointer is published only after construction succeeds, so a failed constructor
            // never leaves This pointing at a freed block.
            This = Result;
            // Keeps the wrapper reachable until the native construction above has finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Initializing constructor (reserved)
        /// </summary>
        [Description("Initializing constructor (reserved)")]
        public unsafe Blobs(miriRex.Blobs* This)
        {
            // Non-owning wrapper: ReleaseNative will neither call into nor delete this pointer, so
            // the caller must keep the native object alive longer than this wrapper.
            Allocated = false;
            this.This = This;
        }

        /// <summary>
        /// The number of blobs detected
        /// </summary>
        [Description("The number of blobs detected")]
        public unsafe int NumBlobs
        {
            get
            {
                // Reads the native field directly. The count reflects the last segmentation or
                // append call, and no KeepAlive is needed because no native function is called.
                return This->NumBlobs;
            }
        }

        /// <summary>
        /// Class number to be assigned to the segmented blobs
        /// </summary>
        [Description("Class number to be assigned to the segmented blobs")]
        public unsafe int DefaultClass
        {
            get
            {
                // Read and write go straight to the native field, so a new value affects only
                // blobs produced by later segmentation calls on this object.
                return This->DefaultClass;
            }
            set
            {
                // No range check is made here; any int is stored as given.
                This->DefaultClass = value;
            }
        }

        /// <summary>
        /// Decompose a region of an image in blobs by uniform thresholding; the threshold value is chosen automatically by an optimization rule
        /// </summary>
        [Description("Decompose a region of an image in blobs by uniform thresholding; the threshold value is chosen automatically by an optimization rule")]
        public unsafe void Segment(Region Mask, Image Src, int BelowThreshold, int AboveThreshold, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea, 
			[MarshalAs(UnmanagedType.U1)] bool SameClass)
        {
            // The overloads differ only in parameter order and types, so the argument order picks
            // the thresholding mode. Mask.This and Src.This are dereferenced, so a null Mask or
            // Src throws here before any native call.
            alr(This, Mask.This, Src.This, BelowThreshold, AboveThreshold, Connexity8, MinimumArea, MaximumArea, SameClass);
            // Keeps this wrapper reachable until the native call has returned, because the pointer
            // is the last use of the object in this method.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Decompose an image in blobs by uniform thresholding; the threshold value is chosen midway of two specified colors
        /// </summary>
        [Description("Decompose an image in blobs by uniform thresholding; the threshold value is chosen midway of two specified colors")]
        public unsafe int Segment(Region Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea)
        {
            // The returned int comes straight from the native call and is passed back unchanged.
            int __ret = alr(This, Mask.This, Src.This, Above, Connexity8, MinimumArea, MaximumArea);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Decompose an image in blobs by adaptive thresholding; the threshold value is anoffset to the local mean
        /// </summary>
        [Description("Decompose an image in blobs by adaptive thresholding; the threshold value is anoffset to the local mean")]
        public unsafe void Segment(byte Background, byte Foreground, Region Mask, Image Src, 
			[MarshalAs(UnmanagedType.U1)] bool Above, [MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea)
        {
            // Background and Foreground are bytes, so they take values 0 to 255; wider values must
            // be clamped by the caller before the call.
            alr(This, Background, Foreground, Mask.This, Src.This, Above, Connexity8, MinimumArea, MaximumArea);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Decompose an image in blobs by uniform thresholding
        /// </summary>
        [Description("Decompose an image in blobs by uniform thresholding")]
        public unsafe void Segment(int Size, int Noise, Region Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea)
        {
            // This overload and the next one with Size and Noise in front of Image are told apart
            // only by whether a Region mask is given.
            alr(This, Size, Noise, Mask.This, Src.This, Above, Connexity8, MinimumArea, MaximumArea);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Decompose an image in blobs by uniform thresholding; the threshold value is chosen automatically by an optimization rule
        /// </summary>
        [Description("Decompose an image in blobs by uniform thresholding; the threshold value is chosen automatically by an optimization rule")]
        public unsafe int Segment(int Threshold, Region Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea)
        {
            // A leading int threshold chooses this overload over the Size/Noise one, which starts
            // with two ints.
            int __ret = alr(This, Threshold, Mask.This, Src.This, Above, Connexity8, MinimumArea, MaximumArea);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Decompose an image in blobs by double thresholding
        /// </summary>
        [Description("Decompose an image in blobs by double thresholding")]
        public unsafe void Segment(Image Src, int BelowThreshold, int AboveThreshold, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea, 
			[MarshalAs(UnmanagedType.U1)] bool SameClass)
        {
            // The overloads without a Region pass no mask to the native call.
            alr(This, Src.This, BelowThreshold, AboveThreshold, Connexity8, MinimumArea, MaximumArea, SameClass);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Decompose an image in blobs by uniform thresholding
        /// </summary>
        [Description("Decompose an image in blobs by uniform thresholding")]
        public unsafe int Segment(Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea)
        {
            // Same call shape as the masked overload, minus the mask.
            int __ret = alr(This, Src.This, Above, Connexity8, MinimumArea, MaximumArea);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Decompose an image in blobs by uniform thresholding
        /// </summary>
        [Description("Decompose an image in blobs by uniform thresholding")]
        public unsafe void Segment(int Size, int Noise, Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea)
        {
            // Passes Size and Noise through unchanged; no check is made here.
            alr(This, Size, Noise, Src.This, Above, Connexity8, MinimumArea, MaximumArea);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Decompose an image in blobs by uniform thresholding; the threshold value is chosen automatically by an optimization rule
        /// </summary>
        [Description("Decompose an image in blobs by uniform thresholding; the threshold value is chosen automatically by an optimization rule")]
        public unsafe int Segment(int Threshold, Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, 
			[MarshalAs(UnmanagedType.U1)] bool Connexity8, int MinimumArea, int MaximumArea)
        {
            // The returned value is forwarded as the native code produced it.
            int __ret = alr(This, Threshold, Src.This, Above, Connexity8, MinimumArea, MaximumArea);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Surface of a blob, i.e. the number of pixels it comprises
        /// </summary>
        [Description("Surface of a blob, i.e. the number of pixels it comprises")]
        public unsafe int Area(int BlobIndex)
        {
            // BlobIndex is passed unchecked; valid values are decided by the native side.
            int __ret = als(This, BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Surface of a blob, in calibrated units
        /// </summary>
        [Description("Surface of a blob, in calibrated units")]
        public unsafe double WorldArea(Geometry Calibrator, int BlobIndex)
        {
            // Calibrator.This is dereferenced, so a null Calibrator throws before the native call.
            double __ret = alt(This, Calibrator.This, BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Surface of a blob, in calibrated units
        /// </summary>
        [Description("Surface of a blob, in calibrated units")]
        public unsafe double WorldArea(int BlobIndex)
        {
            // This overload takes no calibrator argument and passes only the blob index.
            double __ret = alt(This, BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the blob area (after holes have been filled), in pixels
        /// </summary>
        [Description("Compute the blob area (after holes have been filled), in pixels")]
        public unsafe int FilledArea(int BlobIndex)
        {
            // Holes are counted in this area, so the result is never smaller than Area for the
            // same blob by definition of filling.
            int __ret = alu(This, BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Area of the tightest convex polygon that contains the blob
        /// </summary>
        [Description("Area of the tightest convex polygon that contains the blob")]
        public unsafe int ConvexArea(int BlobIndex)
        {
            // Returns an int pixel count, like Area.
            int __ret = alv(This, BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Test if the given blob touches the image border; if this is the case, the blob might be incomplete
        /// </summary>
        [Description("Test if the given blob touches the image border; if this is the case, the blob might be incomplete")]
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Border(int BlobIndex, Image Src)
        {
            // The image is needed here because the border test depends on the image extent, not
            // only on the blob.
            bool __ret = alz(This, BlobIndex, Src.This);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Length of a blob outline
        /// </summary>
        [Description("Length of a blob outline")]
        public unsafe int Perimeter(int BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Connexity8)
        {
            // Connexity8 is marshalled as a single byte, matching a native one-byte bool.
            int __ret = ame(This, BlobIndex, Connexity8);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Length of a blob outline, including holes; for the external outline only, use Perimeter
        /// </summary>
        [Description("Length of a blob outline, including holes; for the external outline only, use Perimeter")]
        public unsafe int FullPerimeter(int BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Connexity8)
        {
            // Counts hole outlines as well, so for a blob with holes it exceeds Perimeter computed
            // with the same connexity.
            int __ret = amf(This, BlobIndex, Connexity8);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Checks the containment relation of the blob to the specified rectangular window
        /// </summary>
        [Description("Checks the containment relation of the blob to the specified rectangular window")]
        public unsafe RangeMode WindowBlob(int BlobIndex, int X, int Y, int Width, int Height)
        {
            // The native int is cast to the managed enum, so both enums must keep the same numeric
            // values.
            RangeMode __ret = (RangeMode) amg(This, BlobIndex, X, Y, Width, Height);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Checks the containment relation of the blob to the specified region
        /// </summary>
        [Description("Checks the containment relation of the blob to the specified region")]
        public unsafe RangeMode RegionBlob(int BlobIndex, Region Src)
        {
            // Same cast rule as WindowBlob: managed and native RangeMode values must match.
            RangeMode __ret = (RangeMode) amh(This, BlobIndex, Src.This);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the median grayscale value of the blob pixels in the given image
        /// </summary>
        [Description("Compute the median grayscale value of the blob pixels in the given image")]
        public unsafe int Median(int BlobIndex, Image Src)
        {
            // Gray-level statistics are read from Src, so Src must be the image the blobs lie on
            // for the values to mean anything.
            int __ret = amk(This, BlobIndex, Src.This);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the lowest grayscale value of the blob pixels in the given image
        /// </summary>
        [Description("Compute the lowest grayscale value of the blob pixels in the given image")]
        public unsafe int Minimum(int BlobIndex, Image Src)
        {
            // Returned as int, whatever the pixel type of Src.
            int __ret = aml(This, BlobIndex, Src.This);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the highest grayscale value of the blob pixels in the given image
        /// </summary>
        [Description("Compute the highest grayscale value of the blob pixels in the given image")]
        public unsafe int Maximum(int BlobIndex, Image Src)
        {
            // Returned as int, whatever the pixel type of Src.
            int __ret = amm(This, BlobIndex, Src.This);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Sum of the gray levels of all pixels in the blob
        /// </summary>
        [Description("Sum of the gray levels of all pixels in the blob")]
        public unsafe int Mass(int BlobIndex, Image Src)
        {
            // Sum held in an int. For example, 1000 pixels at level 200 give 200000. With 8-bit
            // pixels at 255, about 8,421,505 pixels or more exceed 2,147,483,647 and cannot be
            // represented.
            int __ret = amn(This, BlobIndex, Src.This);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Computes the histogram of all the pixels spanned by one or more blobs
        /// </summary>
        [Description("Computes the histogram of all the pixels spanned by one or more blobs")]
        public unsafe void PixelHistogram(int BlobIndex, Image Src, Histogram Dst, 
			[MarshalAs(UnmanagedType.U1)] bool Clear)
        {
            // Clear is passed through to the native call; with false, counts can add to what Dst
            // already holds, so several calls can accumulate into one histogram.
            amq(This, BlobIndex, Src.This, Dst.This, Clear);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Path formed by the pixels on the external outline of the given blob(s)
        /// </summary>
        [Description("Path formed by the pixels on the external outline of the given blob(s)")]
        public unsafe void Outline(int BlobIndex, Image Src, Path Dst)
        {
            // The result is written into Dst; the wrapper neither creates nor returns a path.
            amr(This, BlobIndex, Src.This, Dst.This);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The tightest convex polygon that contains the blob
        /// </summary>
        [Description("The tightest convex polygon that contains the blob")]
        public unsafe void ConvexHull(int BlobIndex, Image Src, Path Dst)
        {
            // The hull is written into Dst, which the caller supplies.
            ams(This, BlobIndex, Src.This, Dst.This);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Evaluates the given weighted feature for the desired blobs
        /// </summary>
        [Description("Evaluates the given weighted feature for the desired blobs")]
        public unsafe void Evaluate(Geometry Calibrator, Features Feature, Image Src, BlobSelection BlobIndex)
        {
            // The managed Features value is cast to the native enum and BlobSelection to int. Both
            // casts keep the numeric value, so the enum values must line up with the native ones.
            amt(This, Calibrator.This, (miriRex.Features)Feature, Src.This, (int) BlobIndex);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Evaluates the given feature for the desired blobs
        /// </summary>
        [Description("Evaluates the given feature for the desired blobs")]
        public unsafe void Evaluate(Features Feature, Image Src, BlobSelection BlobIndex)
        {
            // Same as the calibrated overload, but without a Geometry argument.
            amt(This, (miriRex.Features)Feature, Src.This, (int) BlobIndex);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Select blobs by checking inclusion in a range of values of a continuous feature
        /// </summary>
        [Description("Select blobs by checking inclusion in a range of values of a continuous feature")]
        public unsafe void ByFeatureSelect(Features Feature, Image Src, float Minimum, float Maximum, 
			SelectionMode Selection, RangeMode Range)
        {
            // The float bounds pick this overload. Integer literals such as 10 and 20 bind to the
            // int overload below instead.
            amu(This, (miriRex.Features)Feature, Src.This, Minimum, Maximum, (miriRex.SelectionMode)Selection, (miriRex.RangeMode)Range);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Select blobs by checking inclusion in a range of values of a discrete feature
        /// </summary>
        [Description("Select blobs by checking inclusion in a range of values of a discrete feature")]
        public unsafe void ByFeatureSelect(Features Feature, Image Src, int Minimum, int Maximum, 
			SelectionMode Selection, RangeMode Range)
        {
            // Integer bounds are passed unchanged.
            amu(This, (miriRex.Features)Feature, Src.This, Minimum, Maximum, (miriRex.SelectionMode)Selection, (miriRex.RangeMode)Range);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Selects the blobs that touch the image edges and are probably incomplete
        /// </summary>
        [Description("Selects the blobs that touch the image edges and are probably incomplete")]
        public unsafe void BorderSelect(Region Src, [MarshalAs(UnmanagedType.U1)] bool Connexity8, 
			SelectionMode Selection)
        {
            // The Region overload also takes a connexity flag; the Image overload does not.
            amv(This, Src.This, Connexity8, (miriRex.SelectionMode)Selection);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Selects the blobs that touch the image edges and are probably incomplete
        /// </summary>
        [Description("Selects the blobs that touch the image edges and are probably incomplete")]
        public unsafe void BorderSelect(Image Src, SelectionMode Selection)
        {
            // Uses the image extent as the border.
            amv(This, Src.This, (miriRex.SelectionMode)Selection);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Select blobs by checking the relation of their bounding box to a rectangular window
        /// </summary>
        [Description("Select blobs by checking the relation of their bounding box to a rectangular window")]
        public unsafe void BoxInWindowSelect(int X, int Y, int Width, int Height, SelectionMode Selection, RangeMode Range)
        {
            // The window is given as origin plus size, all unchecked here.
            amw(This, X, Y, Width, Height, (miriRex.SelectionMode)Selection, (miriRex.RangeMode)Range);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Select blobs by checking the relation to a rectangular window
        /// </summary>
        [Description("Select blobs by checking the relation to a rectangular window")]
        public unsafe void BlobInWindowSelect(int X, int Y, int Width, int Height, SelectionMode Selection, RangeMode Range)
        {
            // Differs from BoxInWindowSelect in that the blob itself, not its bounding box, is
            // tested against the window.
            amx(This, X, Y, Width, Height, (miriRex.SelectionMode)Selection, (miriRex.RangeMode)Range);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Select blobs by checking the relation to an arbitrary region
        /// </summary>
        [Description("Select blobs by checking the relation to an arbitrary region")]
        public unsafe void BlobInRegionSelect(Region Src, SelectionMode Selection, RangeMode Range)
        {
            // Src.This is dereferenced, so a null region throws before the call.
            amy(This, Src.This, (miriRex.SelectionMode)Selection, (miriRex.RangeMode)Range);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Number of blobs currently selected
        /// </summary>
        [Description("Number of blobs currently selected")]
        public unsafe int NumSelectedBlobs
        {
            get
            {
                // Direct field read, reflecting the selection calls made so far.
                return This->NumSelectedBlobs;
            }
        }

        /// <summary>
        /// Finds the first blob with the smallest or largest value of a desired feature
        /// </summary>
        [Description("Finds the first blob with the smallest or largest value of a desired feature")]
        public unsafe int ByFeatureFirst(Features Feature, Image Src, [MarshalAs(UnmanagedType.U1)] bool Increasing)
        {
            // Increasing picks whether the smallest or the largest value is sought.
            int __ret = amz(This, (miriRex.Features)Feature, Src.This, Increasing);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Sort the selected blobs on the value of the given feature
        /// </summary>
        [Description("Sort the selected blobs on the value of the given feature")]
        public unsafe void ByFeatureSort(Features Feature, Image Src, [MarshalAs(UnmanagedType.U1)] bool Increasing)
        {
            // Reorders the selected blobs in place on the native side.
            ana(This, (miriRex.Features)Feature, Src.This, Increasing);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Modifies the designated blobs to replace them by their convex hulls
        /// </summary>
        [Description("Modifies the designated blobs to replace them by their convex hulls")]
        public unsafe void Convexify(BlobSelection BlobIndex)
        {
            // Changes the blobs themselves, so features computed earlier may no longer match their
            // shapes.
            anb(This, (int) BlobIndex);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Add room for a new feature that is defined and computed by the user
        /// </summary>
        [Description("Add room for a new feature that is defined and computed by the user")]
        public unsafe Features AppendUserFeature(PixelTypes Type)
        {
            // The native result is cast to the managed Features enum. It can be a value not named
            // in the enum, so switch statements on it need a default case.
            Features __ret = (Features) anc(This, (miriRex.PixelTypes)Type);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Type of the given feature
        /// </summary>
        [Description("Type of the given feature")]
        public unsafe PixelTypes Type(Features Feature)
        {
            // The native type code is cast to the managed PixelTypes, so numeric values must
            // match.
            PixelTypes __ret = (PixelTypes) ane(This, (miriRex.Features)Feature);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Name of the given feature
        /// </summary>
        [Description("Name of the given feature")]
        public unsafe string UnicodeName(Features Feature)
        {
            // new string copies the UTF-16 characters up to the first null terminator. The
            // returned string does not keep the native buffer alive, and nothing is freed here.
            string __ret = new string(anf(This, (miriRex.Features)Feature));
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Tells if a given feature has been computed for a given blob
        /// </summary>
        [Description("Tells if a given feature has been computed for a given blob")]
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsComputed(int Index, Features Feature)
        {
            // Index is passed unchecked.
            bool __ret = ang(This, Index, (miriRex.Features)Feature);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Set the value of a discrete feature of a selected object
        /// </summary>
        [Description("Get the value of a discrete feature of a selected object")]
        public unsafe void IntFeature(int Index, Features Feature, int Set)
        {
            *anh(This, Index, (miriRex.Features)Feature) = Set;
            // The store above goes through the pointer returned by the native call, so it changes
            // the feature value held natively.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Get the value of a discrete feature of a selected object
        /// </summary>
        [Description("Get the value of a discrete feature of a selected object")]
        public unsafe int IntFeature(int Index, Features Feature)
        {
            // Reads through the same pointer as the setter. The pointer is dereferenced at once
            // and not kept.
            int __ret = *anh(This,Index, (miriRex.Features)Feature);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Set the value of a continuous feature of a selected object
        /// </summary>
        [Description("Get the value of a continuous feature of a selected object")]
        public unsafe void FloatFeature(int Index, Features Feature, float Set)
        {
            *ani(This, Index, (miriRex.Features)Feature) = Set;
            // The store above writes the float through the returned native pointer.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Get the value of a continuous feature of a selected object
        /// </summary>
        [Description("Get the value of a continuous feature of a selected object")]
        public unsafe float FloatFeature(int Index, Features Feature)
        {
            // Reads the float through the native pointer right away.
            float __ret = *ani(This, Index, (miriRex.Features)Feature);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Raw blob index for use in the individual blob operations; reserved use
        /// </summary>
        [Description("Raw blob index for use in the individual blob operations; reserved use")]
        public unsafe int StraightIndex(int BlobIndex)
        {
            // Maps the given index to the raw index used natively.
            int __ret = anj(This, BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Discards all blobs
        /// </summary>
        [Description("Discards all blobs")]
        public unsafe void ClearBlobs()
        {
            // Discards the blobs but keeps the native object, so this instance stays usable.
            ank(This);
            GC.KeepAlive(this);
        }

		/// <summary>
        /// Add a new blob to the list, defined by a Region or another Blobs object
        /// </summary>
        [Description("Add a new blob to the list, defined by a Region or another Blobs object")]
		public unsafe void AppendBlob(Blobs SrcBlob, int BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Merge)
		{
			// SrcBlob.This is dereferenced, so a null SrcBlob throws. Merge is passed as a
			// one-byte bool.
			anl(This, SrcBlob.This, BlobIndex, Merge);
			GC.KeepAlive(this);
		}

		/// <summary>
        /// Add a new blob to the list, defined by a Region or another Blobs object
        /// </summary>
        [Description("Add a new blob to the list, defined by a Region or another Blobs object")]
		public unsafe void AppendBlob(Region SrcRegion, [MarshalAs(UnmanagedType.U1)] bool Merge)
		{
			// Same call name as the Blobs overload, with a Region source.
			anl(This, SrcRegion.This, Merge);
			GC.KeepAlive(this);
		}

        /// <summary>
        /// Compute the average value of a feature over a set of blobs
        /// </summary>
        [Description("Compute the average value of a feature over a set of blobs")]
        public unsafe double FeatureAverage(Features Feature, Image Src, BlobSelection Index, [MarshalAs(UnmanagedType.U1)] bool Average)
        {
            // The selection enum is cast to int. Average is passed through to the native call.
            double __ret = anm(This, (miriRex.Features)Feature, Src.This, (int) Index, Average);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the standard deviation value of a feature over a set of blobs
        /// </summary>
        [Description("Compute the standard deviation value of a feature over a set of blobs")]
        public unsafe double FeatureDeviation(Features Feature, Image Src, BlobSelection Index)
        {
            // Same argument layout as FeatureMinimum and FeatureMaximum.
            double __ret = ann(This, (miriRex.Features)Feature, Src.This, (int) Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the minimum value of a feature over a set of blobs
        /// </summary>
        [Description("Compute the minimum value of a feature over a set of blobs")]
        public unsafe double FeatureMinimum(Features Feature, Image Src, BlobSelection Index)
        {
            // Returned as double for every feature type.
            double __ret = ano(This, (miriRex.Features)Feature, Src.This, (int) Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the maximum value of a feature over a set of blobs
        /// </summary>
        [Description("Compute the maximum value of a feature over a set of blobs")]
        public unsafe double FeatureMaximum(Features Feature, Image Src, BlobSelection Index)
        {
            // Returned as double for every feature type.
            double __ret = anp(This, (miriRex.Features)Feature, Src.This, (int) Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Compute the quantile value of a feature over a set of blobs
        /// </summary>
        [Description("Compute the quantile value of a feature over a set of blobs")]
        public unsafe double FeatureQuantile(Features Feature, Image Src, double Percent, BlobSelection Index)
        {
            // Percent is passed unchanged; the native code sets its accepted range.
            double __ret = anq(This, (miriRex.Features)Feature, Src.This, Percent, (int) Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// The mode of the distribution of the feature values
        /// </summary>
        [Description("The mode of the distribution of the feature values")]
        public unsafe double FeatureMode(Features Feature, Image Src, BlobSelection Index)
        {
            // Returned as double.
            double __ret = ans(This, (miriRex.Features)Feature, Src.This, (int) Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Index of the blob that minimizes the specified feature
        /// </summary>
        [Description("Index of the blob that minimizes the specified feature")]
        public unsafe int FeatureMinimumIndex(Features Feature, Image Src, BlobSelection Index)
        {
            // Returns a blob index, not a feature value.
            int __ret = ant(This, (miriRex.Features)Feature, Src.This, (int) Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Index of the blob that maximizes the specified feature
        /// </summary>
        [Description("Index of the blob that minimizes the specified feature")]
        public unsafe int FeatureMaximumIndex(Features Feature, Image Src, BlobSelection Index)
        {
            // Returns a blob index, not a feature value.
            int __ret = anu(This, (miriRex.Features)Feature, Src.This, (int) Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Draws the desired blob(s) to the current drawing context
        /// </summary>
        [Description("Draws the desired blob(s) to the current drawing context")]
        public unsafe void DrawBlob(BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Label, 
			[MarshalAs(UnmanagedType.U1)] bool Class)
        {
            // Draws into the current drawing context, which the caller must set up before this
            // call.
            anv(This, (int) BlobIndex, Label, Class);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws the bounding box around the desired blob(s)
        /// </summary>
        [Description("Draws the bounding box around the desired blob(s)")]
        public unsafe void DrawBox(BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Centers)
        {
            // Centers is passed through unchanged to the native call.
            anw(This, (int) BlobIndex, Centers);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws the rectangular bounding box with a given tilt angle around the desired blob(s)
        /// </summary>
        [Description("Draws the rectangular bounding box with a given tilt angle around the desired blob(s)")]
        public unsafe void DrawTiltedBox(double Angle, BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Centers)
        {
            // Angle is passed unchanged.
            anx(This, Angle, (int) BlobIndex, Centers);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws the gravity center of the desired blob(s) as a cross
        /// </summary>
        [Description("Draws the gravity center of the desired blob(s) as a cross")]
        public unsafe void DrawCenter(BlobSelection BlobIndex)
        {
            // Takes no image, unlike DrawCentroid.
            any(This, (int) BlobIndex);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws the ellipse of inertia of the desired blob(s)
        /// </summary>
        [Description("Draws the ellipse of inertia of the desired blob(s)")]
        public unsafe void DrawEllipse(BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Centers)
        {
            // Takes no image, unlike DrawEllipsoid.
            anz(This, (int) BlobIndex, Centers);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draw the convex hull of the desired blob(s)
        /// </summary>
        [Description("Draw the convex hull of the desired blob(s)")]
        public unsafe void DrawHull(BlobSelection BlobIndex)
        {
            // Draws the hull without changing the blobs, unlike Convexify.
            aoa(This, (int) BlobIndex);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws the gravity center of the desired blob(s) as a cross
        /// </summary>
        [Description("Draws the gravity center of the desired blob(s) as a cross")]
        public unsafe void DrawCentroid(Image Src, BlobSelection BlobIndex)
        {
            // Takes the image argument, unlike DrawCenter.
            aob(This, Src.This, (int) BlobIndex);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draws the ellipse of inertia of the desired blob(s)
        /// </summary>
        [Description("Draws the ellipse of inertia of the desired blob(s)")]
        public unsafe void DrawEllipsoid(Image Src, BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Centers)
        {
            // Takes the image argument, unlike DrawEllipse.
            aoc(This, Src.This, (int) BlobIndex, Centers);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Drawn the Feret rectangle around the desired blob(s)
        /// </summary>
        [Description("Drawn the Feret rectangle around the desired blob(s)")]
        public unsafe void DrawFeretBox(BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Centers)
        {
            // Centers is passed through unchanged.
            aod(This, (int) BlobIndex, Centers);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Drawn the diametral rectangle around the desired blob(s)
        /// </summary>
        [Description("Drawn the diametral rectangle around the desired blob(s)")]
        public unsafe void DrawDiametralBox(BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Centers)
        {
            // Centers is passed through unchanged.
            aoe(This, (int) BlobIndex, Centers);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Draw the outline of the given blob(s)
        /// </summary>
        [Description("Draw the outline of the given blob(s)")]
        public unsafe void DrawOutline(BlobSelection BlobIndex, [MarshalAs(UnmanagedType.U1)] bool Label)
        {
            // Label is passed through unchanged.
            aof(This, (int) BlobIndex, Label);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Index of the blob at given cursor coordinates
        /// </summary>
        [Description("Index of the blob at given cursor coordinates")]
        public unsafe int HitBlob(int X, int Y, BlobSelection BlobIndex)
        {
            // Coordinates are passed unconverted.
            int __ret = aog(This, X, Y, (int) BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Number of runs for this blob
        /// </summary>
        [Description("Number of runs for this blob")]
        public unsafe int NumBlobRuns(int BlobIndex)
        {
            // Returns the native run count for one blob.
            int __ret = aoi(This, BlobIndex);
            GC.KeepAlive(this);
            return __ret;
        }

		/// <summary>
        /// Index of the blob that was last hit, or -1
        /// </summary>
        [Description("Index of the blob that was last hit, or -1")]
        public static int HitBlobIndex
		{
			set
			{
				// Static: backed by a single module-level field, so the value is shared by every
				// Blobs instance, with no locking.
				Module1.fd = value;
			}
			get
			{
				// Reads the same shared field, so it reflects the last write from any instance or
				// thread.
				return Module1.fd;
			}
		}

        /// <summary>
        /// Draws a blob into an image, filling with a constant gray or color value
        /// </summary>
        [Description("Draws a blob into an image, filling with a constant gray or color value")]
        public unsafe void ToImage(int BlobIndex, int Const, Image Dst)
        {
            // Const is passed as int, whatever the pixel type of Dst.
            aok(This, BlobIndex, Const, Dst.This);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Tells the feature identifier at a given position in the feature array; reserved for internal use
        /// </summary>
        [Description("Tells the feature identifier at a given position in the feature array; reserved for internal use")]
        public unsafe Features WhichFeature(int Index)
        {
            // The native int is cast to the managed enum.
            Features __ret = (Features) aol(This, Index);
            GC.KeepAlive(this);
            return __ret;
        }

        /// <summary>
        /// Copy the feature values in tabular form to the clipboard
        /// </summary>
        [Description("Copy the feature values in tabular form to the clipboard")]
        public unsafe void CopyToClipboard(BlobSelection FeatureColumn, BlobSelection SampleRow)
        {
            // Both BlobSelection values are cast to int before the call.
            aom(This, (int) FeatureColumn, (int) SampleRow);
            GC.KeepAlive(this);
        }

        private unsafe void  Destroy()
        {
            // Same release path as Dispose, so it is also safe to repeat.
            ReleaseNative();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both the disposing and the non-disposing paths release the same native object, since
            // the class holds no managed resources of its own.
            ReleaseNative();
        }

        public void  Dispose()
        {
            // Release runs first, then finalization is suppressed.
            Dispose(true);
            // Any finalizer does not need to run once the native object has been released here.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
