/*
 * Maps a native comparator block onto managed fields at fixed byte offsets, so managed and native
 * code read the same memory: alignment and detection counts and indices, shift, rotation and
 * scaling limits, two bound images, an engine state pointer and a clip region.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace miriRex
{
    /// <summary>
    /// Size fixes the block at 16272 bytes, within the 25776 that the wrapper allocates; the fields
    /// sit at the offsets the wrapper reads, the engine's own state follows them.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit, Size = 16272)]
    [NativeCppClass]
    [UnsafeValueType]
    public unsafe struct Comparator
    {
        // Fields
        [FieldOffset(0)] public int Mode;
        /// <summary>
        /// Each Image field spans 56 bytes; the next field starts at 60, and HighBound begins where
        /// LowBound ends.
        /// </summary>
        [FieldOffset(4)] public Image Reference;
        [FieldOffset(60)] public int NumAligners;
        [FieldOffset(64)] public int AlignerIndex;
        [FieldOffset(68)] public int NumDetectors;
        [FieldOffset(72)] public int DetectorIndex;
        [FieldOffset(76)] public int InstanceIndex;
        [FieldOffset(80)] public bool Overrun;
        /// <summary>
        /// The gap after the bool at 80 puts each double on an 8-byte boundary.
        /// </summary>
        [FieldOffset(88)] public double MinShiftX;
        [FieldOffset(96)] public double MaxShiftX;
        [FieldOffset(104)] public double MinShiftY;
        [FieldOffset(112)] public double MaxShiftY;
        [FieldOffset(120)] public double MinRotation;
        [FieldOffset(128)] public double MaxRotation;
        [FieldOffset(136)] public double MinScaling;
        [FieldOffset(144)] public double MaxScaling;
        [FieldOffset(152)] public bool Normalize;
        [FieldOffset(156)] public int NumAccumulated;
        [FieldOffset(160)] public Image LowBound;
        [FieldOffset(216)] public Image HighBound;
        /// <summary>
        /// Untyped pointer placed directly after HighBound ends at 272.
        /// </summary>
        [FieldOffset(272)] public void* State;
        [FieldOffset(280)] public Region Clip;

        /// <summary>
        /// Nested types set only their total size; their contents stay opaque.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, Size = 56)]
        [NativeCppClass]
        internal struct GridNode
        {
            // Fields
            private Int64 storage;
        };

        [StructLayoutAttribute(LayoutKind.Sequential, Size = 16)]
        [NativeCppClass]
        internal struct ROIParameters
        {
            // Fields
            private Int32 storage;
        };
    };
}
