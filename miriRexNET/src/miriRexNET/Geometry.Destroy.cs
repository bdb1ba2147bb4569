using System;

namespace miriRexNET {
	public unsafe partial class Geometry {
		private void Destroy() {                                                 // releases the native object when owned
			if (Allocated && This != null) {
				miriRex.Geometry.Delete(This);
			}
			This = null;
		}
	}
}
