/*
 * Wraps a native snake gauge behind a managed, disposable class. Geometry editing, hit queries,
 * registration and polyline drawing pass This cast to a Snake pointer to Snake-level native
 * routines, while gauge drawing, inspection, sampling, measurement and file calls take the
 * SnakeGauge pointer itself. Detection parameters such as Breadth, Density, thresholds,
 * polarities, selection modes, NominalWidth, MaxDeviation and RMS are read and written straight at
 * fixed byte offsets, so values set here are already in native memory for any later call such as
 * InspectEdge or InspectRibbon. Ownership follows the Allocated flag set by the two constructors,
 * and each native call is followed by GC.KeepAlive so the wrapper outlives the call.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using miriRex;

namespace miriRexNET {

  [Description("Curvilinear stripe defined around a snake axis, with inspection capabilites")]
  public class SnakeGauge : IDisposable {
    
    /// <summary>
    /// Native object address; null after Release or if the native block request returned null.
    /// Handle reads offset 0 of this memory while HitIndex, Length and Closed read offsets 4, 8 and
    /// 12 of the same address through the Snake view.
    /// </summary>
    unsafe public miriRex.SnakeGauge *This;
    /// <summary>
    /// Set only by the default constructor; decides whether Release frees the native object or
    /// merely forgets a borrowed pointer.
    /// </summary>
    public bool Allocated;
 
    [Description("Finalizer")]
    unsafe void Release() {
      // Both native calls are skipped for borrowed pointers; the first one gets the object before
      // delete returns its memory.
      if(Allocated) {
        miriRex.SnakeGauge *this_=This;
        if(this_!=null) {
          Module1.ib(this_);
          Module1.delete(this_);
        }
      }
      // Nulling the pointer makes repeated Release calls do nothing.
      This=null;
    }

    [Description("Creates a void SnakeGauge object")]
    unsafe public SnakeGauge() {
      Allocated=true;
      uint DataSize=184;
      // The block is requested raw and passed to a second native call whose result becomes This;
      // the try/finally frees the block if that second call throws.
      miriRex.SnakeGauge *New=(miriRex.SnakeGauge *)Module1.@new(DataSize);
      // ok becomes true in both branches, so only an exception from the second call leaves it
      // false and triggers the delete.
      bool ok=false;
      try {
        if(New!=null) {
          This=Module1.aqg(New);
          ok=true;
        } else {
          // On a null block the wrapper keeps a null This with Allocated true; Release then skips
          // the native calls.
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
    unsafe public SnakeGauge(miriRex.SnakeGauge *This) {
      // The caller keeps ownership: this wrapper never frees the pointer.
      Allocated=false;
      this.This=This;
    }
    
    [Description("Empties the snake geometry")]
    unsafe public void Clear() {
      // Clear, Close, Delete, Retype, HitType, Register and DrawPolyline all pass the gauge
      // address reinterpreted as a Snake pointer, so they reach the Snake-level routines for this
      // same object.
      Module1.air((miriRex.Snake *)This);
      GC.KeepAlive(this);
    }
    
    [Description("Make the Snake closed by joining the last vertex to the first")]
    unsafe public void Close(bool Enable) {
      // Enable is forwarded unchanged; passing false goes to the same native routine.
      Module1.ais((miriRex.Snake *)This,Enable);
      GC.KeepAlive(this);
    }
    
    [Description("Removes the current point, if possible")]
    unsafe public void Delete() {
      Module1.aiv((miriRex.Snake *)This);
      GC.KeepAlive(this);
    }
    
    [Description("Change the type of the current vertex")]
    unsafe public bool Retype(SectionType Type,bool CheckOnly) {
      // Type crosses to the native enum by numeric value; CheckOnly is forwarded and the native
      // bool returned unchanged.
      bool Return=Module1.aiw((miriRex.Snake *)This,(miriRex.SectionType)Type,CheckOnly);
      GC.KeepAlive(this);
      return Return;
    }
    
    [Description("Type of the currently selected curve")]
    unsafe public SectionType HitType {
      get {
        // The native result is converted back to the managed SectionType by numeric value, without
        // checking it is a defined member.
        miriRex.SectionType Return=Module1.aiy((miriRex.Snake *)This);
        GC.KeepAlive(this);
        return (SectionType)Return;
      }
    }
    
    [Description("Restore the snake in its original location")]
    unsafe public void Register() {
      Module1.aiz((miriRex.Snake *)This);
      GC.KeepAlive(this);
    }
    
    [Description("Realign the snake to the image, using a Geometry tool")]
    unsafe public void Register(Geometry Transform) {
      // The three Register overloads reach different native overloads by argument type: none, a
      // Geometry pointer, or a Locator pointer plus Index; Transform and Search must be non-null
      // since their This is read first.
      Module1.aiz((miriRex.Snake *)This,Transform.This);
      GC.KeepAlive(this);
    }
    
    [Description("Realign the snake to the image, using a Locator tool")]
    unsafe public void Register(Locator Search,int Index) {
      Module1.aiz((miriRex.Snake *)This,Search.This,Index);
      GC.KeepAlive(this);
    }
    
    [Description("Draws the snake gauge geometry")]
    unsafe public void Draw(bool Axis,bool Handles,bool BreadthHandles) {
      Module1.arc(This,Axis,Handles,
          BreadthHandles);
      GC.KeepAlive(this);
    }
    
    [Description("Draws the snake geometry")]
    unsafe public void Draw(bool Handles) {
      // Same native routine as the three-flag overload, with Axis fixed to true and BreadthHandles
      // to false.
      Module1.arc(This,true,Handles,false);
      GC.KeepAlive(this);
    }
    
    [Description("Draws a simplified snake representation (lines only)")]
    unsafe public void DrawPolyline(bool Vertices) {
      Module1.ajb((miriRex.Snake *)This,Vertices);
      GC.KeepAlive(this);
    }
    
    [Description("If true, dragging handles are draws as well")]
    unsafe public DraggingHandles Handle {
      get {
        miriRex.SnakeGauge *that=This;
        // The int at offset 0 of the gauge is cast to DraggingHandles by numeric value, unchecked
        // against the enum.
        int Return=*(int *)(that);
        GC.KeepAlive(this);
        return (DraggingHandles)Return;
      }
    }
    
    [Description("Index of the last vertex of curve found near the cursor")]
    unsafe public int HitIndex {
      get {
        miriRex.Snake *that=(miriRex.Snake *)This;
        // Direct field reads through the Snake view, with no native call: offset 4 here, 8 for
        // Length and 12 for Closed.
        return *((int *)((byte *)that+4));
      }
    }
    
    [Description("Number of pixels or samples")]
    unsafe public int Length {
      get {
        miriRex.Snake *that=(miriRex.Snake *)This;
        return *((int *)((byte *)that+8));
      }
    }
    
    [Description("When true, the last vertex of a snake is joined to the first one")]
    unsafe public bool Closed {
      get {
        miriRex.Snake *that=(miriRex.Snake *)This;
        // Only one byte is read; any nonzero value counts as true.
        return *((sbyte *)((byte *)that+12))!=0;
      }
    }
    
    [Description("Empties the snake gauge geometry and mesurements")]
    unsafe public void ClearAll() {
      // Unlike Clear, this passes the SnakeGauge pointer itself to the gauge-level routine.
      Module1.aqh(This);
      GC.KeepAlive(this);
    }
    
    [Description("Width of the snake ribbon, extension of the profiles")]
    unsafe public Double Breadth {
      get {
        miriRex.SnakeGauge *that=This;
        // Like every parameter below, read and written directly in native memory at a fixed
        // offset, with no native call and no range check, so any value is stored as given.
        return *((Double *)((byte *)that+56));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((Double *)((byte *)that+56))=value;
      }
    }
    
    /// <summary>
    /// Int parameters sit in consecutive 4-byte slots from offset 64 to 116; Breadth, NominalWidth
    /// and MaxDeviation are 8-byte doubles at 56, 120 and 128.
    /// </summary>
    [Description("Spacing of the profiles used for edge detection")]
    unsafe public int Density {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+64));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+64))=value;
      }
    }
    
    [Description("Width of the profiles used for edge detection")]
    unsafe public int Thickness {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+68));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+68))=value;
      }
    }
    
    [Description(" above this value, edges are considered invalid (too weak)")]
    unsafe public int MinimumStep {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+72));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+72))=value;
      }
    }
    
    [Description("Below this value, edges are considered invalid (too blurred)")]
    unsafe public int MinimumSlope {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+76));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+76))=value;
      }
    }
    
    [Description("Above this value, edges are considered invalid (too blurred)")]
    unsafe public int MaximumSpan {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+80));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+80))=value;
      }
    }
    
    [Description("Gray value under which signal fluctuations are considered as not significant")]
    unsafe public int Noise {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+84));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+84))=value;
      }
    }

    /// <summary>
    /// The second-edge variants take their own slots at 88, 92, 96, 100, 108 and 116, so setting
    /// one never changes its first-edge counterpart.
    /// </summary>
    [Description(" above this value, edges are considered invalid (too weak); relates to the second edge of the profile ")]
    unsafe public int MinimumStep2 {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+88));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+88))=value;
      }
    }
    
    [Description(" below this value, edges are considered invalid (too blurred) ; relates to the second edge of the profile ")]
    unsafe public int MinimumSlope2 {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+92));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+92))=value;
      }
    }
    
    [Description("Above this value, edges are considered invalid (too blurred); relates to the second edge of the profile")]
    unsafe public int MaximumSpan2 {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+96));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+96))=value;
      }
    }
    
    [Description(" gray value under which signal fluctuations are considered as not significant; relates to the second edge of the profile ")]
    unsafe public int Noise2 {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+100));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+100))=value;
      }
    }

    [Description("Desired polarity filter, one of Raising, Falling or Both")]
    unsafe public Polarities Polarity {
      get {
        miriRex.SnakeGauge *that=This;
        // Stored as an int and converted by numeric value both ways; an int outside Polarities
        // comes back as an undefined enum value, not an error.
        return (Polarities)(*((int *)((byte *)that+104)));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+104))=(int)value;
      }
    }

    [Description("Polarity of the edges to be considered, as defined by the enumeration Polarities")]
    unsafe public Polarities Polarity2 {
      get {
        miriRex.SnakeGauge *that=This;
        return (Polarities)(*((int *)((byte *)that+108)));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+108))=(int)value;
      }
    }

    /// <summary>
    /// Exposed as a raw int, so unlike Polarity no enum conversion happens in either direction.
    /// </summary>
    [Description("Edge selection mode, as define by the enumeration EdgeSelection")]
    unsafe public int Selection {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+112));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+112))=value;
      }
    }

    [Description(" edge selection mode, as define by the enumeration EdgeSelection ; relates to the second edge of the profile")]
    unsafe public int Selection2 {
      get {
        miriRex.SnakeGauge *that=This;
        return *((int *)((byte *)that+116));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((int *)((byte *)that+116))=value;
      }
    }

    /// <summary>
    /// The limit of twice Breadth in the Description is not enforced here; the double is stored as
    /// given.
    /// </summary>
    [Description("Reference width or a ribbon, used to detect intrusions and protrusions; should not exceed twice the Breadth")]
    unsafe public Double NominalWidth {
      get {
        miriRex.SnakeGauge *that=This;
        return *((Double *)((byte *)that+120));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((Double *)((byte *)that+120))=value;
      }
    }
    
    [Description("Distance of the Snake edges to the axis")]
    unsafe public Double MaxDeviation {
      get {
        miriRex.SnakeGauge *that=This;
        return *((Double *)((byte *)that+128));
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((Double *)((byte *)that+128))=value;
      }
    }
    
    [Description("When true, the root-mean-square deviations are computed; otherwise the absolute mean is used")]
    unsafe public bool RMS {
      get {
        miriRex.SnakeGauge *that=This;
        return *((sbyte *)((byte *)that+136))!=0;
      }
      set {
        miriRex.SnakeGauge *that=This;
        *((sbyte *)((byte *)that+136))=(sbyte)(value?1:0);
      }
    }
    
    [Description("Inspection of the edges, which should follow the snake axis")]
    unsafe public void InspectEdge(Image Src,bool Fit) {
      // Src must be non-null because its This is read before the call; Fit is forwarded unchanged,
      // as in InspectRibbon.
      Module1.aqj(This,Src.This,Fit);
      GC.KeepAlive(this);
    }
    
    [Description(" inspection of a pair of edges, which should follow the snake axis and respect a nominal width")]
    unsafe public void InspectRibbon(Image Src,bool Fit) {
      Module1.aqk(This,Src.This,Fit);
      GC.KeepAlive(this);
    }
    
    [Description("Number of sections (segment, arc, spline) of the snake")]
    unsafe public int NumSections {
      get {
        miriRex.SnakeGauge *that=This;
        // Read directly at offset 140, with no native call.
        return *((int *)((byte *)that+140));
      }
    }
    
    [Description("Type of the current section")]
    unsafe public SectionType Type(int SectionIndex) {
      miriRex.SectionType Return=Module1.aql(This,SectionIndex);
      GC.KeepAlive(this);
      return (SectionType)Return;
    }
    
    [Description("Number of profiles in this section, or in total")]
    unsafe public int NumProfiles(BlobSelection SectionIndex) {
      // The BlobSelection value is passed as its integer value; Intrusions through Deviation
      // forward it the same way and return the native double unchanged.
      int Return=Module1.aqm(This,(int)SectionIndex);
      GC.KeepAlive(this);
      return Return;
    }
    
    [Description("An intrusion is a lack of matter")]
    unsafe public Double Intrusions(BlobSelection SectionIndex) {
      Double Return=Module1.aqn(This,(int)SectionIndex);
      GC.KeepAlive(this);
      return Return;
    }
    
    [Description("A protrusion is an excess of matter")]
    unsafe public Double Protrusions(BlobSelection SectionIndex) {
      Double Return=Module1.aqo(This,(int)SectionIndex);
      GC.KeepAlive(this);
      return Return;
    }
    
    [Description("Largest (negative) intrusion")]
    unsafe public Double MaxIntrusion(BlobSelection SectionIndex) {
      Double Return=Module1.aqp(This,(int)SectionIndex);
      GC.KeepAlive(this);
      return Return;
    }
    
    [Description("Largest (positive) protrusion")]
    unsafe public Double MaxProtrusion(BlobSelection SectionIndex) {
      Double Return=Module1.aqq(This,(int)SectionIndex);
      GC.KeepAlive(this);
      return Return;
    }
    
    [Description("Deviation for a snake section or the complete snake")]
    unsafe public Double Deviation(BlobSelection SectionIndex) {
      Double Return=Module1.aqr(This,(int)SectionIndex);
      GC.KeepAlive(this);
      return Return;
    }

    [Description("Sample an image along a snake ribbon, in a uniform way")]
    unsafe public void Sample(Image Src,Image Dst,bool Interpolate) {
      // Both images must be non-null, since their This pointers are read before the call;
      // Interpolate is forwarded.
      Module1.aqx(This,Src.This,Dst.This,Interpolate);
      GC.KeepAlive(this);
    }

    [Description("Loads the snake description and parameters from a file (UNICODE path and name)")]
    unsafe public void Read(string PathName) {
      void *ptr_PathName;
      // The path is copied to unmanaged UTF-16 memory for the native call and freed right after,
      // also when the call throws; the native side must not keep the pointer.
      IntPtr temp_PathName=Marshal.StringToHGlobalUni(PathName);
      ptr_PathName=temp_PathName.ToPointer();
      try {
        Module1.aqy(This,(char *)ptr_PathName);
      } finally {
        Marshal.FreeHGlobal((IntPtr)ptr_PathName);
      }
      GC.KeepAlive(this);
    }    

    [Description("Loads the snake description and parameters from a file (ASCII path and name)")]
    unsafe public void Read(sbyte *PathName) {
      Module1.aqy(This,PathName);
      GC.KeepAlive(this);
    }    
    
    [Description("Saves the snake description and parameters for later reuse to a file (UNICODE path and name)")]
    unsafe public void Write(string PathName) {
      void *ptr_PathName;
      // Same marshalling as the string Read: a UTF-16 copy freed in finally even if writing
      // throws.
      IntPtr temp_PathName=Marshal.StringToHGlobalUni(PathName);
      ptr_PathName=temp_PathName.ToPointer();
      try {
        Module1.aqz(This,(char *)ptr_PathName);
      } finally {
        Marshal.FreeHGlobal((IntPtr)ptr_PathName);
      }
      GC.KeepAlive(this);
    }    

    [Description("Saves the snake description and parameters for later reuse to a file (ASCII path and name)")]
    unsafe public void Write(sbyte *PathName) {
      // Byte-path counterpart of Write(string); the caller owns and keeps the buffer valid.
      Module1.aqz(This,PathName);
      GC.KeepAlive(this);
    }    

    [Description("When true, exact drawing of the ribbon edges is done; otherwise, a fast but inaccruate method is used")]
    unsafe public static bool PreciseDrawing {
      get { return Module1.fm; }
      set {Module1.fm=value;}
    }
    
    [Description("If true,draws the detected edge points")]
    unsafe public void DrawEdge(bool Profiles,bool Crosses) {
      // Profiles and Crosses are forwarded unchanged; DrawRibbon and DrawFit likewise pass the
      // gauge pointer directly.
      Module1.ard(This,Profiles,Crosses);
      GC.KeepAlive(this);
    }

    [Description("Draw the geometry of the snake gauge, including outer edges")]
    unsafe public void DrawRibbon(bool Profiles,bool Crosses) {
      Module1.are(This,Profiles,Crosses);
      GC.KeepAlive(this);
    }

    [Description("Draws the fitted sections; CAUTION: currently does not apply to spline sections")]
    unsafe public void DrawFit() {
      Module1.arf(This);
      GC.KeepAlive(this);
    }

    /// <summary>
    /// Both branches call Release, so disposal and any finalizer path free the native object
    /// identically.
    /// </summary>
    protected virtual void Dispose(bool Disposing) {
      if(Disposing) {
        Release();
      } else {
        Release();
      }
    }
    public void Dispose() {
      // Disposing twice is harmless, since the first Release nulls This and the second skips the
      // native calls.
      Dispose(true); 
      // Suppression follows the release, so the object stays finalizable if Release throws.
      System.GC.SuppressFinalize(this); 
      GC.KeepAlive(this);
    }
  }
}
