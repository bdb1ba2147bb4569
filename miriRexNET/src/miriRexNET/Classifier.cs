/*
 * Wraps a native miriRex.Classifier behind a disposable managed class, and forwards each operation
 * to a Module1 function along with the stored This pointer. The parameterless constructor
 * allocates and constructs the native object and marks it as owned through Allocated. The pointer
 * constructor adopts an existing object without taking ownership. Feature columns and sample rows
 * form a table, and the typed accessors read or write its cells through a cell pointer that the
 * native side returns. Dispose and the finalizer both lead to Free, which nulls This, and most
 * calls end with GC.KeepAlive so the finalizer cannot free the object during a native call.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using miriRex;

namespace miriRexNET
{
    [Description("General-purpose storage for tabular data and classification by feature vectors")]
    public class Classifier: IDisposable
    {
        /// <summary>
        /// Address of the native object that every call forwards to; it is null after Free or when
        /// native allocation returned null.
        /// </summary>
        unsafe public miriRex.Classifier* This;
        /// <summary>
        /// True only when this wrapper created the native object; Free releases the native memory
        /// only in that case.
        /// </summary>
        public bool Allocated;

        /// <summary>
        /// Destroys the native object in two steps, Classifier_Dispose and then delete, and only
        /// when it is owned and not null. This is nulled in every case, so a second call, such as
        /// finalization after Dispose, does nothing.
        /// </summary>
        [Description("Finalizer")]
        private unsafe void Free()
        {
            if (Allocated)
            {
                miriRex.Classifier* This_;
                This_ = This;
                if (This_ != null)
                {
                    Module1.Classifier_Dispose(This_);
                    Module1.delete(This_);
                }
            }
            This = null;
        }

        [Description("Creates a void Classifier object")]
        public Classifier()
        {
            Allocated = true;
            unsafe
            {
                miriRex.Classifier* This_;
                miriRex.Classifier* Address_;
                Address_ = (miriRex.Classifier*)Module1.@new(156);
                try
                {
                    This_ = Address_;
                    if (This_ != null)
                    {
                        This = Module1.Classifier_Classifier(This_);
                    }
                    else
                    {
                        This = null;
                    }
                }
                catch
                {
                    // If the native constructor throws, the raw block is released here so it is
                    // not leaked, and the exception propagates unchanged.
                    Module1.delete(Address_);
                    throw;
                }
            }
            // Keeps the wrapper reachable until construction finishes, so the finalizer cannot run
            // Free against a half-built object.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Adopts a native object owned elsewhere; with Allocated false, disposing or finalizing
        /// this wrapper only drops the pointer and never deletes the object.
        /// </summary>
        [Description("Initializing constructor (reserved)")]
        unsafe public Classifier(miriRex.Classifier* This)
        {
            Allocated = false;
            this.This = This;
        }

        ~Classifier()
        {
            Free();
        }

        /// <summary>
        /// Copies Name into an unmanaged UTF-16 buffer for the native call. The buffer is freed on
        /// both the normal path and the exception path, so the native side must not keep the
        /// pointer after the call returns.
        /// </summary>
        [Description("Add a feature column")]
        unsafe public void AppendFeature(PixelTypes Type, string Name)
        {
            char* Name__ = null;
            IntPtr Name__Ptr;
            Name__Ptr = Marshal.StringToHGlobalUni(Name);
            try
            {
                Name__ = (char*)Name__Ptr.ToPointer();
                Module1.Classifier_AppendFeature(This, (miriRex.PixelTypes)Type, Name__);
                Marshal.FreeHGlobal(Name__Ptr);
            }
            catch
            {
                Marshal.FreeHGlobal(Name__Ptr);
                throw;
            }
            GC.KeepAlive(this);
        }

        [Description("Image pixel data type")]
        unsafe public PixelTypes Type(int FeatureColumn)
        {
            // The native type code is cast straight to the managed PixelTypes enum, so the numeric
            // values of the two enums have to stay aligned.
            PixelTypes result = (PixelTypes)Module1.Classifier_Type(This, FeatureColumn);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Get the name of a feature")]
        unsafe public string Name(int FeatureColumn)
        {
            // new string(char*) copies the native null-terminated UTF-16 text, so the returned
            // string does not depend on later changes to the table.
            string result = new string(Module1.Classifier_Name(This, FeatureColumn));
            GC.KeepAlive(this);
            return result;
        }

        [Description("Removes all feature columns")]
        unsafe public void ClearFeatures()
        {
            Module1.Classifier_ClearFeatures(This);
            GC.KeepAlive(this);
        }

        [Description("Add a sample row")]
        unsafe public void AppendSample(int Count)
        {
            Module1.Classifier_AppendSample(This, Count);
            GC.KeepAlive(this);
        }

        [Description("Removes all sample rows")]
        unsafe public void ClearSamples()
        {
            Module1.Classifier_ClearSamples(This);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Classifier_BoolValue returns the address of the cell, so one native function serves both
        /// the setter and the getter; the setter writes through that address.
        /// </summary>
        [Description("Accessor to a Boolean feature")]
        unsafe public void BoolValue(int FeatureColumn, int SampleRow, [MarshalAs(UnmanagedType.U1)] bool Set)
        {
            *Module1.Classifier_BoolValue(This, FeatureColumn, SampleRow) = Set;
            GC.KeepAlive(this);
        }

        [Description("Accessor to a Boolean feature")]
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe public bool BoolValue(int FeatureColumn, int SampleRow)
        {
            // The cell is read as a raw byte and compared with 0, so any nonzero byte stored by
            // native code reads as true.
            bool result = *(byte*)Module1.Classifier_BoolValue(This, FeatureColumn, SampleRow) != 0;
            GC.KeepAlive(this);
            return result;
        }

        [Description("Accessor to a feature of type Gray")]
        unsafe public void GrayValue(int FeatureColumn, int SampleRow, byte Set)
        {
            *Module1.Classifier_GrayValue(This, FeatureColumn, SampleRow) = Set;
            GC.KeepAlive(this);
        }

        [Description("Accessor to a feature of type Gray")]
        unsafe public byte GrayValue(int FeatureColumn, int SampleRow)
        {
            byte result = *Module1.Classifier_GrayValue(This, FeatureColumn, SampleRow);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The signed value is reinterpreted bit for bit as ushort for storage; for example, -1 is
        /// stored as 65535.
        /// </summary>
        [Description("Accessor to a feature of type Gray16")]
        unsafe public void Gray16Value(int FeatureColumn, int SampleRow, short Set)
        {
            *Module1.Classifier_Gray16Value(This, FeatureColumn, SampleRow) = (ushort)Set;
            GC.KeepAlive(this);
        }

        [Description("Accessor to a feature of type Gray16")]
        unsafe public short Gray16Value(int FeatureColumn, int SampleRow)
        {
            // Reading reverses the cast, so a stored 65535 comes back as -1 and values written by
            // Gray16Value(…, Set) round-trip exactly.
            short result = (short)(*Module1.Classifier_Gray16Value(This, FeatureColumn, SampleRow));
            GC.KeepAlive(this);
            return result;
        }

        [Description("Accessor to an integer feature")]
        unsafe public void IntValue(int FeatureColumn, int SampleRow, int Set)
        {
            *Module1.Classifier_IntValue(This, FeatureColumn, SampleRow) = Set;
            GC.KeepAlive(this);
        }

        [Description("Accessor to an integer feature")]
        unsafe public int IntValue(int FeatureColumn, int SampleRow)
        {
            int result = *Module1.Classifier_IntValue(This, FeatureColumn, SampleRow);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Accessor to a single precision feature")]
        unsafe public void FloatValue(int FeatureColumn, int SampleRow, float Set)
        {
            *Module1.Classifier_FloatValue(This, FeatureColumn, SampleRow) = Set;
            GC.KeepAlive(this);
        }

        [Description("Accessor to a single precision feature")]
        unsafe public float FloatValue(int FeatureColumn, int SampleRow)
        {
            float result = *Module1.Classifier_FloatValue(This, FeatureColumn, SampleRow);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Accessor to a double precision feature")]
        unsafe public void DbleValue(int FeatureColumn, int SampleRow, double Set)
        {
            *Module1.Classifier_DbleValue(This, FeatureColumn, SampleRow) = Set;
            GC.KeepAlive(this);
        }

        [Description("Accessor to a double precision feature")]
        unsafe public double DbleValue(int FeatureColumn, int SampleRow)
        {
            double result = *Module1.Classifier_DbleValue(This, FeatureColumn, SampleRow);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Pure pass-through; the averaging over the samples of ClassLabel happens in native code.
        /// </summary>
        [Description("Compute the center of cluster, obtained as the average of feature values")]
        unsafe public double ClusterCenter(int ClassLabel, int FeatureIndex)
        {
            double result = Module1.Classifier_ClusterCenter(This, ClassLabel, FeatureIndex);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Compute the variance or covariance in a cluster")]
        unsafe public double ClusterCovariance(int ClassLabel, int FeatureIndex, int FeatureIndexB)
        {
            double result = Module1.Classifier_ClusterCovariance(This, ClassLabel, FeatureIndex, FeatureIndexB);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Stored as an int at byte offset 40 inside the native object, and read or written
        /// directly without a native call. This accessor depends on that layout and has no
        /// GC.KeepAlive.
        /// </summary>
        [Description("Way to compute the distance between the samples, as defined by enum Metrics")]
        unsafe public Metrics Mode
        {
            get
            {
                return (Metrics)(*(int*)((byte*)This + 40));
            }
            set
            {
                *(int*)((byte*)This + 40) = (int)value;
            }
        }

        /// <summary>
        /// The caller owns both result buffers and must keep them valid for the whole call.
        /// NearIndexes is reinterpreted as int*, and nothing here checks either buffer's length
        /// against K.
        /// </summary>
        [Description("Unoptimized version of the Nearest method(s)")]
        unsafe public void SlowNearestNeighbors(int K, IntPtr NearIndexes, double* NearDistances, int SampleRow)
        {
            Module1.Classifier_SlowNearestNeighbors(This, K, (int*)NearIndexes.ToPointer(), NearDistances, SampleRow);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same contract as SlowNearestNeighbors; only the native routine that is invoked differs.
        /// </summary>
        [Description("Finds the K trained samples the most similar to the given one and performs a majority vote")]
        unsafe public void NearestNeighbors(int K, IntPtr NearIndexes, double* NearDistances, int SampleRow)
        {
            Module1.Classifier_NearestNeighbors(This, K, (int*)NearIndexes.ToPointer(), NearDistances, SampleRow);
            GC.KeepAlive(this);
        }

        [Description("Distance between to class centers")]
        unsafe public double InterDistance(int ClassLabel, int ClassLabelB)
        {
            double result = Module1.Classifier_InterDistance(This, ClassLabel, ClassLabelB);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Returns the native count of correct classifications for the NumSamples rows starting at
        /// SampleRow.
        /// </summary>
        [Description("Evaluates the performance of a training by counting the correct classifications in a validation set, using the nearest cluster method")]
        unsafe public int CrossValidateClusters(int SampleRow, int NumSamples)
        {
            int result = Module1.Classifier_CrossValidateClusters(This, SampleRow, NumSamples);
            GC.KeepAlive(this);
            return result;
        }

        [Description("Evaluates the performance of a training by counting the correct classifications in a validation set, using the K-nearest neighbors method")]
        unsafe public int CrossValidateNeighbors(int K, int SampleRow, int NumSamples)
        {
            int result = Module1.Classifier_CrossValidateNeighbors(This, K, SampleRow, NumSamples);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Same marshaling pattern as AppendFeature: a temporary UTF-16 copy of the path that is
        /// freed on both exit paths.
        /// </summary>
        [Description("Loads the trained feature description and sample values to initialize the classifier from a file (UNICODE path and name)")]
        unsafe public void Read(string PathName)
        {
            char* PathName__ = null;
            IntPtr PathName__Ptr;
            PathName__Ptr = Marshal.StringToHGlobalUni(PathName);
            try
            {
                PathName__ = (char*)PathName__Ptr.ToPointer();
                Module1.Classifier_Read(This, PathName__);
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
        /// Passes the caller's 8-bit path pointer unchanged; the caller keeps ownership of that
        /// memory.
        /// </summary>
        [Description("Loads the trained feature description and sample values to initialize the classifier from a file (ASCII path and name)")]
        unsafe public void Read(sbyte* PathName)
        {
            Module1.Classifier_Read(This, PathName);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Uses the same temporary UTF-16 buffer handling as Read(string).
        /// </summary>
        [Description("Saves the trained feature description and sample values for later reuse to a file (UNICODE path and name)")]
        unsafe public void Write(string PathName)
        {
            char* PathName__ = null;
            IntPtr PathName__Ptr;
            PathName__Ptr = Marshal.StringToHGlobalUni(PathName);
            try
            {
                PathName__ = (char*)PathName__Ptr.ToPointer();
                Module1.Classifier_Write(This, PathName__);
                Marshal.FreeHGlobal(PathName__Ptr);
            }
            catch
            {
                Marshal.FreeHGlobal(PathName__Ptr);
                throw;
            }
            GC.KeepAlive(this);
        }

        [Description("Saves the trained feature description and sample values for later reuse to a file (ASCII path and name)")]
        unsafe public void Write(sbyte* PathName)
        {
            Module1.Classifier_Write(This, PathName);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The BlobSelection values are passed to native code as plain ints, so their numeric
        /// values must match what the native function expects.
        /// </summary>
        [Description("Copy the table to the clipboard, as tabular text")]
        unsafe public void CopyToClipboard(BlobSelection FeatureColumn, BlobSelection SampleRow)
        {
            Module1.Classifier_CopyToClipboard(This, (int)FeatureColumn, (int)SampleRow);
            GC.KeepAlive(this);
        }

        [Description("Paste table rows from the clipboard, using a tabular text representation; the column titles must match")]
        unsafe public void PasteFromClipboard()
        {
            Module1.Classifier_PasteFromClipboard(This);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Ignores DisposeManagedResources because the wrapper holds only native state; both the
        /// Dispose path and the finalizer path end in Free.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool DisposeManagedResources)
        {
            Free();
        }

        public void Dispose()
        {
            Dispose(true);
            // Free has already run, so the finalizer is suppressed to avoid a second, redundant
            // pass.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
