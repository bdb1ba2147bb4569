/*
 * Wraps a native shape matcher that learns outlines, edge maps or blobs under integer class
 * indices and reports the class of a new shape by comparison with the trained samples.
 * Construction and ownership follow the same pattern as `Locator`: the parameterless constructor
 * allocates and constructs an owned native object, and the pointer constructor wraps an existing
 * one. The angle, scale and similarity properties write straight into the native struct. `Read`
 * and `Write` move the trained set to and from a file, and Dispose routes to `Finalize2`.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace miriRexNET
{
    [Description("Template matching engine able to learn several blob shapes and recognize/locate other blobs")]
    public unsafe partial class ShapeMatcher : IDisposable
    {
        /// <summary>
        /// Native object pointer; it is null when the native allocation returned null.
        /// </summary>
        public miriRex.ShapeMatcher* This;
        /// <summary>
        /// Set true by the parameterless constructor and false by the pointer constructor.
        /// </summary>
        public bool Allocated;

        [Description("Creates a void ShapeMatcher object")]
        public ShapeMatcher()
        {
            Allocated = true;
            // Allocates raw memory only. Construction happens separately so a throwing constructor
            // can be unwound.
            miriRex.ShapeMatcher* native = (miriRex.ShapeMatcher*)Module1.@new(152);
            bool constructed = false;
            miriRex.ShapeMatcher* result;
            try
            {
                // A null allocation skips construction and leaves `This` null.
                result = native != null ? Module1.ShapeMatcherConstruct(native) : null;
                constructed = true;
            }
            finally
            {
                // Reached only if `ShapeMatcherConstruct` threw. The raw block is freed, the
                // exception propagates, and `This` stays unassigned.
                if (!constructed)
                {
                    Module1.delete(native);
                }
            }
            This = result;
            GC.KeepAlive(this);
        }

        [Description("Initializing constructor (reserved)")]
        public ShapeMatcher(miriRex.ShapeMatcher* This)
        {
            // Non-owning wrapper around a pointer supplied by the caller.
            Allocated = false;
            this.This = This;
        }

        [Description("Let the Finder learn the shape of a given outline and remember its type, represented by a class index")]
        public void Train(Path Outline, int ClassIndex, int Symmetry)
        {
            // `Outline` must be non-null, since `Outline.This` is read before the native call.
            // `ClassIndex` and `Symmetry` are passed on unchecked.
            Module1.ShapeMatcherTrain(This, Outline.This, ClassIndex, Symmetry);
            GC.KeepAlive(this);
        }

        [Description("Let the Finder learn the shape of a given outline and remember its type, represented by a class index")]
        public void Train(Image EdgeMap, int ClassIndex, int Symmetry)
        {
            // Same native entry point as the `Path` overload; C# selects it from the edge-map
            // argument's type.
            Module1.ShapeMatcherTrain(This, EdgeMap.This, ClassIndex, Symmetry);
            GC.KeepAlive(this);
        }

        [Description("Let the Finder learn the shape of a given blob and remember its type, represented by a class index")]
        public void TrainBlob(Blobs Src, int BlobIndex, int ClassIndex, int Symmetry)
        {
            // `BlobIndex` selects a blob within `Src` and is passed on without a range check.
            Module1.ShapeMatcherTrainBlob(This, Src.This, BlobIndex, ClassIndex, Symmetry);
            GC.KeepAlive(this);
        }

        [Description("Number of blobs trained so far")]
        public int NumTrained
        {
            get
            {
                // Reads the `int` stored at offset zero of the native object rather than a named
                // field.
                return *(int*)This;
            }
        }

        [Description("Forget the training")]
        public void Clear()
        {
            Module1.ShapeMatcherClear(This);
            GC.KeepAlive(this);
        }

        [Description("Maximum matching similarity score; above this value, matches are considered irrelevant")]
        public double MaxSimilarity
        {
            get
            {
                return This->MaxSimilarity;
            }
            set
            {
                // Stored as given, with no range check in the wrapper.
                This->MaxSimilarity = value;
            }
        }

        [Description("Minmum rotation angle")]
        public double MinAngle
        {
            get
            {
                return This->MinAngle;
            }
            set
            {
                // The angle bounds are stored independently, with no check that `MinAngle` does
                // not exceed `MaxAngle`.
                This->MinAngle = value;
            }
        }

        [Description("Maximum rotation angle")]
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

        [Description("Minimum scale")]
        public double MinScale
        {
            get
            {
                return This->MinScale;
            }
            set
            {
                // The scale bounds, like the angles, are stored independently with no ordering
                // check.
                This->MinScale = value;
            }
        }

        [Description("Maximum scale")]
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

        [Description("Identify the type of a shape given as an outline by comparison to the trained samples")]
        public int Recognize(Path Outline)
        {
            // Returns the native result unchanged.
            int classIndex = Module1.ShapeMatcherRecognize(This, Outline.This);
            GC.KeepAlive(this);
            return classIndex;
        }

        [Description("Identify the type of one or more shapes given as blobs by comparison to the trained samples")]
        public void RecognizeBlobs(Blobs Src, BlobSelection BlobIndex)
        {
            // The enum value is passed as its underlying integer.
            Module1.ShapeMatcherRecognizeBlobs(This, Src.This, (int)BlobIndex);
            GC.KeepAlive(this);
        }

        [Description("Class index of the recognized template shape")]
        public int Class
        {
            get
            {
                // Read-only view of the native `Class` field.
                return This->Class;
            }
        }

        [Description("Load the trained blob set from a file (UNICODE path and name)")]
        public void Read(string PathName)
        {
            char* path;
            // UTF-16 null-terminated copy for the native call. It is freed right after the call,
            // also if the call throws.
            IntPtr handle = Marshal.StringToHGlobalUni(PathName);
            path = (char*)handle.ToPointer();
            try
            {
                Module1.ShapeMatcherRead(This, path);
            }
            finally
            {
                Marshal.FreeHGlobal((IntPtr)path);
            }
            GC.KeepAlive(this);
        }

        [Description("Load the trained blob set from a file (ASCII path and name)")]
        public void Read(sbyte* PathName)
        {
            // The caller owns the null-terminated pointer; it is neither copied nor freed here.
            Module1.ShapeMatcherRead(This, PathName);
            GC.KeepAlive(this);
        }

        [Description("Save the trained blob set to a file (UNICODE path and name)")]
        public void Write(string PathName)
        {
            char* path;
            // Same conversion and release as `Read`: the UTF-16 copy is freed in `finally` even
            // when the write throws.
            IntPtr handle = Marshal.StringToHGlobalUni(PathName);
            path = (char*)handle.ToPointer();
            try
            {
                Module1.ShapeMatcherWrite(This, path);
            }
            finally
            {
                Marshal.FreeHGlobal((IntPtr)path);
            }
            GC.KeepAlive(this);
        }

        [Description("Save the trained blob set to a file (ASCII path and name)")]
        public void Write(sbyte* PathName)
        {
            Module1.ShapeMatcherWrite(This, PathName);
            GC.KeepAlive(this);
        }

        [Description("Overlap a shape with the outline of the matched template")]
        public void DrawMatched([MarshalAs(UnmanagedType.U1)] bool ClassLabel, [MarshalAs(UnmanagedType.U1)] bool Similarity)
        {
            // Both flags are marshalled as single bytes and passed to the native draw call.
            Module1.ShapeMatcherDrawMatched(This, ClassLabel, Similarity);
            GC.KeepAlive(this);
        }

        [Description("Removes the last shape that was hit by a call to HitTrained")]
        public void DeleteHit()
        {
            // Takes no arguments beyond `This`.
            Module1.ShapeMatcherDeleteHit(This);
            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call `Finalize2`, so the disposing flag does not change what runs.
            if (disposing)
                {
                Finalize2();
                }
            else
            {
                Finalize2();
            }
        }

        public void Dispose()
        {
            // Runs `Finalize2` through `Dispose(true)`, then takes this object off the
            // finalization queue.
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
