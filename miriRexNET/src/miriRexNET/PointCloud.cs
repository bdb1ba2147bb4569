/*
 * Wraps a native point cloud behind a managed, disposable class whose members forward to Module1
 * routines through the raw pointer This. The default constructor obtains a native block, sets This
 * from it and marks the wrapper Allocated, so Release later hands the block back. The pointer
 * constructor only borrows an existing object and never frees it. Face counts are read straight
 * from fixed byte offsets in the native object; editing, geometry, conversion and file operations
 * are native calls, each followed by GC.KeepAlive so the wrapper cannot be finalized, and This
 * released, while a call is still running.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using miriRex;

namespace miriRexNET {

  [Description("Unstructured set of 3D points representing a surface; it can be augmented with triangular faces to form a mesh")]
  public class PointCloud : IDisposable {
    
    /// <summary>
    /// Native object address; null after Release or when the native block request returned null.
    /// Members dereference it without checks, so it must be live before any call.
    /// </summary>
    unsafe public miriRex.PointCloud *This;
    /// <summary>
    /// True only when this wrapper created the native object and must free it; false for wrappers
    /// over a borrowed pointer.
    /// </summary>
    public bool Allocated;
 
    /// <summary>
    /// Runs only when Dispose was not called, since Dispose suppresses finalization; both paths end
    /// in Release.
    /// </summary>
    ~PointCloud() {
      Dispose(false);
    }

    [Description("Finalizer")]
    unsafe void Release() {
      // Borrowed pointers skip both native calls, so whoever owns that object stays responsible
      // for it; the first call gets the object before delete returns its memory.
      if(Allocated) {
        miriRex.PointCloud *this_=This;
        if(this_!=null) {
          Module1.ads(this_);
          Module1.delete(this_);
        }
      }
      // Clearing the pointer makes a second Release, for example Dispose followed by the
      // finalizer, do nothing.
      This=null;
    }

    [Description("Creates a void PointCloud object")]
    unsafe public PointCloud() {
      Allocated=true;
      uint DataSize=384;
      miriRex.PointCloud *New=(miriRex.PointCloud *)Module1.@new(DataSize);
      // ok is set in both branches, so it stays false only if the call on the new block throws;
      // then finally frees the block and the exception propagates.
      bool ok=false;
      try {
        if(New!=null) {
          This=Module1.adr(New);
          ok=true;
        } else {
          // A null block leaves This null with Allocated still true; Release then skips the native
          // calls.
          This=null;
          ok=true;
        }
      } finally {
        if(!ok) {
          Module1.delete(New);
        }
      }
      GC.KeepAlive(this);
    }

    [Description("Initializing constructor (reserved)")]
    unsafe public PointCloud(miriRex.PointCloud *This) {
      // Borrowed pointer: disposing this wrapper only forgets it.
      Allocated=false;
      this.This=This;
    }
    
    
    [Description("Delete all points and faces from the cloud")]
    unsafe public void Clear() {
      Module1.adt(This);
      GC.KeepAlive(this);
    }
    
    [Description("Add a trianglular face, specified by three point indexes")]
    unsafe public void AppendFace(int I0,int I1,int I2) {
      Module1.adx(This,I0,I1,I2);
      GC.KeepAlive(this);
    }

    [Description("Add the points from another cloud; no face is transferred")]
    unsafe public void AppendPoints(PointCloud Cloud,BlobSelection PointIndex) { 
      // The BlobSelection value reaches the native call as its plain integer value.
      Module1.ady(This,Cloud.This,(int)PointIndex);
      GC.KeepAlive(this);
    }

    [Description("Add the points from another cloud; the faces are transferred as well")]
    unsafe public void AppendMesh(PointCloud Cloud) {
      Module1.adz(This,Cloud.This);
      GC.KeepAlive(this);
    }
    
    [Description("Total number of faces currently selected")]
    unsafe public int NumSelectedFaces {
      get {
        // Read directly from native memory at byte offset 40, with no native call; NumFaces uses
        // offset 44 the same way.
        return *((int *)((byte *)This+40));
      }
    }

    [Description("Total number of faces; nonzero for a mesh")]
    unsafe public int NumFaces {
      get {
        return *((int *)((byte *)This+44));
      }
    }

    [Description("Surface area, evaluated as the sum of the areas of the faces")]
    unsafe public Double Area {
      get {
        Double Return=Module1.aee(This);
        GC.KeepAlive(this);
        return Return;
      }
    }
    
    [Description("Total enclosed volume, assuming a closed surface")]
    unsafe public Double Volume {
      get {
        Double Return=Module1.aef(This);
        GC.KeepAlive(this);
        return Return;
      }
    }
    
    [Description("Set all points/faces to the selected state")]
    unsafe public void SelectAll() {
      Module1.aeg(This);
      GC.KeepAlive(this);
    }
    
    [Description("Automatically build a surface made of connected triangles, from a raw point cloud")]
    unsafe public void Triangulate() {
      Module1.aei(This);
      GC.KeepAlive(this);
    }
    
    [Description("Creates a point cloud or mesh from an image by taking the pixel values for an elevation component (Z)")]
    unsafe public void FromRangeImage(Image Src,Double ZScale,int MinLevel,bool PointsOnly) {
      Module1.aek(This,Src.This,ZScale,MinLevel,PointsOnly);
      GC.KeepAlive(this);
    }
    
    [Description("Read the point cloud from a 3D file; currently the STL format is supported")]
    unsafe public void Read(string PathName,bool PointsOnly) {
      void *ptr_PathName;
      // The managed string is copied to unmanaged UTF-16 memory, passed as char*, and released in
      // finally even when reading throws.
      IntPtr temp_PathName=Marshal.StringToHGlobalUni(PathName);
      ptr_PathName=temp_PathName.ToPointer();
      try {
        Module1.ael(This,(char *)ptr_PathName,PointsOnly);
      } finally {
        Marshal.FreeHGlobal((IntPtr)ptr_PathName);
      }
      GC.KeepAlive(this);
    }    

    [Description("Read the point cloud from a 3D file; currently the STL format is supported")]
    unsafe public void Read(sbyte *PathName,bool PointsOnly) {
      Module1.ael(This,PathName,PointsOnly);
      GC.KeepAlive(this);
    }    

    [Description("Write the point cloud to a file; currently the STL format is supported; only possible for a mesh")]
    unsafe public void Write(string PathName,bool AsciiFormat) {
      void *ptr_PathName;
      IntPtr temp_PathName=Marshal.StringToHGlobalUni(PathName);
      ptr_PathName=temp_PathName.ToPointer();
      try {
        // Same marshalling as the string Read, with the copy freed even if writing fails.
        Module1.aem(This,(char *)ptr_PathName,AsciiFormat);
      } finally {
        Marshal.FreeHGlobal((IntPtr)ptr_PathName);
      }
      GC.KeepAlive(this);
    }    

    [Description("Write the point cloud to a file; currently the STL format is supported; only possible for a mesh")]
    unsafe public void Write(sbyte *PathName,bool AsciiFormat) {
      Module1.aem(This,PathName,AsciiFormat);
      GC.KeepAlive(this);
    }    

    [Description("Output a textual description of the content")]
    unsafe public void Dump(sbyte *Name,bool Internal) {
      // Name is the caller's byte buffer, forwarded as is together with Internal.
      Module1.aeo(This,Name,Internal);
      GC.KeepAlive(this);
    }    

    /// <summary>
    /// Both branches do the same work, so Dispose and the finalizer free the native object
    /// identically.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if(disposing) {
        Release();
      } else {
        Release();
      }
    }
    public void Dispose() {
      Dispose(true); 
      // Once disposed, the finalizer is skipped, so Release runs once from Dispose.
      System.GC.SuppressFinalize(this); 
      GC.KeepAlive(this);
    }
  }
}
