/*
 * Wraps a native miriRex.EdgeMap that holds edges as paths after Follow or Vectorize has converted
 * a pixel edge image. The static filters (GradientVector, GradientMaxima, StrongEdges, StepEdges)
 * work only on the native pointers of Image wrappers and need no EdgeMap instance. They produce
 * the edge images that the instance methods then trace into paths. Path contents are then queried
 * by index through NumPaths, NumVertexes, NumArcs and GetPath. Ownership and release follow the
 * Allocated flag, and Free nulls This so that it runs only once.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using miriRex;

namespace miriRexNET
{
    [Description("Vectorized representation of an edge map")]
    public class EdgeMap: IDisposable
    {
        unsafe public miriRex.EdgeMap* This;
        public bool Allocated;

        [Description("Finalizer")]
        private unsafe void Free()
        {
            if (Allocated)
            {
                miriRex.EdgeMap* This_;
                This_ = This;
                if (This_ != null)
                {
                    Module1._EdgeMap_Dispose(This_, 1);
                }
            }
            This = null;
        }

        /// <summary>
        /// Same allocate-then-construct pattern as the other wrappers, with an 80-byte raw block.
        /// The block is released if the native constructor throws.
        /// </summary>
        [Description("Creates a void EdgeMap object")]
        public EdgeMap()
        {
            Allocated = true;
            unsafe
            {
                miriRex.EdgeMap* This_;
                miriRex.EdgeMap* Address_;
                Address_ = (miriRex.EdgeMap*)Module1.@new(80);
                try
                {
                    This_ = Address_;
                    if (This_ != null)
                    {
                        This = Module1.EdgeMap_EdgeMap(This_);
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
        unsafe public EdgeMap(miriRex.EdgeMap* This)
        {
            Allocated = false;
            this.This = This;
        }

        [Description("Gradient filter, computing a vector image with x and y components in range [-255..+255] (standard), [-767..+767] (Prewitt) or [-1023..+1023] (Sobel)")]
        unsafe public static void GradientVector(Image Src, Image Dst, GradientTypes Type)
        {
            Module1.EdgeMap_GradientVector(Src.This, Dst.This, (miriRex.GradientTypes)Type);
        }

        [Description("Applies non-maxima suppression to a gradient vector image, producing a scalar image")]
        unsafe public static int GradientMaxima(int Noise, Image Src, Image Dst, [MarshalAs(UnmanagedType.U1)] bool Binarize, GradientTypes Type, int UpperLimit)
        {
            return Module1.EdgeMap_GradientMaxima(Noise, Src.This, Dst.This, Binarize, (miriRex.GradientTypes)Type, UpperLimit);
        }

        [Description("Binarizes an edge map image with hysteresis thresholding; weak pixels that are connected to strong pixels are kept")]
        unsafe public static int StrongEdges(int Noise, int EdgeStrength, Image Src, Image Dst, GradientTypes Type, int UpperLimit)
        {
            return Module1.EdgeMap_StrongEdges(Noise, EdgeStrength, Src.This, Dst.This, (miriRex.GradientTypes)Type, UpperLimit);
        }

        [Description("Find significant steps along profiles, considered as edges")]
        unsafe public static void StepEdges(int MinimumStep, int Noise, Image Src, Image Dst, Polarities Polarity, Directions Directions, [MarshalAs(UnmanagedType.U1)] bool ShowPolarity)
        {
            Module1.EdgeMap_StepEdges(MinimumStep, Noise, Src.This, Dst.This, (miriRex.Polarities)Polarity, (miriRex.Directions)Directions, ShowPolarity);
        }

        /// <summary>
        /// Fills this map's native path data from Src; the returned int comes straight from native
        /// code.
        /// </summary>
        [Description("Turn a pixel representation to a linked representation of the edge map")]
        unsafe public int Follow(int Noise, int MinAverageGray, int MinLength, Image Src, GradientTypes Type)
        {
            int result = Module1.EdgeMap_Follow(This, Noise, MinAverageGray, MinLength, Src.This, (miriRex.GradientTypes)Type);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Detect edges as isocurves of the high-pass filtered image")]
        unsafe public void IsoCurves(Image Src, int FilterSize, int Noise, int IntegrationLength, int MinLength, int EdgeStrength)
        {
            Module1.EdgeMap_IsoCurves(This, Src.This, FilterSize, Noise, IntegrationLength, MinLength, EdgeStrength);
            GC.KeepAlive(this);
        }

        [Description("Turn a pixel representation to a vector representation of the edge map")]
        unsafe public int Vectorize(int Noise, int MinAverageGray, int MinLength, Image Src, [MarshalAs(UnmanagedType.U1)] bool Curved, double Deviation, GradientTypes Type)
        {
            int result = Module1.EdgeMap_Vectorize(This, Noise, MinAverageGray, MinLength, Src.This, Curved, Deviation, (miriRex.GradientTypes)Type);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Read from the first int of the native object, at offset 0, with no native call. It is
        /// only meaningful after Follow, Vectorize or IsoCurves has filled the map.
        /// </summary>
        [Description("Number of distinct paths in the vectorized map")]
        unsafe public int NumPaths
        {
            get
            {
                return *(int*)This;
            }
        }

        [Description("Draws the edge map")]
        unsafe public void Draw(int EndpointSize)
        {
            Module1.EdgeMap_Draw(This, EndpointSize);
            GC.KeepAlive(this);
        }

        [Description("Remove all content of the edge map")]
        unsafe public void Clear()
        {
            Module1.EdgeMap_Clear(This);
            GC.KeepAlive(this);
        }

        [Description("Number of distinct edge pixels in the specified path")]
        unsafe public int NumVertexes(int PathIndex)
        {
            int result = Module1.EdgeMap_NumVertexes(This, PathIndex);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Copies the path at PathIndex into the native object behind Dst, which must already hold
        /// a valid This.
        /// </summary>
        [Description("Returns a single edge path, given its index")]
        unsafe public void GetPath(int PathIndex, Path Dst)
        {
            Module1.EdgeMap_GetPath(This, PathIndex, Dst.This);
            GC.KeepAlive(this);
        }

        [Description("Number of distinct arcs in the specified path")]
        unsafe public int NumArcs(int PathIndex)
        {
            int result = Module1.EdgeMap_NumArcs(This, PathIndex);
            GC.KeepAlive(this);
            return result;
        }

        ~EdgeMap()
        {
            Free();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool DisposeManagedResources)
        {
            Free();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
