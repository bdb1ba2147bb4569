/*
 * Wraps a native feature table behind a managed IDisposable: the object holds a raw pointer in
 * This and an Allocated flag that tells whether this wrapper owns the native memory. Each
 * operation passes This and its arguments to a Module1 routine, then calls GC.KeepAlive so the
 * wrapper stays reachable until that native call has returned. The three count properties read
 * fixed offsets in the native object directly instead of making a call. On Dispose, an owning
 * wrapper hands its native object back, while a wrapper built from an existing pointer only
 * forgets it.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
namespace miriRexNET {
	[DescriptionAttribute("A class that organizes the storage of an arbitrary number of objects described by an arbitrary number of numerical features; this device allows selection, sorting and classification of the objects, based on those features")]
	public unsafe class FeatureTable : IDisposable {
		/// <summary>
		/// Raw pointer to the native object, null after disposal. The count properties dereference
		/// it directly, so they must not be read after Dispose.
		/// </summary>
		public miriRex.FeatureTable* This;
		/// <summary>
		/// True only when the parameterless constructor created the native object; it decides
		/// whether Finalizer passes the object to Module1.gv.
		/// </summary>
		public bool Allocated;
		[DescriptionAttribute("Finalizer")]
		unsafe void Finalizer () {
			// Only an owning wrapper with a live pointer calls Module1.gv. This is set to null in
			// every case, so a second Dispose finds null and does nothing.
			if (Allocated) {
				if (This != null)
					Module1.gv (This, 1u);
				}
			This = null;
		}
		[DescriptionAttribute("Creates a void feature table object")]
		public FeatureTable () {
			Allocated = true;
			// Reserves 48 bytes of native memory and hands the block to Module1.wo, whose result
			// becomes This. If the allocation returns null, This is left null and wo is never
			// called.
			miriRex.FeatureTable* miriRexFeatureTable = (miriRex.FeatureTable* )Module1.@new (48);
			bool constructed = false;
			try {
				This = miriRexFeatureTable != null ? Module1.wo (miriRexFeatureTable) : null;
				constructed = true;
			}
			finally {
				// If wo throws, constructed is still false and the raw block is deleted here so it
				// does not leak. The exception still propagates.
				if (!constructed)
					Module1.delete (miriRexFeatureTable);
			}
			// Keeps the wrapper reachable until construction has fully finished.
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Initializing constructor (reserved)")]
		public FeatureTable (miriRex.FeatureTable* This) {
			// Borrowed pointer: this wrapper never releases it, so the caller keeps ownership and
			// must keep the native object alive for as long as the wrapper is used.
			Allocated = false;
			this.This = This;
		}
		[DescriptionAttribute("Forget all stored features")]
		public void ClearFeatures () {
			Module1.wp (This);
			// This is read before the native call runs. KeepAlive marks the wrapper as live until
			// the call returns, and every forwarded call below follows the same pattern.
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Forget all stored objects")]
		public void ClearSamples () {
			Module1.wq (This);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Add room for a new numerical feature of a discrete type")]
		public int AppendIntFeature () {
			int result = Module1.wr (This);
			GC.KeepAlive (this);
			return result;
		}
		[DescriptionAttribute("Add room for a new numerical feature of a continuous type")]
		public int AppendFloatFeature () {
			int result = Module1.ws (This);
			GC.KeepAlive (this);
			return result;
		}
		[DescriptionAttribute("Add room for a new object")]
		public int AppendSample () {
			int result = Module1.wt (This);
			GC.KeepAlive (this);
			return result;
		}
		[DescriptionAttribute("The number of different features that are stored")]
		public int NumFeatures {
			get {
				// NumFeatures is the int at offset 0 of the native object, read without any call.
				// The offsets 0, 4 and 8 used by the count properties must match the native
				// layout.
				return *((int* )This);
			}
		}
		[DescriptionAttribute("The number of different objects that are stored")]
		public int NumSamples {
			get {
				// Offset 4 is the int stored right after the feature count.
				return *((int* )(unchecked((byte* )This + 4)));
			}
		}
		/// <summary>
		/// Despite its description, this overload writes: it stores the enum's integer value into
		/// the int slot that Module1.wu returns for FeatureIndex.
		/// </summary>
		[DescriptionAttribute("Get the type of a numerical features, i.e. a discrete or a continuous value")]
		public void Type (int FeatureIndex, PixelTypes Set) {
			*((int* )(Module1.wu (This, FeatureIndex))) = (int )Set;
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Get the type of a numerical features, i.e. a discrete or a continuous value")]
		public PixelTypes Type (int FeatureIndex) {
			// Reads the same int slot back and casts it to PixelTypes. The cast is unchecked, so a
			// value with no named member passes through unchanged.
			PixelTypes result = (PixelTypes )(*((int* )(Module1.wu (This, FeatureIndex))));
			GC.KeepAlive (this);
			return result;
		}
		/// <summary>
		/// This overload writes: Set goes through the int pointer that Module1.wv returns.
		/// SampleIndex is converted to its integer value first.
		/// </summary>
		[DescriptionAttribute("Get the value of a discrete object feature")]
		public void IntFeature (BlobSelection SampleIndex, int FeatureIndex, int Set) {
			*(Module1.wv (This, (int )SampleIndex, FeatureIndex)) = Set;
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Get the value of a discrete object feature")]
		public int IntFeature (BlobSelection SampleIndex, int FeatureIndex) {
			int result = *(Module1.wv (This, (int )SampleIndex, FeatureIndex));
			GC.KeepAlive (this);
			return result;
		}
		/// <summary>
		/// Float counterpart of the IntFeature setter: Set is written through the float pointer
		/// returned by Module1.ww.
		/// </summary>
		[DescriptionAttribute("Get the value of a continuous feature value")]
		public void FloatFeature (BlobSelection SampleIndex, int FeatureIndex, float Set) {
			*(Module1.ww (This, (int )SampleIndex, FeatureIndex)) = Set;
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Get the value of a continuous feature value")]
		public float FloatFeature (BlobSelection SampleIndex, int FeatureIndex) {
			float result = *(Module1.ww (This, (int )SampleIndex, FeatureIndex));
			GC.KeepAlive (this);
			return result;
		}
		[DescriptionAttribute("Test the selection state of an object")]
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsSelected (BlobSelection SampleIndex) {
			bool result = Module1.wx (This, (int )SampleIndex);
			GC.KeepAlive (this);
			return result;
		}
		[DescriptionAttribute("Change the selection state of the given object")]
		public void SampleSelect (BlobSelection SampleIndex, SelectionMode Mode) {
			// The managed SelectionMode is cast to the native enum by numeric value, so the two
			// enums must keep the same numbers for each member.
			Module1.wy (This, (int )SampleIndex, (miriRex.SelectionMode )Mode);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Selects or deselects samples based on a range of accepted/rejected continuous feature values")]
		public void SamplesSelect (int FeatureIndex, float Minimum, float Maximum, SelectionMode Selection, RangeMode Range) {
			Module1.wz (This, FeatureIndex, Minimum, Maximum, (miriRex.SelectionMode )Selection, (miriRex.RangeMode )Range);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("Selects or deselects samples based on a range of accepted/rejected discrete feature values")]
		public void SamplesSelect (int FeatureIndex, int Minimum, int Maximum, SelectionMode Selection, RangeMode Range) {
			// The int overload passes int bounds to Module1.wz; the C# argument types decide which
			// native overload receives them.
			Module1.wz (This, FeatureIndex, Minimum, Maximum, (miriRex.SelectionMode )Selection, (miriRex.RangeMode )Range);
			GC.KeepAlive (this);
		}
		[DescriptionAttribute("The number of different objects that are stored and in the selected state")]
		public int NumSelectedSamples {
			get {
				// Read from offset 8 of the native object, after the two counts above.
				return *((int* )(unchecked((byte* )This + 8)));
			}
		}
		[DescriptionAttribute("Finds the first sample in the sorted order (smallest or largest value)")]
		public int SamplesFirst (int FeatureIndex, [MarshalAs(UnmanagedType.U1)] bool Increasing) {
			int result = Module1.xa (This, FeatureIndex, Increasing);
			GC.KeepAlive (this);
			return result;
		}
		[DescriptionAttribute("Sorts the objects according to a specified feature value")]
		public void SamplesSort (int FeatureIndex, [MarshalAs(UnmanagedType.U1)] bool Increasing) {
			Module1.xb (This, FeatureIndex, Increasing);
			GC.KeepAlive (this);
		}
		/// <summary>
		/// IsDisposing is ignored: both paths run Finalizer, which only deals with native memory.
		/// </summary>
		protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool IsDisposing) {
			Finalizer();
			}
		
		public void Dispose() {
			// Runs the release path first, then SuppressFinalize tells the runtime not to finalize
			// this object.
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
			}
		
		}
	
	}
