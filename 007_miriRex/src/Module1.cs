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
	}
}
