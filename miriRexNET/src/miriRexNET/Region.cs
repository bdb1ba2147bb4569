/*
 * Wraps one native region object in a managed class and forwards each operation to a Module1
 * routine, passing this wrapper's native pointer along with the native pointers of any other
 * wrappers involved. Ownership depends on the Allocated flag: the parameterless constructor
 * creates the native object and owns it, while the pointer constructor only borrows one. Release
 * frees the native object only when it is owned, and both Dispose and the finalizer call it. Each
 * forwarding method ends with GC.KeepAlive so that the finalizer cannot free the native object
 * while a native call is still using it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace miriRexNET
{



    /// <summary>
    /// Other wrappers reach this object through the public This field, just as these methods read
    /// Src.This from the wrappers they receive.
    /// </summary>
    [Description("Compact representation of an arbitrarily shaped region allowing to distinguish between active and don't care pixels")]
    public class Region : IDisposable
    {
    
    /// <summary>
    /// This runs only if Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~Region()
     {Dispose(false);}
    
    [Description("Finalizer")]
    private unsafe void Release()
    {
      // Borrowed pointers are never deleted here, so code outside this wrapper must free a region
      // passed to the pointer constructor.
      if (Allocated)
      {
        if (This != null)
        {
          // The address of the embedded Window member is handed over before the block is deleted,
          // because the member can no longer be reached once the block is freed.
          Module1.ajc(&This->Window);
          Module1.delete(This);
        }
      }//if
      // This is cleared in every case, owned or not, so a second Release finds null and deletes
      // nothing.
      This = null;
    }
    
    [Description("Creates a void Region object")]
    public unsafe Region()
     {Allocated = true;
      // Reserves a raw 24-byte block; the native object is built in it on the next step.
      miriRex.Region* Block = (miriRex.Region*)Module1.@new(24u);
      bool Constructed = false;
      miriRex.Region* Result;
      try
      {
        // A null block gives a null result instead of a call on null.
        Result = Block != null ? Module1.zd(Block) : null;
        Constructed = true;
      }
      finally
      {
        // Constructed stays false only if the call in the try block threw. The raw block is then
        // freed, the exception propagates, and This is never assigned.
        if (!Constructed)
          Module1.delete(Block);
      }
      This = Result;
      // Keeps the wrapper reachable until construction has fully finished.
      GC.KeepAlive(this);}
    
    [Description("Initializing constructor (reserved)")]
    public unsafe Region(miriRex.Region *This)
     {Allocated=false;
      this.This=This;}
    
    [Description("Number of runs (horizontal stretches of pixels) in the region")]
    public unsafe int NumRuns => This->NumRuns;
    
    [Description("Reset the region definition to a void one")]
    public unsafe void Clear()
     {Module1.ze(This);
      GC.KeepAlive(this);}
    
    [Description("Generate a region from an image, by thresholding; the threshold is taken halfway of a background and a foreground gray")]
    public unsafe int Binarize(Image Src, [MarshalAs(UnmanagedType.U1)] bool Above)
     {int _ret_val = Module1.zh(This,Src.This,Above);
      GC.KeepAlive(this);
      return _ret_val;}
    
    [Description("Generate a region from an image, by explicit thresholding")]
    public unsafe void Binarize(byte Background, byte Foreground, Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, int Label)
     {Module1.zh(This,Background,Foreground,Src.This,Above,Label);
      GC.KeepAlive(this);}
    
    [Description("Generate a region from an image, by automatic thresholding")]
    public unsafe int Binarize(int Threshold, Image Src, [MarshalAs(UnmanagedType.U1)] bool Above, int Label)
     {int _ret_val = Module1.zh(This,Threshold,Src.This,Above,Label);
      GC.KeepAlive(this);
      return _ret_val;}
    
    [Description("Add the frame of an image, or its current Window")]
    public unsafe void ImageAppend(Image Src, int Label)
     {Module1.zj(This,Src.This,Label);
      GC.KeepAlive(this);}
    
    [Description("Add the inside of another region")]
    public unsafe void RegionAppend(Region Src)
     {Module1.zk(This,Src.This);
      GC.KeepAlive(this);}
    
    [Description("Add the shape of a blob to the given region; the previous region content is preserved")]
    public unsafe void BlobAppend(Blobs Src, BlobSelection BlobIndex)
     {Module1.zl(This,Src.This,(int)BlobIndex);
      GC.KeepAlive(this);}
    
    [Description("Add the shape of the inside of a path to the given region; the previous region content is preserved")]
    public unsafe void PathAppend(Path Src, int Label)
     {Module1.zm(This,Src.This,Label);
      GC.KeepAlive(this);}
    
    [Description("Add the shape of the inside of a quad to the given region; the previous region content is preserved")]
    public unsafe void QuadAppend(Quad Src, int Label)
     {Module1.zn(This,Src.This,Label);
      GC.KeepAlive(this);}
    
    [Description("Invert the region with respect to a rectangle")]
    public unsafe void Invert(int X, int Y, int Width, int Height, Region Src)
     {Module1.zp(This,X,Y,Width,Height,Src.This,0);
      GC.KeepAlive(this);}
    
    [Description("Form the union of the source regions")]
    public unsafe void Unite(Region SrcA, Region SrcB)
     {Module1.zq(This,SrcA.This,SrcB.This,0);
      GC.KeepAlive(this);}
    
    [Description("Form the intersection of the source regions")]
    public unsafe void Intersect(Region SrcA, Region SrcB)
     {Module1.zr(This,SrcA.This,SrcB.This,0);
      GC.KeepAlive(this);}
    
    [Description("Form the difference of the source regions")]
    public unsafe void Subtract(Region SrcA, Region SrcB)
     {Module1.zs(This,SrcA.This,SrcB.This,0);
      GC.KeepAlive(this);}
    
    [Description("Analyses the containment relation between the  region and another")]
    public unsafe RangeMode Containment(Region Src)
     {RangeMode _ret_val = (RangeMode)(Module1.zt(This,Src.This));
      GC.KeepAlive(this);
      return _ret_val;}
    
    [Description("Apply a morphological erosion to the region")]
    public unsafe void Erode(Region Src, Morpho Structel)
     {Module1.zu(This,Src.This,Structel.This,0);
      GC.KeepAlive(this);}
    
    [Description("Apply a morphological dilation to the region")]
    public unsafe void Dilate(Region Src, Morpho Structel)
     {Module1.zv(This,Src.This,Structel.This,0);
      GC.KeepAlive(this);}
    
    [Description("Apply a morphological gradient to the region")]
    public unsafe void Gradient(Region Src, Morpho Structel)
     {Module1.zw(This,Src.This,Structel.This,default(miriRex.GradientTypes),0);
      GC.KeepAlive(this);}
    
    [Description("Modifies the region to replace it by its convex hull")]
    public unsafe void Convexify()
     {Module1.zx(This,0);
      GC.KeepAlive(this);}
    
    [Description("The tightest convex polygon that contains the whole Region")]
    public unsafe void ConvexHull(Path Hull)
     {Module1.zy(This,Hull.This);
      GC.KeepAlive(this);}
    
    [Description("Fills the destination image with a value or source image, only  inside a region; the source and destination images are not overshooted")]
    public unsafe void Fill(Image Src, Image Dst, int SrcX, int SrcY)
     {Module1.zz(This,Src.This,Dst.This,SrcX,SrcY);
      GC.KeepAlive(this);}
    
    [Description("Fills the destination image with a value or source image, only  inside a region; the source and destination images are not overshooted")]
    public unsafe void Fill(int Value, Image Dst)
     {Module1.zz(This,Value,Dst.This);
      GC.KeepAlive(this);}
    
    [Description("Traces the outline of the region as a path")]
    public unsafe void Follow(Path Outline)
     {Module1.aab(This,Outline.This);
      GC.KeepAlive(this);}
    
    [Description("Number of pixels spanned by the region")]
    public unsafe int Area()
     {int _ret_val = Module1.aac(This);
      GC.KeepAlive(this);
      return _ret_val;}
    
    [Description("Load the Region data from a file (ASCII or UNICODE path and name)")]
    public unsafe void Read(string PathName)
     {IntPtr LocalPathName_ptr = Marshal.StringToHGlobalUni(PathName);
      char * LocalPathName_chars = (char *)LocalPathName_ptr.ToPointer();
      try {
        Module1.aai(This,LocalPathName_chars);
      } finally {
        // The buffer is freed in finally, so it is released even when the native call throws.
        Marshal.FreeHGlobal((IntPtr)LocalPathName_chars);
      }
      GC.KeepAlive(this);}
    
    [Description("Load the Region data from a file (ASCII or UNICODE path and name)")]
    public unsafe void Read(sbyte * PathName)
     {Module1.aai(This,PathName);
      GC.KeepAlive(this);}
    
    [Description("Save the Profile data to a file (ASCII or UNICODE path and name)")]
    public unsafe void Write(string PathName)
     {IntPtr LocalPathName_ptr = Marshal.StringToHGlobalUni(PathName);
      char * LocalPathName_chars = (char *)LocalPathName_ptr.ToPointer();
      try {
        Module1.aaj(This,LocalPathName_chars);
      } finally {
        Marshal.FreeHGlobal((IntPtr)LocalPathName_chars);
      }
      GC.KeepAlive(this);}
    
    [Description("Save the Profile data to a file (ASCII or UNICODE path and name)")]
    public unsafe void Write(sbyte * PathName)
     {Module1.aaj(This,PathName);
      GC.KeepAlive(this);}
    
    [Description("Draws the region as an overlay on the current drawing window; make sure to set FillColor")]
    public unsafe void Draw()
     {Module1.aal(This);
      GC.KeepAlive(this);}
    
    [Description("Draw all outlines of the region (external and holes) as an overlay on the current drawing window; make sure to set FillColor")]
    public unsafe void DrawOutlines([MarshalAs(UnmanagedType.U1)] bool Connexity8)
     {Module1.aam(This,Connexity8);
      GC.KeepAlive(this);}
    
    [Description("Draws a Region into an image, filling with a constant gray or color value")]
    public unsafe void ToImage(int Const, Image Dst)
     {Module1.aan(This,Const,Dst.This);
      GC.KeepAlive(this);}
    
    /// <summary>
    /// The Disposing flag is ignored, so explicit disposal and finalization both perform the same
    /// Release.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
     {Release();}
    
    public void Dispose()
     {Dispose(true);
      // Stops the finalizer from running Release a second time after explicit disposal.
      GC.SuppressFinalize(this);
      GC.KeepAlive(this);}
      /// <summary>
      /// Native pointer to the wrapped region. It is null after Release, or when the native block
      /// could not be allocated.
      /// </summary>
      public unsafe miriRex.Region * This;
      /// <summary>
      /// True only for objects created by the parameterless constructor, and it decides whether
      /// Release deletes the native object.
      /// </summary>
      public bool Allocated;
    }//Class Region

    }//Namespace
