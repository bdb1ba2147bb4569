/*
 * Wraps a native miriRex.EdgeEllipse object reached through the raw pointer This, so every member
 * works on that native memory rather than on managed fields. The default constructor obtains and
 * owns a new native object, while the pointer constructor borrows one owned elsewhere. Probe
 * settings, reference ellipse geometry and fit results are read and written in place at fixed byte
 * offsets. Locate, Detect, Realign, Read, Write, Draw, HitHandle, HandleOctant and Drag forward
 * This to Module1 functions. Release frees an owned object and clears This, and both Dispose and
 * the finalizer end there.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using miriRex;

namespace miriRexNET
{
	/* Edge ellipse detector; will detect the curved edges that 
	** follow a given elliptic arc (or ellipse) and fit it accurately */

	[Description("Edge ellipse detector; will detect the curved edges that follow a given elliptic arc (or ellipse) and fit it accurately")]
	public unsafe class EdgeEllipse
		: IDisposable
	{
		/// <summary>
		/// Address of the native object; null after Release, or when the native allocation returned
		/// null. The property accessors dereference it with no null check, so they must not be used
		/// once the wrapper is disposed.
		/// </summary>
		unsafe public miriRex.EdgeEllipse *This;
		/// <summary>
		/// True only when this wrapper allocated the native object and must therefore free it; a
		/// wrapper built around a borrowed pointer leaves it false.
		/// </summary>
		unsafe public bool Allocated;

		#region Memory Management

		/// <summary>
		/// Frees the native object only when it is owned and non-null, calling Module1.hl on it
		/// before Module1.delete, and then clears This in every case. Because This is cleared, a
		/// second call finds null and frees nothing. So Dispose followed by the finalizer, or two
		/// Dispose calls, cannot delete the same memory twice.
		/// </summary>
		[Description("Finalizer")]
		unsafe private void Release
			(
			)
		{
			#region Body

			if (this.Allocated)
				{
				miriRex.EdgeEllipse *This;
				This= this.This;
				if (This != null)
					{
					miriRex.Module1.hl (This);
					miriRex.Module1.delete (This);
					}
				}
			// Cleared even for a borrowed pointer, so the wrapper stops referring to memory it
			// never owned.
			this.This= null;

			#endregion
			}

		/// <summary>
		/// Requests native memory from Module1.@new and stores the pointer that Module1.apu returns
		/// for it. Allocated is set first, so a null allocation is still marked as owned; Release
		/// then sees a null This and skips freeing.
		/// </summary>
		[Description("Creates a void EdgeEllipse object")]
		unsafe public EdgeEllipse
			(
			)
		{
			#region Body

			this.Allocated= true;
			miriRex.EdgeEllipse *This;
			This= (miriRex.EdgeEllipse *) miriRex.Module1.@new (0x250);
			try {
				if (This != null)
					{
					this.This= miriRex.Module1.apu (This);
					}
				else
					this.This= null;
				}
			catch
				{
				// this.This has not been assigned yet when apu throws, so the raw block would
				// otherwise be lost; it is deleted here and the same exception is rethrown.
				miriRex.Module1.delete (This);
				throw;
				}
			// Keeps the wrapper reachable until the pointer has been stored.
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Adopts a native object owned elsewhere. Allocated stays false, so Release and Dispose
		/// never delete it, and the owner must keep it alive for as long as this wrapper is in use.
		/// </summary>
		[Description("Initializing constructor (reserved)")]
		unsafe public EdgeEllipse
			(
			miriRex.EdgeEllipse *This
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
		/// The probe settings are consecutive 4-byte ints: Breadth, Smoothing, Noise, MinimumSlope,
		/// MinimumStep, MinimumSpan and Polarity sit at offsets 48, 52, 56, 60, 64, 68 and 72. They
		/// are followed by the one-byte SplitPeaks flag at 76. Writes go straight into the native
		/// object with no range checking.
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
		/// Stored as a plain int and cast in both directions, so an integer with no matching
		/// Polarities member is written and read back unchanged instead of being rejected.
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
			// Reads the flag as a byte and tests it against zero, so any nonzero value left there
			// by native code reads as true, not only 1.
			get {
				#region Body

				return *(byte *) ((nint) this.This+76) != 0;

				#endregion
				}
			}

		#endregion

		#region Alignment field/handle positioning

		/// <summary>
		/// Passes This, cast to a miriRex.EdgePoint pointer, to Module1.aes together with the
		/// polarity converted to the native enum, and returns that count unchanged.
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
			// Keeps the wrapper reachable until the native call has returned. Without this, the
			// finalizer could run Release and free the object while aes is still using This. Every
			// forwarding method below ends the same way.
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		/// <summary>
		/// Forwards Width and Closed to Module1.apv. The Width and Closed properties below hold
		/// fields of the same native object, at offsets 304 and 369.
		/// </summary>
		[Description("Set the position of the gauge, using five handle points")]
		unsafe public void Locate
			(
			double Width,
			bool Closed
			)
		{
			#region Body

			miriRex.Module1.apv (this.This, Width, Closed);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Width is a read-write double at 304. The reference FirstAxis, SecondAxis and Angle, at
		/// 328, 336 and 344, have only getters here, so this wrapper can never write them directly.
		/// </summary>
		[Description("Width of the sampled region, in pixels")]
		unsafe public double Width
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

		[Description("First semi-axis length (usually major)")]
		unsafe public double FirstAxis
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+328);

				#endregion
				}
			}

		[Description("Length of the second semi-axis (usually major)")]
		unsafe public double SecondAxis
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+336);

				#endregion
				}
			}

		[Description("Direction angle of the first ellipse axis, in degrees")]
		unsafe public double Angle
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+344);

				#endregion
				}
			}

		/// <summary>
		/// Density and Clearance are read-write doubles at 352 and 360, stored without validation.
		/// </summary>
		[Description("Spacing between the sampling profiles")]
		unsafe public double Density
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+352);

				#endregion
				}
			set {
				#region Body

				*(double *) ((nint) this.This+352)= value;

				#endregion
				}
			}

		[Description("Empty space at the arc endpoints where sampling is avoided")]
		unsafe public double Clearance
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+360);

				#endregion
				}
			set {
				#region Body

				*(double *) ((nint) this.This+360)= value;

				#endregion
				}
			}

		/// <summary>
		/// Oblique and Closed are single bytes at the adjacent offsets 368 and 369. Each is written
		/// as a bool and read back as nonzero.
		/// </summary>
		[Description("When true, the image is sampled perpendicularly to the arc; "+
			"otherwise, only vertical and horizontal profiles are used to avoid resampling")]
		unsafe public bool Oblique
			{
			set {
				#region Body

				*(bool *) ((nint) this.This+368)= value;

				#endregion
				}
			get {
				#region Body

				return *(byte *) ((nint) this.This+368) != 0;

				#endregion
				}
			}

		[Description("If true, full ellipse ; otherwise an open elliptic arc")]
		unsafe public bool Closed
			{
			set {
				#region Body

				*(bool *) ((nint) this.This+369)= value;

				#endregion
				}
			get {
				#region Body

				return *(byte *) ((nint) this.This+369) != 0;

				#endregion
				}
			}

		/// <summary>
		/// An int at 372, cast to and from FittingSide without validation, in the same way as
		/// Polarity.
		/// </summary>
		[Description("Select among the fitting options as defined by enum FittingSide; "+
			"currently only FittingOver, as by default, is supported")]
		unsafe public miriRexNET.FittingSide Fitting
			{
			get {
				#region Body

				return (FittingSide) (*(int *) ((nint) this.This+372));

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+372)= (int) value;

				#endregion
				}
			}

		/// <summary>
		/// Passes the image, the calibration geometry and EdgeIndex as an int to Module1.apw, and
		/// returns its bool. Src.This and Calibrator.This are read before the call, so a null Src
		/// or Calibrator raises NullReferenceException in managed code before any native code runs.
		/// </summary>
		[Description("Locate the elliptic edge near the reference ellipse, "+
			"with integrated calibration")]
		unsafe public bool Detect
			(
			miriRexNET.Image Src,
			miriRexNET.Geometry Calibrator,
			miriRexNET.EdgeSelection EdgeIndex
			)
		{
			#region Body

			bool retval;
			retval= miriRex.Module1.apw (this.This, Src.This, Calibrator.This, (int) EdgeIndex);
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		/// <summary>
		/// Same as the calibrated overload, but calls the apw overload that takes no Geometry
		/// argument.
		/// </summary>
		[Description("Locate the elliptic edge near the reference ellipse")]
		unsafe public bool Detect
			(
			miriRexNET.Image Src,
			miriRexNET.EdgeSelection EdgeIndex
			)
		{
			#region Body

			bool retval;
			retval= miriRex.Module1.apw (this.This, Src.This, (int) EdgeIndex);
			GC.KeepAlive (this);
			return retval;

			#endregion
			}

		/// <summary>
		/// A read-only int at 376. SampleIndex sits just after it, at 380, and its setter does not
		/// check the 0..NumSamples-1 range.
		/// </summary>
		[Description("Total number of profiles to be sampled")]
		unsafe public int NumSamples
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+376);

				#endregion
				}
			}

		[Description("All for normal operation, as by default, or an index in "+
			"the range 0..NumSamples-1 to evaluate a single sample, before a "+
			"FittedPoint query")]
		unsafe public int SampleIndex
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+380);

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+380)= value;

				#endregion
				}
			}

		/// <summary>
		/// The fit results are read-only and return whatever the native object currently holds.
		/// FittedFirstAxis, FittedSecondAxis and FittedAngle are doubles at 400, 408 and 416.
		/// NumDetectedPoints is an int at 424, then Deviation at 432, NumFittedPoints (int) at 440
		/// and RobustDeviation at 448.
		/// </summary>
		[Description("Length of the first ellipse axis, as fitted (usually major)")]
		unsafe public double FittedFirstAxis
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+400);

				#endregion
				}
			}

		[Description("Length of the second ellipse axis, as fitted (usually minor)")]
		unsafe public double FittedSecondAxis
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+408);

				#endregion
				}
			}

		[Description("Direction angle of the first semi-axis of the fitted ellipse, in degrees")]
		unsafe public double FittedAngle
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+416);

				#endregion
				}
			}

		[Description("Number of points detected along the edge")]
		unsafe public int NumDetectedPoints
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+424);

				#endregion
				}
			}

		[Description("Average distance between the fitted ellipse and the measured "+
			"points, in pixels; can be used as an ellipticity criterion")]
		unsafe public double Deviation
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+432);

				#endregion
				}
			}

		[Description("Number of detected points used for the fitting, after outlier rejection")]
		unsafe public int NumFittedPoints
			{
			get {
				#region Body

				return *(int *) ((nint) this.This+440);

				#endregion
				}
			}

		[Description("Average distance between the fitted circle and the measured points, "+
			"in pixels, after outlier rejection")]
		unsafe public double RobustDeviation
			{
			get {
				#region Body

				return *(double *) ((nint) this.This+448);

				#endregion
				}
			}

		[Description("Moves the gauge so that the reference arc overlaps the fitted arc")]
		unsafe public void Realign
			(
			)
		{
			#region Body

			miriRex.Module1.apy (this.This);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Copies the path into unmanaged memory as null-terminated UTF-16 with
		/// Marshal.StringToHGlobalUni, and hands that char pointer to Module1.apz. The copy is
		/// freed in the finally block, so it is released even when apz throws.
		/// </summary>
		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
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
				miriRex.Module1.apz (this.This, pPathName);
			}
			finally
			{
				Marshal.FreeHGlobal ((IntPtr) pPathName);
			}
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Passes a caller-supplied byte string straight to the sbyte overload of apz. The caller
		/// owns that buffer, and it must stay valid for the whole call.
		/// </summary>
		[Description("Load the edge arc parameters from a file (ASCII or UNICODE path and name)")]
		unsafe public void Read
			(
			sbyte *PathName
			)
		{
			#region Body

			miriRex.Module1.apz (this.This, PathName);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Same marshalling and cleanup as Read(string), but the UTF-16 copy goes to Module1.aqa.
		/// </summary>
		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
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
				miriRex.Module1.aqa (this.This, pPathName);
			}
			finally
			{
				Marshal.FreeHGlobal ((IntPtr) pPathName);
			}
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Byte-string counterpart of Write(string); the caller owns the buffer and must keep it
		/// valid until aqa returns.
		/// </summary>
		[Description("Save the edge arc parameters to a file (ASCII or UNICODE path and name)")]
		unsafe public void Write
			(
			sbyte *PathName
			)
		{
			#region Body

			miriRex.Module1.aqa (this.This, PathName);
			GC.KeepAlive (this);

			#endregion
			}

		#endregion

		#region Display and interactive alignment

		/// <summary>
		/// Forwards the calibration geometry and the Handles and Points flags to Module1.aqb.
		/// Calibrator.This is read first, so Calibrator must be non-null.
		/// </summary>
		[Description("Renders the gauge in the current drawing window, with calibration")]
		unsafe public void Draw
			(
			miriRexNET.Geometry Calibrator,
			bool Handles,
			bool Points
			)
		{
			#region Body

			miriRex.Module1.aqb (this.This, Calibrator.This, Handles, Points);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Uncalibrated form that calls the aqb overload taking only the two flags.
		/// </summary>
		[Description("Renders the gauge in the current drawing window")]
		unsafe public void Draw
			(
			bool Handles,
			bool Points
			)
		{
			#region Body

			miriRex.Module1.aqb (this.This, Handles, Points);
			GC.KeepAlive (this);

			#endregion
			}

		/// <summary>
		/// Cursor coordinates are ints here, whereas EdgeRectangle.HitHandle takes doubles. The
		/// native value returned by aqc is converted to the managed DraggingHandles enum by a
		/// numeric cast.
		/// </summary>
		[Description("Returns the dragging handle under the cursor, or NoHandle")]
		unsafe public miriRexNET.DraggingHandles HitHandle
			(
			int CursorX,
			int CursorY
			)
		{
			#region Body

			miriRex.DraggingHandles retval;
			retval= miriRex.Module1.aqc (this.This, CursorX, CursorY);
			GC.KeepAlive (this);
			return (DraggingHandles) retval;

			#endregion
			}

		/// <summary>
		/// An int at 456 with both getter and setter, so the selected handle can also be changed
		/// directly without a hit test.
		/// </summary>
		[Description("Identity of the last dragging handle hit")]
		unsafe public miriRexNET.DraggingHandles Handle
			{
			get {
				#region Body

				return (DraggingHandles) (*(int *) ((nint) this.This+456));

				#endregion
				}
			set {
				#region Body

				*(int *) ((nint) this.This+456)= (int) value;

				#endregion
				}
			}

		/// <summary>
		/// Unlike Handle, this is not a stored field: every read makes a native call to
		/// Module1.aqd.
		/// </summary>
		[Description("Hint for the choice of the cursor shape when a handle has been hit")]
		unsafe public int HandleOctant
			{
			get {
				#region Body

				int retval;
				retval= miriRex.Module1.aqd (this.This);
				GC.KeepAlive (this);
				return retval;

				#endregion
				}
			}

		/// <summary>
		/// Forwards the cursor position to Module1.aqe with no image or image size, unlike
		/// EdgeRectangle.Drag.
		/// </summary>
		[Description("Move the current dragging handle")]
		unsafe public void Drag
			(
			int CursorX,
			int CursorY
			)
		{
			#region Body

			miriRex.Module1.aqe (this.This, CursorX, CursorY);
			GC.KeepAlive (this);

			#endregion
			}

		#endregion
		#region IDisposable

		/// <summary>
		/// Runs only when Dispose was never called, because Dispose suppresses finalization. It
		/// reaches Release through Dispose(false).
		/// </summary>
		~EdgeEllipse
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
		/// The disposing flag is not consulted. Both paths call Release, which handles only native
		/// memory, so it is also safe to reach from the finalizer.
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

			// Frees the native object first. SuppressFinalize then removes the finalizer, and
			// KeepAlive keeps the wrapper reachable until both steps have completed.
			Dispose (true);
			GC.SuppressFinalize (this);
			GC.KeepAlive (this);

			#endregion
			}

		#endregion
		}
	}
