/*
 * Wraps a native comparator reached through the raw pointer This. Methods hand This, and the
 * native pointers of their Image, Blobs, Histogram or Locator arguments, to Module1 routines. Most
 * scalar properties instead read and write fields of the native object at fixed byte offsets.
 * Going by the descriptions, the order of use is SetReference, TrainAligners and Align, then
 * tolerancing and Differences. AlignerIndex and DetectorIndex choose which region later calls act
 * on. Allocated records whether this wrapper owns the native object, and both Dispose paths end in
 * Release.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace miriRexNET;

[Description("Discrepancy detection tool with built-in registration")]
public unsafe class Comparator : IDisposable
{
	/// <summary>
	/// Native object used by every member here. It is null after Release or when native allocation
	/// returned null, so members need a live object.
	/// </summary>
	public miriRex.Comparator* This;
	/// <summary>
	/// True only when the parameterless constructor allocated the native object. Wrappers built
	/// from an existing pointer leave it false, so Release never destroys memory they were merely
	/// handed.
	/// </summary>
	public bool Allocated;

	[Description("Finalizer")]
	private void Release()
	{
		// Only owned objects are torn down: the native destructor runs first, then delete frees
		// the block. Because This is nulled afterwards in every case, a second call finds null and
		// does nothing.
		if (Allocated)
		{
			miriRex.Comparator* @this = This;
			if (@this != null)
			{
				Module1.miriRex_Comparator__dtor(@this);
				Module1.delete(@this);
			}
		}

		// Cleared for borrowed pointers too, so the wrapper detaches in both cases.
		This = null;
	}

	[Description("Creates a void Comparator object")]
	public Comparator()
	{
		Allocated = true;
		// The native allocator supplies a raw block of 25776 bytes. The native constructor then
		// initializes it in place, and its return value becomes This.
		miriRex.Comparator* ptr = (miriRex.Comparator*)Module1.@new(25776u);
		bool Constructed = false;
		miriRex.Comparator* result;
		// If the native constructor throws, Constructed stays false and the finally block frees the raw
		// block, so a failed construction leaks nothing.
		try
		{
			if (ptr != null)
			{
				result = Module1.miriRex_Comparator__ctor(ptr);
				Constructed = true;
			}
			else
			{
				// A null allocation is not treated as a construction failure: This becomes null
				// and nothing is freed.
				result = null;
				Constructed = true;
			}
		}
		finally
		{
			if (!Constructed)
			{
				Module1.delete(ptr);
			}
		}

		This = result;
		GC.KeepAlive(this);
	}

	[Description("Initializing constructor (reserved)")]
	public Comparator(miriRex.Comparator* This)
	{
		// Borrowed pointer: its lifetime stays with the supplier, since Release skips destruction
		// when Allocated is false.
		Allocated = false;
		this.This = This;
	}

	[Description("The current working mode of the Comparator, as defined by enum ComparatorModes")]
	public ComparatorMode Mode
	{
		get
		{
			// Mode is the int at offset 0 of the native object. It is cast to and from
			// ComparatorMode with no range check.
			return (ComparatorMode) (*(int*) This);
		}

		set
		{
			*(int*) This = (int)value;
		}
	}

	[Description("' + Legend[0].upper() + Legend[1:] + '")]
	public Image Reference
	{
		get
		{
			Image result = new Image();
			// Each read creates a new Image and has the native converter fill it from the image
			// embedded at offset 4, using pixel type 0. Callers therefore get a fresh wrapper on
			// every access.
			Module1.miriRex_Image__Convert((miriRex.Image*) ((nint) This + 4), result.This, (miriRex.PixelTypes) 0);
			GC.KeepAlive(this);
			return result;
		}
	}

	[Description("Pass the Golden template image to be used for reference in the next operations")]
	public void SetReference(Image Src, int NumColumns, int NumRows, RegistrationModels Model)
	{
		// This overload passes NumColumns and NumRows where the other passes a single NumAligners.
		// Both cast the registration model to the native enum.
		Module1.miriRex_Comparator__SetReference(This, Src.This, NumColumns, NumRows, (miriRex.RegistrationModels)Model);
		// GC.KeepAlive holds the wrapper reachable until the native call using This returns. Each
		// method here that calls into Module1 ends this way.
		GC.KeepAlive(this);
	}

	[Description("Pass the Golden template image to be used for reference in the next operations")]
	public void SetReference(Image Src, int NumAligners, RegistrationModels Model)
	{
		Module1.miriRex_Comparator__SetReference(This, Src.This, NumAligners, (miriRex.RegistrationModels)Model);
		GC.KeepAlive(this);
	}

	[Description("Number of regions used for alignment")]
	public int NumAligners
	{
		get
		{
			// No setter: this count at offset 60 changes only through native calls.
			return *(int*) ((nint) This + 60);
		}
	}

	[Description("Index of the aligner to be used in subsequent operations, in range [0..NumAligners-1]; for some operations, can also be All")]
	public int AlignerIndex
	{
		get
		{
			return *(int*) ((nint) This + 64);
		}

		// No range check: any int goes straight to offset 64 and is interpreted by the next native
		// call that reads it.
		set
		{
			*(int*) ((nint) This + 64) = value;
		}
	}

	[Description("Specifies the allowance for the rotation/scaling Degrees of Freedom")]
	public void AlignerSearchRange(double MinAngle, double MaxAngle, double MinScale, double MaxScale)
	{
		// This overload sets only angle and scale limits; the eight-argument one adds the X and Y
		// limits.
		Module1.AlignerSearchRange(This, MinAngle, MaxAngle, MinScale, MaxScale);
		GC.KeepAlive(this);
	}

	[Description("Specifies the allowance for all search Degrees of Freedom")]
	public void AlignerSearchRange(int MinX, int MinY, int MaxX, int MaxY, double MinAngle, double MaxAngle, double MinScale, double MaxScale)
	{
		Module1.AlignerSearchRange(This, MinX, MinY, MaxX, MaxY, MinAngle, MaxAngle, MinScale, MaxScale);
		GC.KeepAlive(this);
	}

	[Description("Let the Comparator learn the matching pattern(s) in view of the alignment task")]
	public void TrainAligners()
	{
		Module1.TrainAligners(This);
		GC.KeepAlive(this);
	}

	[Description("Returns a reference to the Locator currently selected with the AlignerIndex, to allow settings")]
	public Locator Aligner
	{
		get
		{
			// Wraps the pointer returned for the aligner chosen by AlignerIndex. Read the property
			// again after changing AlignerIndex to reach another aligner.
			Locator result = new Locator(Module1.get_Aligner(This));
			GC.KeepAlive(this);
			return result;
		}
	}

	[Description("Number of regions used for inspection")]
	public int NumDetectors
	{
		get
		{
			return *(int*) ((nint) This + 68);
		}
	}

	[Description("Index of the detector to be used in subsequent operations, in range [0..NumDetectors-1]; for some operations, can also be All")]
	public int DetectorIndex
	{
		get
		{
			return *(int*) ((nint) This + 72);
		}

		// Same unchecked write as AlignerIndex, here at offset 72.
		set
		{
			*(int*) ((nint) This + 72) = value;
		}
	}

	[Description("Remove the ROI of given index")]
	public void RemoveDetectorROI()
	{
		// There is no index argument, so the ROI removed is chosen by state held in the native
		// object.
		Module1.miriRex_Comparator__RemoveDetectorROI(This);
		GC.KeepAlive(this);
	}

	[Description("Append an inspection ROI, or a don't care ROI where differences are ignored")]
	public void AddDetectorROI(int X, int Y, int Width, int Height, [MarshalAs(UnmanagedType.U1)] bool DontCare)
	{
		// DontCare is marshalled as a one-byte bool.
		Module1.miriRex_Comparator__AddDetectorROI(This, X, Y, Width, Height, DontCare);
		GC.KeepAlive(this);
	}

	[Description("Realigns the image over the reference image")]
	public void Align(Image Src, Image Dst)
	{
		// Src and Dst are both passed as native pointers. Overrun and Clip describe the outcome of
		// this move.
		Module1.miriRex_Comparator__Align(This, Src.This, Dst.This);
		GC.KeepAlive(this);
	}

	[Description("When multiple alignment is used with a single aligner, specifies the index of the desired instance")]
	public int InstanceIndex
	{
		get
		{
			return *(int*) ((nint) This + 76);
		}

		// Offset 76, written unchecked.
		set
		{
			*(int*) ((nint) This + 76) = value;
		}
	}

	[Description("Clipping mask image that shows which pixels took part to the comparison in case of overrun")]
	public Region Clip
	{
		get
		{
			Region result = new Region(Module1.get_Clip(This));
			GC.KeepAlive(this);
			return result;
		}
	}

	[Description("When true, means that overrun has occurred while performing alignment")]
	public bool Overrun
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// One byte at offset 80; any nonzero value reads as true.
			return *(byte*) ((nint) This + 80) != 0;
		}
	}

	[Description("Reinitialize the motion range limits")]
	public void ResetRanges()
	{
		Module1.ResetRanges(This);
		GC.KeepAlive(this);
	}

	[Description("Adjust the motion ranges by taking into account the last alignment move")]
	public void UpdateRanges(int InstanceIndex)
	{
		// The parameter shadows the InstanceIndex property, so the argument reaches the native
		// call, not the stored field.
		Module1.UpdateRanges(This, InstanceIndex);
		GC.KeepAlive(this);
	}

	[Description("Measured statistical shift left")]
	public double MinShiftX
	{
		get
		{
			// The eight range limits are consecutive doubles 8 bytes apart: shift X at 88/96,
			// shift Y at 104/112, rotation at 120/128 and scaling at 136/144. Each setter writes
			// straight into native memory.
			return *(double*) ((nint) This + 88);
		}

		set
		{
			*(double*) ((nint) This + 88) = value;
		}
	}

	[Description("Measured statistical shift right")]
	public double MaxShiftX
	{
		get
		{
			return *(double*) ((nint) This + 96);
		}

		set
		{
			*(double*) ((nint) This + 96) = value;
		}
	}

	[Description("Measured statistical shift up")]
	public double MinShiftY
	{
		get
		{
			return *(double*) ((nint) This + 104);
		}

		set
		{
			*(double*) ((nint) This + 104) = value;
		}
	}

	[Description("Measured statistical shift down")]
	public double MaxShiftY
	{
		get
		{
			return *(double*) ((nint) This + 112);
		}

		set
		{
			*(double*) ((nint) This + 112) = value;
		}
	}

	[Description("Measured statistical angle minimum")]
	public double MinRotation
	{
		get
		{
			return *(double*) ((nint) This + 120);
		}

		set
		{
			*(double*) ((nint) This + 120) = value;
		}
	}

	[Description("Measured statistical angle maximum")]
	public double MaxRotation
	{
		get
		{
			return *(double*) ((nint) This + 128);
		}

		set
		{
			*(double*) ((nint) This + 128) = value;
		}
	}

	[Description("Measured statistical scale minimum")]
	public double MinScaling
	{
		get
		{
			return *(double*) ((nint) This + 136);
		}

		set
		{
			*(double*) ((nint) This + 136) = value;
		}
	}

	[Description("Measured statistical scale maximum")]
	public double MaxScaling
	{
		get
		{
			return *(double*) ((nint) This + 144);
		}

		set
		{
			*(double*) ((nint) This + 144) = value;
		}
	}

	[Description("Adjusts the gray-levels in the inspected image so that they globally match those in the reference")]
	public bool Normalize
	{
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			*(byte*) ((nint) This + 152) = (value ? ((byte) 1) : ((byte) 0));
		}
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return *(byte*) ((nint) This + 152) != 0;
		}
	}

	[Description("Computes tolerance masks using simple geometric and radiometric margins")]
	public void StraightTolerancing(int Noise, int Radius)
	{
		Module1.miriRex_Comparator__StraightTolerancing(This, Noise, Radius);
		GC.KeepAlive(this);
	}

	[Description("Starts a sequence of statistical training to create tolerance masks")]
	public void StartTolerancing([MarshalAs(UnmanagedType.U1)] bool Soft)
	{
		// Opens a statistical sequence: NextTolerancing follows once per sample image, then
		// EndTolerancing builds the masks. NumAccumulated at offset 156 counts the images admitted
		// so far.
		Module1.miriRex_Comparator__StartTolerancing(This, Soft);
		GC.KeepAlive(this);
	}

	[Description("Admits a new image in the statistical training process")]
	public void NextTolerancing(Image Src)
	{
		Module1.miriRex_Comparator__NextTolerancing(This, Src.This);
		GC.KeepAlive(this);
	}

	[Description("Creates tolerance masks after a statistical training sequence has been performed")]
	public void EndTolerancing(double SigmaFactor)
	{
		Module1.miriRex_Comparator__EndTolerancing(This, SigmaFactor);
		GC.KeepAlive(this);
	}

	[Description("During statistical tolerancing, tells how many images have been passed do far")]
	public int NumAccumulated
	{
		get
		{
			return *(int*) ((nint) This + 156);
		}
	}

	[Description("Computes a difference image between the current (realigned) image and the reference")]
	public void Differences(Image Src, Blobs Defects, int MinimumArea, int MaximumArea)
	{
		// The three Differences overloads differ only in output: blobs filtered by MinimumArea and
		// MaximumArea, a pair of dark and light histograms, or a difference image in Dst.
		Module1.Differences(This, Src.This, Defects.This, MinimumArea, MaximumArea);
		GC.KeepAlive(this);
	}

	[Description("Computes a difference image between the current (realigned) image and the reference")]
	public void Differences(Image Src, Histogram Dark, Histogram Light)
	{
		Module1.Differences(This, Src.This, Dark.This, Light.This);
		GC.KeepAlive(this);
	}

	[Description("Computes a difference image between the current (realigned) image and the reference")]
	public void Differences(Image Src, Image Dst)
	{
		Module1.Differences(This, Src.This, Dst.This);
		GC.KeepAlive(this);
	}

	[Description("Retrieve the comparator model from an external file")]
	public void Read(string PathName)
	{
		char* ptr;
		// The path is copied to unmanaged UTF-16 memory and freed after the call, even when the
		// native read throws.
		IntPtr intPtr = Marshal.StringToHGlobalUni(PathName);
		ptr = (char*) intPtr.ToPointer();
		try
		{
			Module1.Read(This, ptr);
		}
		finally
		{
			Marshal.FreeHGlobal((IntPtr) ptr);
		}
		GC.KeepAlive(this);
	}

	[Description("Retrieve the comparator model from an external file")]
	public void Read(sbyte* PathName)
	{
		// The raw pointer is passed unchanged, so the caller keeps ownership of those bytes.
		Module1.Read(This, PathName);
		GC.KeepAlive(this);
	}

	[Description("Save the comparator model to an external file")]
	public void Write(string PathName)
	{
		char* ptr;
		// Same marshalling as Read: a UTF-16 copy freed after the call, also if the call throws.
		IntPtr intPtr = Marshal.StringToHGlobalUni(PathName);
		ptr = (char*) intPtr.ToPointer();
		try
		{
			Module1.Write(This, ptr);
		}
		finally
		{
			Marshal.FreeHGlobal((IntPtr) ptr);
		}
		GC.KeepAlive(this);
	}

	[Description("Save the comparator model to an external file")]
	public void Write(sbyte* PathName)
	{
		Module1.Write(This, PathName);
		GC.KeepAlive(this);
	}

	[Description("Draws a training, searching or inspection region")]
	public void DrawROI(ROITypes Type, [MarshalAs(UnmanagedType.U1)] bool Handles)
	{
		Module1.DrawROI(This, (miriRex.ROITypes)Type, Handles);
		GC.KeepAlive(this);
	}

	[Description("Index of the ROI a handle of which was hit")]
	public DraggingHandles HitROI(int CursorX, int CursorY, int EnabledTypes)
	{
		// The result of this hit test sets up DragROI, which moves the handle found here.
		// EnabledTypes is forwarded as a plain int.
		miriRex.DraggingHandles result = Module1.HitROI(This, CursorX, CursorY, EnabledTypes);
		GC.KeepAlive(this);
		return (DraggingHandles)result;
	}

	[Description("Allows to displace a handle of some Region of Interest, after a HitROI test has been performed")]
	public void DragROI(int CursorX, int CursorY)
	{
		Module1.DragROI(This, CursorX, CursorY);
		GC.KeepAlive(this);
	}

	[Description("Identifies the handle of an ROI that was hit, for cursor change or dragging")]
	public static DraggingHandles ROIHandle
	{
		set
		{
			// Backed by a Module1 global rather than by This, so the value is shared by all
			// Comparator instances.
			Module1.@internal = (miriRex.DraggingHandles)value;
		}
		get
		{
			return (DraggingHandles)Module1.@internal;
		}
	}

	[Description("Identifies the nature of the ROI that was hit (Train, Search or Inspect)")]
	public static ROITypes ROIType
	{
		set
		{
			// Also a shared Module1 global, not per-instance state.
			Module1.taskGroup = (miriRex.ROITypes)value;
		}
		get
		{
			return (ROITypes)Module1.taskGroup;
		}
	}

	[Description("Draws as an overlay the out-of-tolerance pixels in the inspect image")]
	public void DrawDifferences(Image Src)
	{
		Module1.miriRex_Comparator__DrawDifferences(This, Src.This);
		GC.KeepAlive(this);
	}

	[Description("Image of the darkest accepted pixel values")]
	public Image LowBound
	{
		get
		{
			Image result = new Image();
			// Same pattern as Reference, converted from the image embedded at offset 160;
			// HighBound uses offset 216. Note that 216 minus 160 equals the 56 bytes between
			// Reference at 4 and NumAligners at 60.
			Module1.miriRex_Image__Convert((miriRex.Image*) ((nint) This + 160), result.This, (miriRex.PixelTypes) 0);
			GC.KeepAlive(this);
			return result;
		}
	}

	[Description("Image of the lightest accepted pixel values")]
	public Image HighBound
	{
		get
		{
			Image result = new Image();
			Module1.miriRex_Image__Convert((miriRex.Image*) ((nint) This + 216), result.This, (miriRex.PixelTypes) 0);
			GC.KeepAlive(this);
			return result;
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
	{
		// Both branches run Release, so explicit disposal and the non-disposing path free the
		// native object the same way.
		if (Disposing)
		{
			Release();
			return;
		}

		Release();
	}

	public void Dispose()
	{
		Dispose(true);
		// The native object is already released, so the runtime is told not to finalize this
		// wrapper.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
