using miriRex;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;

namespace miriRexNET
{
    /// <summary>Element of a path with curved segments</summary>
    [Description("Element of a path with curved segments")]
    public struct ArcSite
    {
        /// <summary>Point abscissa, in pixels</summary>
        public short X;

        /// <summary>Point ordinate, in pixels, top-down</summary>
        public short Y;

        /// <summary>Arc radius, in pixels</summary>
        public double A;

        /// <summary>Initializes a new instance of the <see cref="ArcSite"/> structure.</summary>
        /// <param name="S">The Site was S.</param>
        /// <param name="A">The double was A.</param>
        [Description("Creates a void ArcSite object")]
        public ArcSite(Site S,
                       double A)
        {
            // X and Y are narrowed to 16 bits when stored, so a Site coordinate outside the short
            // range wraps instead of being clamped.
            X = S.X;
            Y = S.Y;
            this.A = A;
        }
        /// <summary>Initializes a new instance of the <see cref="ArcSite"/> structure.</summary>
        /// <param name="X">The integer was X.</param>
        /// <param name="Y">The integer was Y.</param>
        /// <param name="A">The double was A.</param>
        [Description("Creates a void ArcSite object")]
        public ArcSite(int X,
                       int Y,
                       double A)
        {
            // The cast to short truncates silently in an unchecked context; for example 40000 is
            // stored as -25536, so coordinates must stay within -32768..32767.
            this.X = (short)X;
            this.Y = (short)Y;
            this.A = A;
        }
    };

    /// <summary>Reserved for internal use by the <see cref="EdgeMap"/> class</summary>
    [Description("Reserved for internal use by the EdgeMap class")]
    public class ArcPath : IDisposable
    {

        /// <summary>Reference to ArcPath C++ object</summary>
        public unsafe miriRex.ArcPath* This;

        /// <summary>Set to <c>true</c> when the destructor must release the object</summary>
        public bool Allocated;

        /// <summary>Finalizes the <see cref="ArcPath"/> class.</summary>
        [Description("Finalizer")]
        private unsafe void Release()
        {
            // Only an object this wrapper allocated itself is released; a wrapper built over a
            // native pointer it was handed leaves that pointer alive for its real owner.
            if (Allocated)
            {
                miriRex.ArcPath* ArcPath_0 = This;
                if (ArcPath_0 != null)
                {
                    // The strip member at byte offset 16 inside the native object is released
                    // before the object itself, because deleting first would leave that strip
                    // unreachable.
                    Module1.ArcPathStripRelease((miriRex.ArcPathStrip*)((byte*)ArcPath_0 + 16));
                    Module1.delete(ArcPath_0);
                }
            }
            // The pointer is cleared on every path, so a second Dispose, or the finalizer running
            // after Dispose, finds null and frees nothing twice.
            This = null;
        }
        /// <summary>Initializes a new instance of the <see cref="ArcPath"/> class.</summary>
        [Description("Creates a void ArcPath object")]
        public unsafe ArcPath()
        {
            miriRex.ArcPath* ArcPath_0;
            miriRex.ArcPath* Constructed_0;
            bool Constructed = false;
            // Allocated is set before the native allocation, so a finalizer running after a failed
            // construction still goes through the release path, where the null pointer check stops
            // it.
            Allocated = true;
            // 36 bytes is the size of the native ArcPath object; the field reads below at offsets
            // 0, 4, 8 and 12 all fall inside this block.
            ArcPath_0 = (miriRex.ArcPath*)Module1.@new(36u);
            try
            {
                // A null allocation leaves This null instead of calling the constructor on a null
                // pointer.
                Constructed_0 = ArcPath_0 != null ? Module1.ArcPathConstruct(ArcPath_0) : null;
                Constructed = true;
            }
            finally
            {
                // If the native constructor throws, the raw block is freed here, because This was
                // never assigned and the dispose path could not find it.
                if (!Constructed)
                    Module1.delete(ArcPath_0);
            }
            This = Constructed_0;
            // Keeps this wrapper reachable until the native pointer is stored, so the finalizer
            // cannot run while construction is still in progress.
            GC.KeepAlive(this);
        }
        /// <summary>Initializes a new instance of the <see cref="ArcPath"/> class.</summary>
        /// <param name="This">The ArcPath was This.</param>
        [Description("Initializing constructor (reserved)")]
        public unsafe ArcPath(miriRex.ArcPath* This)
        {
            // A borrowed pointer: this wrapper never deletes it, so its owner must keep it alive
            // for as long as the wrapper is in use.
            Allocated = false;
            this.This = This;
        }

        /// <summary>Removes all points from the curvilinear path</summary>
        /// <seealso cref="Append"/>
        [Description("Removes all points from the curvilinear path")]
        public unsafe void Clear()
        {
            Module1.ArcPathClear(This);
            // Each native call is followed by KeepAlive so the finalizer cannot free This while
            // the native code is still using it.
            GC.KeepAlive(this);
        }
        /// <summary>Adds a site at the end of the path</summary>
        /// <param name="X">Point abscissa, in pixels</param>
        /// <param name="Y">Point ordinate, in pixels</param>
        /// <param name="A">Arc radius</param>
        /// <seealso cref="Clear"/>
        [Description("Adds a site at the end of the path")]
        public unsafe void Append(int X,
                                  int Y,
                                  double A)
        {
            Module1.ArcPathAppend(This, X, Y, A);
            GC.KeepAlive(this);
        }
        /// <summary>Draws the given curviinear path as a polyarc/line. If the path has the <see cref="P:miriRexNET.ArcPath.Closed"><c>ArcPath.Closed</c></see> property set to true, the polyarc/line is closed</summary>
        /// <param name="VertexSize">Diameter in pixels of the rectangles drawn at positions specified by the handles</param>
        /// <param name="Edges">True to draw rectangular handles at the polyarc extremities</param>
        [Description("Draws the given curviinear path as a polyarc/line. If the path has the Closed property set to true, the polyarc/line is closed")]
        public unsafe void Draw(int VertexSize,
                                [MarshalAs(UnmanagedType.U1)] bool Edges)
        {
            Module1.ArcPathDraw(This, VertexSize, Edges);
            GC.KeepAlive(this);
        }
        /// <summary>Indicates wether the cursor hits a handle of the path</summary>
        /// <param name="CursorX">Cursor coordinates</param>
        /// <param name="CursorY">Cursor coordinates</param>
        /// <returns>Identity of the handle under the cursor</returns>
        [Description("Identity of the handle under the cursor")]
        public unsafe DraggingHandles HitHandle(int CursorX,
                                                int CursorY)
        {
            miriRex.DraggingHandles Result = Module1.ArcPathHitHandle(This, CursorX, CursorY);
            GC.KeepAlive(this);
            // The native enumeration is cast to the managed one by value, so the two enumerations
            // must keep the same numeric members.
            return (DraggingHandles)Result;
        }
        /// <summary>Find the path vertex which is closest to the cursor coordinates; the current zoom factor applies</summary>
        /// <param name="CursorX">Abscissa of the pointer</param>
        /// <param name="CursorY">Ordinate of the pointer</param>
        /// <returns>Index of the closest vertex</returns>
        [Description("Find the path vertex which is closest to the cursor coordinates; the current zoom factor applies")]
        public unsafe int ClosestHandle(int CursorX,
                                        int CursorY)
        {
            int Result = Module1.ArcPathClosestHandle(This, CursorX, CursorY);
            GC.KeepAlive(this);
            return Result;
        }
        /// <summary>One of <see cref="P:miriRexNET.DraggingHandles.ANoHandle"><c>DraggingHandles.ANoHandle</c></see> or <see cref="P:miriRexNET.DraggingHandles.AAllHandle"><c>DraggingHandles.AAllHandle</c></see> depedning on the result of the last call to <see cref="M:miriRexNET.ArcPath.HitHandle(System.Int32,System.Int32)"><c>HitHandle</c></see></summary>
        [Description("One of NoHandle or AllHandle depedning on the result of the last call to HitHandle")]
        public unsafe DraggingHandles Handle
        {
            get
            {
                // Handle is stored as the first int of the native object at offset 0; this getter
                // reads it directly and makes no native call.
                int Result = *(int*)This;
                GC.KeepAlive(this);
                return (DraggingHandles)Result;
            }
        }
        /// <summary>Index of the last vertex <see cref="M:miriRexNET.ArcPath.HitHandle(System.Int32,System.Int32)"><c>HitHandle</c></see></summary>
        [Description("Index of the last vertex hit, -1 if none")]
        public unsafe int HitIndex
        {
            get
            {
                // HitIndex is read from offset 4 with no KeepAlive, so the caller must keep the
                // wrapper reachable while the read happens.
                return *(int*)((byte*)This + 4);
            }
        }
        /// <summary>moves a handle to an arbitrary position specified by <paramref name="CursorX"/> and <paramref name="CursorY"/>. The value of the property <see cref="P:miriRexNET.ArcPath.Handle"><c>ArcPath.Handle</c></see> specifies the shape to be moved</summary>
        /// <param name="CursorX">Abscissa of the target position</param>
        /// <param name="CursorY">Ordinate of the target position</param>
        [Description("Drag the last hit vertex to a new position")]
        public unsafe void Drag(int CursorX,
                                int CursorY)
        {
            Module1.ArcPathDrag(This, CursorX, CursorY);
            GC.KeepAlive(this);
        }
        /// <summary>Number of pixels or samples</summary>
        [Description("Number of pixels or samples")]
        public unsafe int Length
        {
            get
            {
                // The vertex count is read from native offset 8; the wrapper's own code does not
                // update it, only the native Clear and Append calls do.
                return *(int*)((byte*)This + 8);
            }
        }
        /// <summary>True when the path is a closed loop, i.e. the last point is followed by the first one</summary>
        [Description("True when the path is a closed loop, i.e. the last point is followed by the first one")]
        public unsafe bool Closed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Closed is a single byte at offset 12; any nonzero value counts as true.
                return *((byte*)This + 12) != 0;
            }
        }
        /// <summary>Finalizes an instance of the <see cref="ArcPath"/> class.</summary>
        ~ArcPath()
        {
            Release();
        }
        /// <summary>Releases unmanaged and - optionally - managed resources.</summary>
        /// <param name="Disposing">Set <c>True</c> to release managed resources, else only unmanaged ones.</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
        {
            // Both branches do the same work, because the only resource held is the native object
            // and no managed members need releasing.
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
            // The finalizer is suppressed after disposal; it would be harmless anyway, since This
            // is already null.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
