using System;

namespace miriRexNET;

public unsafe partial class Snake
{
	// Destroys the native snake when this wrapper owns it; a borrowed pointer is only forgotten.
	private void __DtorDummy()
	{
		if (Allocated && This != null)
		{
			Module1.miriRex_Snake__dtor(This);
			Module1.delete(This);
		}
		This = null;
	}
}
