using System;
using System.Runtime.InteropServices;

namespace miriRexNET {
	/// <summary>The engine's global functions, one file per wrapper class (Module1.Image.cs, ...)</summary>
	static unsafe partial class Module1 {
		// operator new: zeroed unmanaged memory
		public static void* @new(uint Size) {
			byte* P = (byte*)Marshal.AllocHGlobal((IntPtr)Math.Max(Size, 1u));
			for (uint i = 0; i < Size; i++) P[i] = 0;
			return P;
		}

		// operator delete
		public static void delete(void* P) {
			if (P != null) Marshal.FreeHGlobal((IntPtr)P);
		}

		// The engine's managed state of a native object, through a GCHandle kept in a pointer-sized slot of it
		internal static T State<T>(void** Slot) where T : class, new() {
			if (*Slot == null) *Slot = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(new T()));
			return (T)GCHandle.FromIntPtr((IntPtr)(*Slot)).Target;
		}

		// Frees the state of a slot, as the native destructor does
		internal static void FreeState(void** Slot) {
			if (*Slot != null) GCHandle.FromIntPtr((IntPtr)(*Slot)).Free();
			*Slot = null;
		}
	}
}
