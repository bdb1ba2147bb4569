/*
 * Wraps a native miriRex.EdgePoint probe that finds edge crossings along a line segment in an
 * image. Most tuning parameters are exposed as properties that read or write fixed byte offsets
 * inside the native object directly, so they bypass any native validation and depend on that
 * layout. Detect runs the probe on an Image, optionally through a Geometry calibrator, and
 * NumPoints reports what it found. Parameters persist through Read and Write, and interactive
 * editing uses Draw, HitHandle, Handle, HandleOctant and Drag against the same native state.
 * Ownership and release follow the Allocated and Free pattern shared with the other wrappers.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using miriRex;

namespace miriRexNET
{
    [Description("Edge point detector; will detect the edges that cross a given line segment and report the crossing points")]
    public class EdgePoint: IDisposable
    {
        unsafe public miriRex.EdgePoint* This;
        public bool Allocated;

        [Description("Finalizer")]
        private unsafe void Free()
        {
            if (Allocated)
            {
                miriRex.EdgePoint* This_;
                This_ = This;
                if (This_ != null)
                {
                    Module1._EdgePoint_Dispose(This_, 1);
                }
            }
            This = null;
        }

        /// <summary>
        /// Requests a 224-byte raw block and runs the parameterless native constructor in place. If
        /// that constructor throws, the block is deleted before the exception is rethrown.
        /// </summary>
        [Description("Creates an uninitialized EdgePoint object")]
        public EdgePoint()
        {
            Allocated = true;
            unsafe
            {
                miriRex.EdgePoint* This_;
                miriRex.EdgePoint* Address_;
                Address_ = (miriRex.EdgePoint*)Module1.@new(224);
                try
                {
                    This_ = Address_;
                    if (This_ != null)
                    {
                        This = Module1.EdgePoint_EdgePoint_void_(This_);
                    }
                    else
                    {
                        This = null;
                    }
                }
                catch
                {
                    Module1.delete(Address_);
                    throw;
                }
            }
            GC.KeepAlive(this);
        }

        [Description("Initializing constructor (reserved)")]
        unsafe public EdgePoint(miriRex.EdgePoint* This)
        {
            Allocated = false;
            this.This = This;
        }

        /// <summary>
        /// The bounding box is read-only here: XMin, YMin, XMax and YMax are consecutive ints at
        /// offsets 32, 36, 40 and 44 of the native object.
        /// </summary>
        [Description("Smallest abscissa of the bounding box of the sampling area")]
        unsafe public int XMin
        {
            get
            {
                return *(int*)((byte*)This + 32);
            }
        }

        [Description("Smallest ordinate of the bounding box of the sampling area")]
        unsafe public int YMin
        {
            get
            {
                return *(int*)((byte*)This + 36);
            }
        }

        [Description("Largest abscissa of the bounding box of the sampling area")]
        unsafe public int XMax
        {
            get
            {
                return *(int*)((byte*)This + 40);
            }
        }

        [Description("Largest ordinate of the bounding box of the sampling area")]
        unsafe public int YMax
        {
            get
            {
                return *(int*)((byte*)This + 44);
            }
        }

        /// <summary>
        /// Breadth, Smoothing, Noise, MinimumSlope, MinimumStep and MinimumSpan occupy consecutive
        /// int slots from offset 48 to offset 68. Each setter writes straight into native memory,
        /// and the new value takes effect at the next Detect.
        /// </summary>
        [Description("Breadth of the edge detection probe, in pixels")]
        unsafe public int Breadth
        {
            get
            {
                return *(int*)((byte*)This + 48);
            }
            set
            {
                *(int*)((byte*)This + 48) = value;
            }
        }

        [Description("Longitudinal filter strength for noise removal")]
        unsafe public int Smoothing
        {
            get
            {
                return *(int*)((byte*)This + 52);
            }
            set
            {
                *(int*)((byte*)This + 52) = value;
            }
        }

        [Description("Noise level under which signal values are ignored")]
        unsafe public int Noise
        {
            get
            {
                return *(int*)((byte*)This + 56);
            }
            set
            {
                *(int*)((byte*)This + 56) = value;
            }
        }

        [Description("Slope level under which signal peaks are not considered as valid points")]
        unsafe public int MinimumSlope
        {
            get
            {
                return *(int*)((byte*)This + 60);
            }
            set
            {
                *(int*)((byte*)This + 60) = value;
            }
        }

        [Description("The minimum value of the Step feature; below this value, the edge is ignored")]
        unsafe public int MinimumStep
        {
            get
            {
                return *(int*)((byte*)This + 64);
            }
            set
            {
                *(int*)((byte*)This + 64) = value;
            }
        }

        [Description("The minimum value of the Span feature; below this value, the edge is ignored")]
        unsafe public int MinimumSpan
        {
            get
            {
                return *(int*)((byte*)This + 68);
            }
            set
            {
                *(int*)((byte*)This + 68) = value;
            }
        }

        /// <summary>
        /// Stored as an int at offset 72, so managed and native Polarities values must match
        /// numerically.
        /// </summary>
        [Description("Allowed transition polarity of the detected edges")]
        unsafe public Polarities Polarity
        {
            get
            {
                return (Polarities)(*(int*)((byte*)This + 72));
            }
            set
            {
                *(int*)((byte*)This + 72) = (int)value;
            }
        }

        /// <summary>
        /// Stored as one byte at offset 76; the setter writes a bool there, and the getter treats
        /// any nonzero byte as true.
        /// </summary>
        [Description("When edges of the same polarity are next to each other, they may fail to be separated. When the split peaks mode is in action the touching edges are separated and only the strongest one is kept")]
        unsafe public bool SplitPeaks
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                *(bool*)((byte*)This + 76) = value;
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *((byte*)This + 76) != 0;
            }
        }

        [Description("Detects the edge points along the probe in the given image")]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool Detect(Image Src, Geometry Calibrator)
        {
            bool result = Module1.EdgePoint_Detect(This, Src.This, Calibrator.This);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Detects the edge points along the probe in the given image")]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool Detect(Image Src)
        {
            bool result = Module1.EdgePoint_Detect_Image_(This, Src.This);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Number of detected edge points")]
        unsafe public int NumPoints(Polarities Polarity)
        {
            int result = Module1.EdgePoint_NumPoints(This, (miriRex.Polarities)Polarity);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same temporary UTF-16 buffer handling as the Classifier path methods, with the buffer
        /// freed on both exit paths.
        /// </summary>
        [Description("Load the edge point parameters from a file (ASCII or UNICODE path and name)")]
        unsafe public void Read(string PathName)
        {
            char* PathName__ = null;
            IntPtr PathName__Ptr;
            PathName__Ptr = Marshal.StringToHGlobalUni(PathName);
            try
            {
                PathName__ = (char*)PathName__Ptr.ToPointer();
                Module1.EdgePoint_Read(This, PathName__);
                Marshal.FreeHGlobal(PathName__Ptr);
            }
            catch
            {
                Marshal.FreeHGlobal(PathName__Ptr);
                throw;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Passes the caller-owned 8-bit path pointer through unchanged.
        /// </summary>
        [Description("Load the edge point parameters from a file (ASCII or UNICODE path and name)")]
        unsafe public void Read(sbyte* PathName)
        {
            Module1.EdgePoint_Read(This, PathName);
            GC.KeepAlive(this);
        }

        [Description("Save the edge point parameters to a file (ASCII or UNICODE path and name)")]
        unsafe public void Write(string PathName)
        {
            char* PathName__ = null;
            IntPtr PathName__Ptr;
            PathName__Ptr = Marshal.StringToHGlobalUni(PathName);
            try
            {
                PathName__ = (char*)PathName__Ptr.ToPointer();
                Module1.EdgePoint_Write(This, PathName__);
                Marshal.FreeHGlobal(PathName__Ptr);
            }
            catch
            {
                Marshal.FreeHGlobal(PathName__Ptr);
                throw;
            }
            GC.KeepAlive(this);
        }

        [Description("Save the edge point parameters to a file (ASCII or UNICODE path and name)")]
        unsafe public void Write(sbyte* PathName)
        {
            Module1.EdgePoint_Write(This, PathName);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Takes the window limits from Src; the int overload instead passes an explicit rectangle
        /// to a separate native function.
        /// </summary>
        [Description("Defines the limits of the source image used for detection")]
        unsafe public void SetWindow(Image Src)
        {
            Module1.EdgePoint_SetWindow(This, Src.This);
            GC.KeepAlive(this);
        }

        [Description("Defines the limits of the source image used for detection")]
        unsafe public void SetWindow(int X, int Y, int Width, int Height)
        {
            Module1.EdgePoint_SetWindow_Region_(This, X, Y, Width, Height);
            GC.KeepAlive(this);
        }

        [Description("Draws the measurement probe as an overlay on the current drawing window, with the detected edges")]
        unsafe public void Draw(Geometry Calibrator, [MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
        {
            Module1.EdgePoint_Draw(This, Calibrator.This, Handles, Points);
            GC.KeepAlive(this);
        }

        [Description("Draws the measurement probe as an overlay on the current drawing window, with the detected edges")]
        unsafe public void Draw([MarshalAs(UnmanagedType.U1)] bool Handles, [MarshalAs(UnmanagedType.U1)] bool Points)
        {
            Module1.EdgePoint_Draw_EdgePoint_(This, Handles, Points);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns the native hit-test result cast to DraggingHandles, so both enums must share the
        /// same numeric values.
        /// </summary>
        [Description("Identity of the handle under the cursor")]
        unsafe public DraggingHandles HitHandle(int CursorX, int CursorY)
        {
            DraggingHandles result = (DraggingHandles)Module1.EdgePoint_HitHandle(This, CursorX, CursorY);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Read directly from offset 80 of the native object. Drag acts on this recorded handle, so
        /// its value determines what a following Drag moves.
        /// </summary>
        [Description("Identity of the last hit handle")]
        unsafe public DraggingHandles Handle
        {
            get
            {
                DraggingHandles result = (DraggingHandles)(*(int*)((byte*)This + 80));
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Unlike the offset-based properties, this value is computed by a native getter call.
        /// </summary>
        [Description("Hint for the choice of the cursor shape when a handle has been hit")]
        unsafe public int HandleOctant
        {
            get
            {
                int result = Module1.EdgePoint_HandleOctant_get_(This);
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Moves the probe according to the handle recorded in the native object; when no handle
        /// has been hit, the description says nothing is dragged.
        /// </summary>
        [Description("When dragging on the screen; moves the edge detection probe by dragging the last hit handle, if any")]
        unsafe public void Drag(int CursorX, int CursorY)
        {
            Module1.EdgePoint_Drag(This, CursorX, CursorY);
            GC.KeepAlive(this);
        }

        ~EdgePoint()
        {
            Free();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool DisposeManagedResources)
        {
            Free();
        }

        /// <summary>
        /// Frees the native object through Free and then suppresses finalization, so the finalizer
        /// never repeats the release.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
