using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Snake.Close
		public static void Close(miriRex.Snake* p0, bool p1) => throw new NotImplementedException("Close");
		// Snake.HitType
		public static miriRex.SectionType HitType(miriRex.Snake* p0) => throw new NotImplementedException("HitType");
		// Snake.Clear
		public static void miriRex_Snake__Clear(miriRex.Snake* p0) => throw new NotImplementedException("miriRex_Snake__Clear");
		// Snake..ctor
		public static miriRex.Snake* miriRex_Snake__ctor(miriRex.Snake* p0) => throw new NotImplementedException("miriRex_Snake__ctor");
		// Snake.Delete
		public static void miriRex_Snake__Delete(miriRex.Snake* p0) => throw new NotImplementedException("miriRex_Snake__Delete");
		// Snake.Draw
		public static void miriRex_Snake__Draw(miriRex.Snake* p0, bool p1) => throw new NotImplementedException("miriRex_Snake__Draw");
		// Snake.DrawPolyline
		public static void miriRex_Snake__DrawPolyline(miriRex.Snake* p0, bool p1) => throw new NotImplementedException("miriRex_Snake__DrawPolyline");
		// Snake.Register
		public static void Register(miriRex.Snake* p0) => throw new NotImplementedException("Register");
		public static void Register(miriRex.Snake* p0, miriRex.Geometry* p1) => throw new NotImplementedException("Register");
		public static void Register(miriRex.Snake* p0, miriRex.Locator* p1, int p2) => throw new NotImplementedException("Register");
		// Snake.Retype
		public static bool Retype(miriRex.Snake* p0, miriRex.SectionType p1, bool p2) => throw new NotImplementedException("Retype");
		// Snake.__DtorDummy
		public static void miriRex_Snake__dtor(miriRex.Snake* p0) => throw new NotImplementedException("miriRex_Snake__dtor");
	}
}
