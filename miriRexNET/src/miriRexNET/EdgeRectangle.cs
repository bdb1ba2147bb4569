/*
 * Wraps a native miriRex.EdgeRectangle object through the raw pointer This, following the same
 * ownership scheme as EdgeEllipse: an owning default constructor, a borrowing pointer constructor,
 * and a Release that frees only owned memory and then clears This. The shared probe settings
 * occupy the same offsets 48 to 76 in both wrappers. After those come the rectangle geometry, the
 * FourSides and Oblique flags, and the fit results, all read in place. Per-side point counts,
 * detection, realignment, file input and output, drawing and handle dragging go through Module1
 * calls that take This.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using miriRex;

namespace miriRexNET
{
	/* Edge rectangle detector; will detect the edges that 
	** follow a given rectangle and fit it accurately */

	[Description("Creates a void EdgeRectangle object")]
	public unsafe class EdgeRectangle
		: IDisposable
	{
		/// <summary>
		/// Address of the native object; null after Release, or when allocation returned null. The
		/// accessors dereference it unchecked, so they must not be used after disposal.
		/// </summary>
		unsafe public miriRex.EdgeRectangle *This;
		/// <summary>
		/// True only when this wrapper allocated the native object itself; borrowed pointers leave
		/// it false, so they are never deleted here.
		/// </summary>
		unsafe public bool Allocated;

		#region Memory Management

		/// <summary>
		/// When the object is owned and non-null, calls Module1.hn and then Module1.delete on it,
		/// and then always nulls This. A repeated call finds This null and frees nothing.
		/// </summary>
		[Description("Finalizer")]
		unsafe private void Release
			(
			)
		{
			#region Body

			if (this.Allocated)
				{
				miriRex.EdgeRectangle *This;
				This= this.This;
				if (This != null)
					{
					miriRex.Module1.hn (This);
					miriRex.Module1.delete (This);
					}
				}
			// Also cleared for a borrowed pointer, so the wrapper drops its reference to memory it
			// never owned.
			this.This= null;

			#endregion
			}

		/// <summary>
		/// Obtains native memory from Module1.@new and keeps the pointer returned by Module1.ox for
		/// it. Allocated is set before allocating, so a null result still counts as owned, and
		/// Release simply skips it.
		/// </summary>
		[Description("Creates a void EdgeRectangle object")]
		unsafe public EdgeRectangle
			(
			)
		{
			#region Body

			this.Allocated= true;
			miriRex.EdgeRectangle *This;
			This= (miriRex.EdgeRectangle *) miriRex.Module1.@new (512);
			try {
				if (This != null)
					{
					this.This= miriRex.Module1.ox (This);
					}
				else
					this.This= null;
				}
			catch
				{
				// Reached when ox throws before this.This is assigned: the raw block is deleted
				// here, and the exception propagates unchanged.
				miriRex.Module1.delete (This);
				throw;
				}
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Borrows a native object: Allocated stays false, so disposal never deletes it, and its
		/// owner must outlive this wrapper.
		/// </summary>
		[Description("Initializing constructor (reserved)")]
		unsafe public EdgeRectangle
			(
			miriRex.EdgeRectangle *This
			)
		{
			#region Body

			this.Allocated= false;
			this.This= This;

			#endregion
			}

		#endregion

		#region Parameters

		/// <summary>
		/// The probe settings are laid out exactly as in EdgeEllipse: seven ints at 48, 52, 56, 60,
		/// 64, 68 and 72 (Breadth through Polarity), then the SplitPeaks byte at 76. All are
		/// written without range checks.
		/// </summary>
		[Description("Breadth of the edge detection probe, in pixels")]
		unsafe public int Breadth
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+48);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+48)= value;

				#endregion
				}
			}

		[Description("Longitudinal filter strength for noise removal")]
		unsafe public int Smoothing
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+52);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+52)= value;

				#endregion
				}
			}

		[Description("Noise level under which signal values are ignored")]
		unsafe public int Noise
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+56);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+56)= value;

				#endregion
				}
			}

		[Description("Slope level under which signal peaks are not considered as valid points")]
		unsafe public int MinimumSlope
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+60);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+60)= value;

				#endregion
				}
			}

		[Description("The minimum value of the Step feature; below this value, the edge is ignored")]
		unsafe public int MinimumStep
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+64);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+64)= value;

				#endregion
				}
			}

		[Description("The minimum value of the Span feature; below this value, the edge is ignored")]
		unsafe public int MinimumSpan
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+68);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+68)= value;

				#endregion
				}
			}

		/// <summary>
		/// Cast to and from int with no validation, so an undefined Polarities value is stored and
		/// returned unchanged.
		/// </summary>
		[Description("Allowed transition polarity of the detected edges")]
		unsafe public Polarities Polarity
			{
			get {
				#region Body

				return (Polarities) (*(int *) ((nint) this.This+72));

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+72)= (int) value;

				#endregion
				}
			}

		[Description("When edges of the same polarity are next to each "+
			"other, they may fail to be separated. When the split peaks "+
			"mode is in action the touching edges are separated and only "+
			"the strongest one is kept")]
		unsafe public bool SplitPeaks
			{
			set {
				#region Body

				*(bool *) ((nint) this.This+76)= value;

				#endregion
				}
			// Any nonzero byte reads as true.
			get {
				#region Body

				return *(byte *) ((nint) this.This+76) != 0;

				#endregion
				}
			}

		#endregion

		#region Alignment field/handle positioning

		/// <summary>
		/// Hands This, cast to a miriRex.EdgePoint pointer, and the native-enum polarity to
		/// Module1.aes, and returns its count unchanged.
		/// </summary>
		[Description("Number of detected edge points")]
		unsafe public int NumPoints
			(
			Polarities Polarity
			)
		{
			#region Body

			int retval;
			retval= miriRex.Module1.aes ((miriRex.EdgePoint *) this.This, (miriRex.Polarities) Polarity);
			// Keeps the wrapper alive until aes returns, so the finalizer cannot free the native
			// object mid-call. Each forwarding method below repeats this.
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		/// <summary>
		/// Angle is a getter-only double at 280. Width, Density and Clearance follow as read-write
		/// doubles at 288, 296 and 304.
		/// </summary>
		[Description("Orientation angle of the width side of the gauge, from horizontal, clockwise")]
		unsafe public double Angle
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+280);

				#endregion
				}
			}

		[Description("Width of the sampled region, in pixels")]
		unsafe public double Width
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+288);

				#endregion
				}
			set {
				#region Body

				*(double *) ((nint) this.This+288)= value;

				#endregion
				}
			}

		[Description("Spacing of the sampling profiles, in pixels")]
		unsafe public double Density
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+296);

				#endregion
				}
			set {
				#region Body

				*(double *) ((nint) this.This+296)= value;

				#endregion
				}
			}

		[Description("Empty space at the line endpoints where sampling is avoided (in the vicinity of corners)")]
		unsafe public double Clearance
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+304);

				#endregion
				}
			set {
				#region Body

				*(double *) ((nint) this.This+304)= value;

				#endregion
				}
			}

		/// <summary>
		/// Oblique and FourSides are single bytes at 312 and 313, written as bools and read back as
		/// nonzero.
		/// </summary>
		[Description("When true, the image is sampled perpendicularly to the reference line; "+
			"otherwise only sampling is made horizontally or vertically to avoid interpolation")]
		unsafe public bool Oblique
			{
			set {
				#region Body

				*(bool *) ((nint) this.This+312)= value;

				#endregion
				}
			get {
				#region Body

				return *(byte *) ((nint) this.This+312) != 0;

				#endregion
				}
			}

		[Description("When true, all four sides are fitted, to measure a rectangle; when false "+
			"only two parallel sides are fitted, to measure a thickness")]
		unsafe public bool FourSides
			{
			set {
				#region Body

				*(bool *) ((nint) this.This+313)= value;

				#endregion
				}
			get {
				#region Body

				return *(byte *) ((nint) this.This+313) != 0;

				#endregion
				}
			}

		/// <summary>
		/// An int at 316, cast to and from FittingSide without validation.
		/// </summary>
		[Description("Select among the fitting options as defined by enum FittingSide; "+
			"FittingOver by default")]
		unsafe public miriRexNET.FittingSide Fitting
			{
			get {
				#region Body

				return (FittingSide) (*(int *) ((nint) this.This+316));

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+316)= (int) value;

				#endregion
				}
			}

		/// <summary>
		/// Passes the image, the calibration geometry and EdgeIndex as an int to Module1.pa, and
		/// returns its bool. A null Src or Calibrator throws NullReferenceException while its This
		/// is being read, before pa is called.
		/// </summary>
		[Description("Locate the edges near the reference rectangle")]
		unsafe public bool Detect
			(
			miriRexNET.Image Src,
			miriRexNET.Geometry Calibrator,
			miriRexNET.EdgeSelection EdgeIndex
			)
		{
			#region Body

			bool retval;
			retval= miriRex.Module1.pa (this.This, Src.This, Calibrator.This, (int) EdgeIndex);
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		/// <summary>
		/// Uncalibrated form that calls the pa overload taking no Geometry.
		/// </summary>
		[Description("Locate the edges near the reference rectangle")]
		unsafe public bool Detect
			(
			miriRexNET.Image Src,
			miriRexNET.EdgeSelection EdgeIndex
			)
		{
			#region Body

			bool retval;
			retval= miriRex.Module1.pa (this.This, Src.This, (int) EdgeIndex);
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		/// <summary>
		/// A read-only int at 320. SampleIndex follows at 324, and its setter stores any int
		/// without checking the 0..NumSamples-1 range.
		/// </summary>
		[Description("Total number of profiles to be sampled")]
		unsafe public int NumSamples
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+320);

				#endregion
				}
			}

		[Description("All for normal operation, as by default, or index in "+
			"the range 0..NumSamples-1 to evaluate a single sample, before a "+
			"FittedPoint query")]
		unsafe public int SampleIndex
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+324);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+324)= value;

				#endregion
				}
			}

		/// <summary>
		/// The fit results are getter-only doubles: FittedAngle at 360, Deviation at 368 and
		/// RobustDeviation at 376. They report whatever the native object currently holds.
		/// </summary>
		[Description("Rotation angle of the fitted rectangle")]
		unsafe public double FittedAngle
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+360);

				#endregion
				}
			}

		[Description("Average distance between the fitted rectangle and the measured "+
			"points, in pixels; can be used as a rectangularity criterion")]
		unsafe public double Deviation
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+368);

				#endregion
				}
			}

		[Description("Average distance between the fitted rectangle and the measured "+
			"points, in pixels, after outlier rejection")]
		unsafe public double RobustDeviation
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+376);

				#endregion
				}
			}

		/// <summary>
		/// Not a stored field: the count comes from Module1.pc, called with the side index on each
		/// read. Side is passed through without range checking.
		/// </summary>
		[Description("Number of points detected along the edges; per side")]
		unsafe public int NumDetectedPoints
			(
			int Side
			)
		{
			#region Body

			int retval;
			retval= miriRex.Module1.pc (this.This, Side);
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		/// <summary>
		/// Obtained from Module1.pd per call, with the side index passed through unchecked, just as
		/// NumDetectedPoints does with pc.
		/// </summary>
		[Description("Number of detected points used for the fitting, after "+
			"outlier rejection; per side")]
		unsafe public int NumFittedPoints
			(
			int Side
			)
		{
			#region Body

			int retval;
			retval= miriRex.Module1.pd (this.This, Side);
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		[Description("Moves the gauge so that the reference rectangle overlaps the fitted rectangle")]
		unsafe public void Realign
			(
			)
		{
			#region Body

			// Forwards This to Module1.pe and returns nothing; read the geometry properties
			// afterwards to see the native state.
			miriRex.Module1.pe (this.This);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Marshals the path to a null-terminated UTF-16 block in unmanaged memory, passes it to
		/// Module1.pf, and frees the block in finally, so an exception from pf does not leak it.
		/// </summary>
		[Description("Load the edge rectangle parameters from a file (ASCII or UNICODE path and name)")]
		unsafe public void Read
			(
			string PathName
			)
		{
			#region Body

			char *pPathName;
			IntPtr pin_PathName= IntPtr.Zero;
			pin_PathName= Marshal.StringToHGlobalUni (PathName);
			pPathName= (char *) pin_PathName.ToPointer ();
			try
			{
				miriRex.Module1.pf (this.This, pPathName);
			}
			finally
			{
				Marshal.FreeHGlobal ((IntPtr) pPathName);
			}
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Passes the caller's byte string straight to pf. Ownership stays with the caller, who
		/// must keep the buffer valid during the call.
		/// </summary>
		[Description("Load the edge rectangle parameters from a file (ASCII or UNICODE path and name)")]
		unsafe public void Read
			(
			sbyte *PathName
			)
		{
			#region Body

			miriRex.Module1.pf (this.This, PathName);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Same marshal-call-free sequence as Read(string), with Module1.pg.
		/// </summary>
		[Description("Save the edge rectangle parameters to a file (ASCII or UNICODE path and name)")]
		unsafe public void Write
			(
			string PathName
			)
		{
			#region Body

			char *pPathName;
			IntPtr pin_PathName= IntPtr.Zero;
			pin_PathName= Marshal.StringToHGlobalUni (PathName);
			pPathName= (char *) pin_PathName.ToPointer ();
			try
			{
				miriRex.Module1.pg (this.This, pPathName);
			}
			finally
			{
				Marshal.FreeHGlobal ((IntPtr) pPathName);
			}
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Byte-string overload of Write; the caller keeps ownership of the buffer.
		/// </summary>
		[Description("Save the edge rectangle parameters to a file (ASCII or UNICODE path and name)")]
		unsafe public void Write
			(
			sbyte *PathName
			)
		{
			#region Body

			miriRex.Module1.pg (this.This, PathName);
			GC.KeepAlive (this);

			#endregion
			}

		#endregion

		#region Display and interactive alignment

		/// <summary>
		/// Forwards Calibrator.This and the Handles and Points flags to Module1.ph, so Calibrator
		/// must be non-null.
		/// </summary>
		[Description("Renders the gauge in the current drawing window")]
		unsafe public void Draw
			(
			miriRexNET.Geometry Calibrator,
			bool Handles,
			bool Points
			)
		{
			#region Body

			miriRex.Module1.ph (this.This, Calibrator.This, Handles, Points);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Calls the ph overload that takes only the two flags.
		/// </summary>
		[Description("Renders the gauge in the current drawing window")]
		unsafe public void Draw
			(
			bool Handles,
			bool Points
			)
		{
			#region Body

			miriRex.Module1.ph (this.This, Handles, Points);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Takes double cursor coordinates, unlike EdgeEllipse.HitHandle. The native result from pi
		/// is cast numerically to the managed DraggingHandles enum.
		/// </summary>
		[Description("Returns the dragging handle under the cursor, or NoHandle")]
		unsafe public miriRexNET.DraggingHandles HitHandle
			(
			double CursorX,
			double CursorY
			)
		{
			#region Body

			miriRex.DraggingHandles retval;
			retval= miriRex.Module1.pi (this.This, CursorX, CursorY);
			GC.KeepAlive (this);
			return (DraggingHandles) retval;

			#endregion
			}

		/// <summary>
		/// An int at 384 that can be set directly as well as through HitHandle.
		/// </summary>
		[Description("Identity of the last hit dragging handle")]
		unsafe public miriRexNET.DraggingHandles Handle
			{
			get {
				#region Body

				return (DraggingHandles) (*(int *) ((nint) this.This+384));

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+384)= (int) value;

				#endregion
				}
			}

		/// <summary>
		/// Computed on each read by Module1.pj rather than read from a field.
		/// </summary>
		[Description("Hint for the choice of the cursor shape when a handle has been hit")]
		unsafe public int HandleOctant
			{
			get {
				#region Body

				int retval;
				retval= miriRex.Module1.pj (this.This);
				GC.KeepAlive (this);
				return retval;

				#endregion
				}
			}

		/// <summary>
		/// Passes the cursor position and the image's native pointer to Module1.pk, so Src must be
		/// non-null.
		/// </summary>
		[Description("Move the current dragging handle")]
		unsafe public void Drag
			(
			double CursorX,
			double CursorY,
			miriRexNET.Image Src
			)
		{
			#region Body

			miriRex.Module1.pk (this.This, CursorX, CursorY, Src.This);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Alternative to the image overload: passes explicit SrcWidth and SrcHeight to pk instead
		/// of an Image.
		/// </summary>
		[Description("Move the current dragging handle")]
		unsafe public void Drag
			(
			double CursorX,
			double CursorY,
			int SrcWidth,
			int SrcHeight
			)
		{
			#region Body

			miriRex.Module1.pk (this.This, CursorX, CursorY, SrcWidth, SrcHeight);
			GC.KeepAlive (this);

			#endregion
			}

		#endregion
		#region IDisposable

		/// <summary>
		/// Runs only if Dispose was not called, and goes through Dispose(false) to Release.
		/// </summary>
		~EdgeRectangle
			(
			)
		{
			Dispose (false);
			}

		private void Destroy
			(
			)
		{
			#region Body

			Release ();

			#endregion
			}

		/// <summary>
		/// disposing is ignored. Release is called either way and touches only native memory.
		/// </summary>
		protected virtual void Dispose
			(
			bool disposing
			)
		{
			#region Body

			Release ();

			#endregion
			}

		public void Dispose
			(
			)
		{
			#region Body

			// Frees the native object, then suppresses the finalizer so Release is not reached
			// again. KeepAlive keeps the wrapper reachable through both calls.
			Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);

			#endregion
			}

		#endregion
		}
	}
