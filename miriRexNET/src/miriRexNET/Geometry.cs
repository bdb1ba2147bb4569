/*
 * Wraps a native geometry object, held as a raw pointer in This, behind a managed class, and
 * forwards each method's arguments to the matching miriRex.Geometry call. Static methods act only
 * on the images passed in. Instance methods read or change the state kept in the native object:
 * its calibration model, its anchor points and its current dragging handle. Instance calls end
 * with GC.KeepAlive(this), so the wrapper stays reachable until the native call has returned.
 * Enums cross to and from native code by plain casts, and both Dispose paths end in Destroy.
 */
namespace miriRexNET
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.IO;
	using System.ComponentModel;
	using miriRex;
	// The Geometry class handles geometric transformations between images or
	// image planes
	[Description("Handles the image transforms that imply a displacement of the pixels, " +
		"such as translation, rotation, scaling, with possible interpolation")]
	public unsafe partial class Geometry : IDisposable
	{
		/// <summary>
		/// This is the native object that every instance member shares; nothing in this class
		/// checks it for null before use.
		/// </summary>
		public miriRex.Geometry* This;
		/// <summary>
		/// True when the default constructor created the native object, false when an existing
		/// pointer was wrapped.
		/// </summary>
		public bool Allocated;

		#region Construction
		[Description("Creates a void Geometry object")]
		public Geometry()
		{
			Allocated = true;
			This = miriRex.Geometry.Create();
			GC.KeepAlive(this);
		}

		[Description("Initializing constructor (reserved)")]
		public Geometry(miriRex.Geometry* This)
		{
			// The pointer is stored as given and not copied, so the caller's native object and
			// this wrapper share one state.
			Allocated = false;
			this.This = This;
		}
		#endregion
		#region Operations
		[Description("Turns the image upside down")]
		public static void Flip(Image Src, Image Dst)
		{
			miriRex.Geometry.Flip(Src.This, Dst.This);
		}

		[Description("Turns the image leftside right")]
		public static void Mirror(Image Src, Image Dst)
		{
			miriRex.Geometry.Mirror(Src.This, Dst.This);
		}

		[Description("Rotates the image in multiples of 90 degrees, keeping the image size")]
		public static void Turn(int Quadrant, Image Src, Image Dst)
		{
			// Quadrant is passed through without any range check on this side.
			miriRex.Geometry.Turn(Quadrant, Src.This, Dst.This);
		}

		[Description("Resample an image to a smaller size, using low-pass filtering to avoid aliasing")]
		public static void DownSample(int Width, int Height, Image Src, Image Dst, bool Filter)
		{
			// Width and Height go through unchecked, so nothing here ensures they are smaller than
			// Src's size.
			miriRex.Geometry.DownSample(Width, Height, Src.This, Dst.This, Filter);
		}

		[Description("Resample an image to a larger size, using interpolation to avoid aliasing")]
		public static void UpSample(int Width, int Height, Image Src, Image Dst, bool Interpolate)
		{
			miriRex.Geometry.UpSample(Width, Height, Src.This, Dst.This, Interpolate);
		}

		[Description("Applies a generic linear transform of the plane known as an affine transform; " +
			"an affine transform is defined by six parameters and covers translations, symmetries, " +
			"rotations, similarities and shears " +
			"It is important to note that the transform expresses the source image coordinates as a function of the " +
			"destination image coordinates")]
		public static bool Affine(double TXx, double TXy, double TX, double TYx, double TYy, double TY, Image Src,
			Image Dst, bool Interpolate)
		{
			// The native bool result is returned unchanged. Since the six coefficients give source
			// coordinates from destination ones, moving content by a given transform means passing
			// that transform's inverse.
			return miriRex.Geometry.Affine(TXx, TXy, TX, TYx, TYy, TY, Src.This, Dst.This, Interpolate);
		}

		[Description("Applies a general plane mapping function that has been pre-tabulated")]
		public static void Transform(Image Map, Image Src, Image Dst, bool Interpolate)
		{
			// Map is an image holding the pre-tabulated mapping; its native pointer is passed
			// alongside Src and Dst.
			miriRex.Geometry.Transform(Map.This, Src.This, Dst.This, Interpolate);
		}
		#endregion
		#region Calibration and Registration
		[Description("Define the conversion factors used for simple calibration; always isotropic; applies globally")]
		public static void SimpleCalibration(double LengthInPixels, double TrueLength)
		{
			miriRex.Geometry.SimpleCalibration(LengthInPixels, TrueLength);
		}

		[Description("Define the conversion factors used for simple calibration; always isotropic; applies globally")]
		public static void SimpleCalibration()
		{
			miriRex.Geometry.SimpleCalibration();
		}

		[Description("Setup calibration coefficients using a regular grid image")]
		public void CalibrateTarget(RegistrationModels Model, Image Src, double GridStep, bool WhiteOnBlack,
			bool Chessboard, double OriginColumn, double OriginRow)
		{
			// The managed RegistrationModels value is cast straight to the native enum, so the two
			// enums must keep the same numbering; the remaining target arguments are forwarded as
			// given.
			miriRex.Geometry.CalibrateTarget(This, (global::miriRex.RegistrationModels)Model,
				Src.This, GridStep, WhiteOnBlack, Chessboard, OriginColumn, OriginRow);
			GC.KeepAlive(this);
		}

		[Description("Applies the direct transformation to an image, i.e. turn all image pixels " +
			"to an ideal, rectified image, using the current pixel size")]
		public void Undistort(Image Src, Image Dst, bool Interpolate)
		{
			// Unlike the static transforms, this call passes This, so its result depends on what
			// earlier calls stored in this instance.
			miriRex.Geometry.Undistort(This, Src.This, Dst.This, Interpolate);
			GC.KeepAlive(this);
		}

		[Description("Geometric model to be used as enumerated in RegistrationModels ; one of Translation, " +
			"Rotation, Similarity, Affinity, Perspective, Quadratic, General, Biquadratic, Rational")]
		public RegistrationModels Model
		{
			get
			{
				// The native model number is cast to RegistrationModels, so the managed
				// values must match the native numbering one to one.
				RegistrationModels Model = (RegistrationModels)This->Model;
				GC.KeepAlive(this);
				return Model;
			}
		}

		[Description("Define the conversion factors used for pure scaling; not to be confused with " +
			"SimpleCalibration, applies per instance")]
		public void PureScaling(double WidthInPixels, double TrueWidth, double HeightInPixels,
			double TrueHeight)
		{
			// Width and height factors are given separately, so unlike the isotropic
			// SimpleCalibration the two axes can get different scales.
			miriRex.Geometry.PureScaling(This, WidthInPixels, TrueWidth, HeightInPixels, TrueHeight);
			GC.KeepAlive(this);
		}

		[Description("Evaluates the calibration model from the given anchor points")]
		public void ModelFit(RegistrationModels Model, Image Src)
		{
			// Uses the same enum cast as CalibrateTarget, so the managed and native numbering must
			// match here too.
			miriRex.Geometry.ModelFit(This, (global::miriRex.RegistrationModels)Model, Src.This);
			GC.KeepAlive(this);
		}

		[Description("Applies the direct transformation to a point, i.e. turn a point in " +
			"the source space to the corresponding point in the destination space")]
		public bool Register(Image Src, Image Dst, Region Clip, bool Interpolate)
		{
			// The native bool is returned unchanged; this overload differs from the next one only
			// by also passing Clip's native region.
			bool NotClipped = miriRex.Geometry.Register(This, Src.This, Dst.This, Clip.This, Interpolate);
			GC.KeepAlive(this);
			return NotClipped;
		}

		[Description("Applies the direct transformation to an image, i.e. turn all image pixels " +
			"from the source space to the destination space")]
		public bool Register(Image Src, Image Dst, bool Interpolate)
		{
			bool Registered = miriRex.Geometry.Register(This, Src.This, Dst.This, Interpolate);
			GC.KeepAlive(this);
			return Registered;
		}

		[Description("Applies the reverse transformation to an image, i.e. turn all image pixels " +
			"from the destination space to the source space")]
		public bool ReverseRegister(Image Src, Image Dst, bool Interpolate)
		{
			// Same call shape as Register, with the native reverse call in its place; its bool is
			// returned as is.
			bool Registered = miriRex.Geometry.ReverseRegister(This, Src.This, Dst.This, Interpolate);
			GC.KeepAlive(this);
			return Registered;
		}

		[Description("Get the transformation parameters from a Geometry model file (UNICODE filename)")]
		public void Read(string PathName)
		{
			unsafe
			{
				// The path is copied to unmanaged memory as UTF-16 because the native call takes a
				// char pointer; the copy is freed after the call, even when it throws.
				char* pPathName = (char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
				try
				{
					miriRex.Geometry.Read(This, pPathName);
				}
				finally
				{
					Marshal.FreeHGlobal(new IntPtr(pPathName));
				}
			}
			GC.KeepAlive(this);
		}

		[Description("Get the transformation parameters from a Geometry model file (ASCII filename)")]
		public void Read(sbyte* PathName)
		{
			// The sbyte pointer is passed through with no copy. The caller owns the buffer and
			// must keep it valid for the whole call.
			miriRex.Geometry.Read(This, PathName);
			GC.KeepAlive(this);
		}

		[Description("Store the transformation parameters to a Geometry model file for later use " +
			"(UNICODE filename)")]
		public void Write(string PathName)
		{
			unsafe
			{
				// For a null PathName, StringToHGlobalUni returns IntPtr.Zero, so a null pointer
				// reaches the native call and FreeHGlobal then receives zero, which it accepts;
				// Read(string) behaves the same way.
				char* pPathName = (char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
				try
				{
					miriRex.Geometry.Write(This, pPathName);
				}
				finally
				{
					Marshal.FreeHGlobal(new IntPtr(pPathName));
				}
			}
			GC.KeepAlive(this);
		}

		[Description("Store the transformation parameters to a Geometry model file for later use " +
			"(ASCII filename)")]
		public void Write(sbyte* PathName)
		{
			miriRex.Geometry.Write(This, PathName);
			GC.KeepAlive(this);
		}
		#endregion
		#region Anchor point handling
		[Description("Remove all stored anchor points")]
		public void Clear()
		{
			miriRex.Geometry.Clear(This);
			GC.KeepAlive(this);
		}

		[Description("Current number of pairs of anchor points")]
		public int NumAnchors
		{
			// Read from the native field on every access and never cached, so it reflects any
			// change made by native calls.
			get { unsafe { return This->NumAnchors; } }
		}

		[Description("Draws the source or destination anchor points")]
		public void DrawAnchors(bool Handles, bool DstAnchors, int Size, bool Origin)
		{
			// DstAnchors chooses between the source and destination anchor sets; Size and Origin
			// are forwarded unchanged.
			miriRex.Geometry.DrawAnchors(This, Handles, DstAnchors, Size, Origin);
			GC.KeepAlive(this);
		}

		[Description("Tells if the cursor is over an anchor point")]
		public DraggingHandles HitHandle(int CursorX, int CursorY, bool DstAnchors)
		{
			// The native handle code is cast to DraggingHandles, so both enums must
			// keep matching values.
			DraggingHandles Handle = (DraggingHandles)miriRex.Geometry.HitHandle(This, CursorX, CursorY, DstAnchors);
			GC.KeepAlive(this);
			return Handle;
		}

		[Description("One of AllHandle or NoHandle")]
		public DraggingHandles Handle
		{
			get
			{
				// Uses the same cast as HitHandle, so the native field must hold values that
				// DraggingHandles defines.
				DraggingHandles Handle = (DraggingHandles)This->Handle;
				GC.KeepAlive(this);
				return Handle;
			}
		}

		[Description("Index of the last hit dragging anchor")]
		public int AnchorIndex
		{
			// Like NumAnchors, this is read directly from the native struct on each access.
			get { unsafe { return This->AnchorIndex; } }
		}

		[Description("Move the current dragging anchor point")]
		public void Drag(int CursorX, int CursorY, int Width, int Height, bool DstAnchors)
		{
			// This overload also passes Width and Height to the native drag; the three-argument
			// overload below leaves them out.
			miriRex.Geometry.Drag(This, CursorX, CursorY, Width, Height, DstAnchors);
			GC.KeepAlive(this);
		}

		[Description("Move the current dragging anchor point")]
		public void Drag(int CursorX, int CursorY, bool DstAnchors)
		{
			miriRex.Geometry.Drag(This, CursorX, CursorY, DstAnchors);
			GC.KeepAlive(this);
		}
		#endregion
		#region Destruction
		private void Release()
		{
			// Release and Dispose(bool) both end in Destroy, so the native object is handed to
			// Destroy whichever path tears the wrapper down.
			Destroy();
		}

		protected virtual void Dispose(bool Disposing)
		{
			// Disposing is ignored, and the same Destroy runs whatever its value.
			Destroy();
		}

		public void Dispose()
		{
			Dispose(true);
			// SuppressFinalize follows Destroy, so the runtime does not finalize an object that is
			// already torn down. Nothing here guards against repeat calls, so a second Dispose
			// runs Destroy again.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
		#endregion
	};
}
