/*
 * Wraps a native template-matching locator in a disposable managed class. The parameterless
 * constructor allocates and constructs an owned native object, and the pointer constructor wraps
 * an existing one without taking ownership. Training, search-mask, search, drawing and parameter
 * members pass `This` to a `Module1` call or read or write a field through `This`, so `This` must
 * be non-null when they run. Per-location results from `NumLocations`, `Register`, `Corners` and
 * `EdgePoints` refer to the last `Find`, which `Clear` drops. Dispose releases the native object
 * once and leaves `This` null.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace miriRexNET
{
    /// <summary>
    /// Owns its native object only when `Allocated` is true. The release path runs through
    /// `Dispose`, so callers should dispose it or wrap it in a using block.
    /// </summary>
    [Description("Template matching to accurately locate instances of a pre-recorded sub-image in another image")]
    public unsafe class Locator : IDisposable
    {
        /// <summary>
        /// Native object pointer. It is null after Release, and also when the native allocation
        /// returned null.
        /// </summary>
        public miriRex.Locator* This;
        /// <summary>
        /// True only for objects built by the parameterless constructor. `Release` destroys and
        /// frees the native object only when this is set, so a wrapper made from an existing
        /// pointer leaves that memory alone.
        /// </summary>
        public bool Allocated;

        /// <summary>
        /// Runs the destructor first and then frees the memory, in that order, and only when the
        /// object is owned and non-null. Every call nulls `This`, so a second call, such as
        /// disposing twice, does nothing.
        /// </summary>
        [Description("Finalizer")]
        void Release()
        {
            if (Allocated)
                {
                miriRex.Locator* Native = This;
                if (Native != null)
                    {
                    Module1.LocatorDestruct(Native);
                    Module1.delete(Native);
                    }
                }
            // Cleared for non-owned pointers too, so the wrapper stops referring to memory it does
            // not control after `Dispose`.
            This = null;
        }

        [Description("Creates a void Locator object")]
        public Locator()
        {
            // Set before allocating, so `Release` treats the object as owned even when the
            // allocation yields null; it then skips the null pointer.
            Allocated = true;
            // Allocates raw memory only. Construction happens separately below so that a throwing
            // constructor can be unwound.
            miriRex.Locator* native = (miriRex.Locator*)Module1.@new(6168);
            bool constructed = false;
            miriRex.Locator* result;
            try
            {
                // A null allocation skips construction and leaves `This` null rather than throwing
                // here.
                result = native != null ? Module1.LocatorConstruct(native) : null;
                constructed = true;
            }
            finally
            {
                // Reached only when `LocatorConstruct` threw. The raw block is freed, the
                // exception continues, and `This` is never assigned.
                if (!constructed)
                {
                    Module1.delete(native);
                }
            }
            This = result;
            GC.KeepAlive(this);
        }

        [Description("Initializing constructor (reserved)")]
        public Locator(miriRex.Locator* This)
        {
            // Non-owning wrapper: `Release` will null `This` but not destroy or free the object
            // behind it.
            Allocated = false;
            this.This = This;
        }

        /// <summary>
        /// `Mask` and `Src` must be non-null, because reading `Mask.This` or `Src.This` on null
        /// throws `NullReferenceException` before the native call.
        /// </summary>
        [Description("Show a template image to the locator to let it find matching features")]
        public void Train(Region Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool SrcWindow)
        {
            Module1.LocatorTrain(This, Mask.This, Src.This, SrcWindow);
            // Keeps this wrapper reachable until the native call has returned. The same step
            // follows every native call in this class.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// C# picks the `LocatorTrain` overload from the argument types: here the mask is an
        /// `Image`, and the flag is `EdgeMask` instead of `SrcWindow`.
        /// </summary>
        [Description("Show a template image to the locator to let it find matching features; areas outside the region are defined as don't care")]
        public void Train(Image Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool EdgeMask)
        {
            Module1.LocatorTrain(This, Mask.This, Src.This, EdgeMask);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Trains without any mask, passing only the source and the `Disk` flag.
        /// </summary>
        [Description("Show a template image to the locator to let it find matching features")]
        public void Train(Image Src, [MarshalAs(UnmanagedType.U1)] bool Disk)
        {
            Module1.LocatorTrain(This, Src.This, Disk);
            GC.KeepAlive(this);
        }

        [Description("Maximum height of the search pyramid in the area mode; this is an advanced feature")]
        public int MaxAreaDepths
        {
            get
            {
                // Reads the native field directly with no GC.KeepAlive. Finalization cannot free
                // This here because Release is reached only through Dispose.
                return This->MaxAreaDepths;
            }
        }

        /// <summary>
        /// Read-only, like `MaxAreaDepths`; the limit that callers can set is `MaxDepths`.
        /// </summary>
        [Description("Maximum height of the search pyramid in the edge mode; this is an advanced feature")]
        public int MaxEdgesDepths
        {
            get
            {
                return This->MaxEdgesDepths;
            }
        }

        [Description("Retrieve the image that was used for training")]
        public Image TemplateImage()
        {
            // Each call creates a new `Image` and passes it as the destination of `ImageCopy`,
            // with the locator's template as the source.
            Image image = new Image();
            Module1.ImageCopy(Module1.LocatorTemplate(This), image.This, miriRex.PixelTypes.Default);
            GC.KeepAlive(this);
            return image;
        }

        [Description("Retrieve the mask that was used for training")]
        public Image MaskImage()
        {
            Image image = new Image();
            // Same pattern as `TemplateImage`, but the source is the training mask.
            Module1.ImageCopy(Module1.LocatorMask(This), image.This, miriRex.PixelTypes.Default);
            GC.KeepAlive(this);
            return image;
        }

        [Description("Retrieve the mask image that was used for searching")]
        public Image SearchMaskImage()
        {
            Image image = new Image();
            // Same pattern, but the source is the mask set through `SearchMask`.
            Module1.ImageCopy(Module1.LocatorSearchMaskImage(This), image.This, miriRex.PixelTypes.Default);
            GC.KeepAlive(this);
            return image;
        }

        [Description("Maximum number of template instances to be returned; the ones with the highest scores are preserved")]
        public int MaxLocations
        {
            get
            {
                return This->MaxLocations;
            }
            set
            {
                // Written straight into the native struct with no range check in the wrapper; zero
                // or a negative number reaches native code unchanged.
                This->MaxLocations = value;
            }
        }

        [Description("Score threshold to accept a template instance")]
        public double MinScore
        {
            get
            {
                return This->MinScore;
            }
            set
            {
                // Stored as given, with no clamping to any score range here.
                This->MinScore = value;
            }
        }

        [Description("Minimum instance contrast, used to reject false instance")]
        public double MinContrast
        {
            get
            {
                return This->MinContrast;
            }
            set
            {
                This->MinContrast = value;
            }
        }

        [Description("Lower bound of the rotation search range")]
        public double MinAngle
        {
            get
            {
                return This->MinAngle;
            }
            set
            {
                // The two angle bounds are stored independently with no ordering check. For
                // example, setting `MinAngle` to 30 and then `MaxAngle` to 10 keeps both values.
                This->MinAngle = value;
            }
        }

        [Description("Upper bound of the rotation search range")]
        public double MaxAngle
        {
            get
            {
                return This->MaxAngle;
            }
            set
            {
                This->MaxAngle = value;
            }
        }

        /// <summary>
        /// The 0.70 advice is not enforced: setting 0.5 stores 0.5.
        /// </summary>
        [Description("Lower bound of the scaling search range (avoid smaller then 0.70)")]
        public double MinScale
        {
            get
            {
                return This->MinScale;
            }
            set
            {
                This->MinScale = value;
            }
        }

        [Description("Upper bound of the scaling search range (avoid larger than 1.40)")]
        public double MaxScale
        {
            get
            {
                return This->MaxScale;
            }
            set
            {
                This->MaxScale = value;
            }
        }

        [Description("True to search in the edge mode (i.e. geometric matching); false for the area mode (i.e. normalized grayscale correlation)")]
        public bool Edges
        {
            // Both accessors marshal the flag as a single byte.
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                This->Edges = value;
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return This->Edges;
            }
        }

        [Description("Informs the locator of the degree of symmetry of the template; 1 for asymmetric, 2 for 180 degrees symmetry, 4 for 90 degrees")]
        public int Symmetry
        {
            get
            {
                return This->Symmetry;
            }
            set
            {
                // Not validated against the listed values 1, 2 and 4: a value such as 3 is stored
                // unchanged.
                This->Symmetry = value;
            }
        }

        [Description("Sets an allowance for the instance to overlap; value in [0..1] (no overlap to complete overlap); exceeding 0.5 is not recommended")]
        public double MaxOverlap
        {
            get
            {
                return This->MaxOverlap;
            }
            set
            {
                // Not clamped to [0..1]; for example, 1.5 is stored as is.
                This->MaxOverlap = value;
            }
        }

        [Description("Limit imposed on the number of pyramid levels to be used; setting a low value will improve the robustness at the expense of a longer running time")]
        public int MaxDepths
        {
            get
            {
                return This->MaxDepths;
            }
            set
            {
                // No relation to `StopDepth` is checked here; each depth is stored on its own.
                This->MaxDepths = value;
            }
        }

        [Description("Depth where the search will end; values larger than 0 result in faster but less accurate searches; this is an advanced feature")]
        public int StopDepth
        {
            get
            {
                return This->StopDepth;
            }
            set
            {
                This->StopDepth = value;
            }
        }

        [Description("Look for instances of the template in the given image")]
        public void Find(Image Src)
        {
            // The parameter setters write to the native struct at once, so any changes made before
            // this call are already in place when it runs.
            Module1.LocatorFind(This, Src.This);
            GC.KeepAlive(this);
        }

        [Description("Resets the search mask, as by default; the whole image will be processed")]
        public void SearchMask()
        {
            Module1.LocatorSearchMask(This);
            GC.KeepAlive(this);
        }

        [Description("Specifies a mask to restrict the search area")]
        public void SearchMask(Region Mask, Image Src, [MarshalAs(UnmanagedType.U1)] bool SrcWindow)
        {
            // Same argument pattern as the `Region` `Train` overload: every reference argument
            // must be non-null.
            Module1.LocatorSearchMask(This, Mask.This, Src.This, SrcWindow);
            GC.KeepAlive(this);
        }

        [Description("Specifies a mask to restrict the search area")]
        public void SearchMask(Image Mask)
        {
            Module1.LocatorSearchMask(This, Mask.This);
            GC.KeepAlive(this);
        }

        [Description("Number of valid template instances that were found")]
        public int NumLocations
        {
            get
            {
                return This->NumLocations;
            }
        }

        [Description("Drop all instances detected at the last Find")]
        public void Clear()
        {
            Module1.LocatorClear(This);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// `LocationIndex` is passed on without checking it against `NumLocations`.
        /// </summary>
        [Description("Maps the image of an instance to the reference position (at training time) so that they can be overlapped")]
        public void Register(int LocationIndex, Image Src, Image Dst, [MarshalAs(UnmanagedType.U1)] bool Interpolate)
        {
            Module1.LocatorRegister(This, LocationIndex, Src.This, Dst.This, Interpolate);
            GC.KeepAlive(this);
        }

        [Description("Get the template and search parameter from a locator model file (UNICODE filename)")]
        public void Read(string PathName)
        {
            char* path;
            // Makes a null-terminated UTF-16 copy in unmanaged memory for the native call.
            IntPtr handle = Marshal.StringToHGlobalUni(PathName);
            path = (char*)handle.ToPointer();
            try
            {
                Module1.LocatorRead(This, path);
            }
            finally
            {
                // Freed right after the call, so the native side must not keep the pointer; freed
                // as well when LocatorRead throws.
                Marshal.FreeHGlobal((IntPtr)path);
            }
            GC.KeepAlive(this);
        }

        [Description("Get the template and search parameter from a locator model file (ASCII filename)")]
        public void Read(sbyte* PathName)
        {
            Module1.LocatorRead(This, PathName);
            GC.KeepAlive(this);
        }

        [Description("Store the template and the search parameters to a locator model file for later use (UNICODE filename)")]
        public void Write(string PathName)
        {
            char* path;
            // Same conversion and release as `Read`; the copy is freed in `finally` even when the
            // write throws.
            IntPtr handle = Marshal.StringToHGlobalUni(PathName);
            path = (char*)handle.ToPointer();
            try
            {
                Module1.LocatorWrite(This, path);
            }
            finally
            {
                Marshal.FreeHGlobal((IntPtr)path);
            }
            GC.KeepAlive(this);
        }

        [Description("Store the template and the search parameters to a locator model file for later use (ASCII filename)")]
        public void Write(sbyte* PathName)
        {
            Module1.LocatorWrite(This, PathName);
            GC.KeepAlive(this);
        }

        [Description("Draw the template occurrences that were found")]
        public void Draw([MarshalAs(UnmanagedType.U1)] bool Scores, [MarshalAs(UnmanagedType.U1)] bool Contrasts, double MinScore, int Depth)
        {
            Module1.LocatorDraw(This, Scores, Contrasts, MinScore, Depth);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same as the four-argument overload, without the `Contrasts` flag.
        /// </summary>
        [Description("Draw the template occurrences that were found")]
        public void Draw([MarshalAs(UnmanagedType.U1)] bool Scores, double MinScore, int Depth)
        {
            Module1.LocatorDraw(This, Scores, MinScore, Depth);
            GC.KeepAlive(this);
        }

        [Description("Draw a graphical representation of the model, in the training pose")]
        public void DrawModel()
        {
            Module1.LocatorDrawModel(This);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// `LocationIndex` is unchecked here; the native code writes the result into `Outline`.
        /// </summary>
        [Description("Compute the corner coordinates of a given found instance")]
        public void Corners(int LocationIndex, Poly Outline)
        {
            Module1.LocatorCorners(This, LocationIndex, Outline.This);
            GC.KeepAlive(this);
        }

        [Description("Returns the points along the edges for a given location")]
        public void EdgePoints(int LocationIndex, Path Dst)
        {
            Module1.LocatorEdgePoints(This, LocationIndex, Dst.This);
            GC.KeepAlive(this);
        }

        [Description("Tells if a template instance is under the cursor")]
        public DraggingHandles HitHandle(int CursorX, int CursorY)
        {
            // An explicit enum cast keeps the numeric value, so a native value with no named
            // managed member still passes through.
            miriRex.DraggingHandles hit = Module1.LocatorHitHandle(This, CursorX, CursorY);
            GC.KeepAlive(this);
            return (DraggingHandles)hit;
        }

        [Description("Identity of the last dragging handle hit")]
        public DraggingHandles Handle
        {
            get
            {
                // Same cast as `HitHandle`, applied to the stored native field.
                DraggingHandles handle = (DraggingHandles)This->Handle;
                GC.KeepAlive(this);
                return handle;
            }
        }

        /// <summary>
        /// Reads the native field; it has no link to the `LocationIndex` parameters of `Register`,
        /// `Corners` or `EdgePoints`.
        /// </summary>
        [Description("Index of the template instance that was last hit")]
        public int LocationIndex
        {
            get
            {
                return This->LocationIndex;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release native memory. Release touches no other managed objects, so
            // the disposing flag makes no difference.
            if (disposing)
                {
                Release();
                }
            else
            {
                Release();
            }
        }

        /// <summary>
        /// Releases the native object, then removes this object from the finalization queue, since
        /// nothing is left to release.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
