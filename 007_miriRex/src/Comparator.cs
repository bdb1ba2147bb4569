using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace miriRex
{
    /// <summary>
    /// Size fixes the block at 16272 bytes so it matches the native layout; the single Int64 field
    /// only sets alignment and is never read from managed code.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Size = 16272)]
    [NativeCppClass]
    [UnsafeValueType]
    public struct Comparator
    {
        // Fields
        private Int64 storage;

        /// <summary>
        /// Size keeps this nested block at 56 bytes.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, Size = 56)]
        [NativeCppClass]
        internal struct GridNode
        {
            // Fields
            private Int64 storage;
        };

        /// <summary>
        /// Size keeps this block at 16 bytes, with Int32 alignment.
        /// </summary>
        [StructLayoutAttribute(LayoutKind.Sequential, Size = 16)]
        [NativeCppClass]
        internal struct ROIParameters
        {
            // Fields
            private Int32 storage;
        };
    };
}
