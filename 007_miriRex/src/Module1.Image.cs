using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Image..ctor
		public static miriRex.Image* afo(miriRex.Image* p0) => throw new NotImplementedException("afo");
		// Image.Read
		public static void afp(miriRex.Image* p0, char* p1, miriRex.PixelTypes p2) => throw new NotImplementedException("afp");
		public static void afp(miriRex.Image* p0, sbyte* p1, miriRex.PixelTypes p2) => throw new NotImplementedException("afp");
		// Image.Write
		public static void afq(miriRex.Image* p0, char* p1) => throw new NotImplementedException("afq");
		public static void afq(miriRex.Image* p0, sbyte* p1) => throw new NotImplementedException("afq");
		// Image.Set
		public static void afr(miriRex.Image* p0, miriRex.Image* p1, miriRex.PixelTypes p2) => throw new NotImplementedException("afr");
		public static void afr(miriRex.Image* p0, int p1, int p2, miriRex.PixelTypes p3, byte* p4, int p5, int p6) => throw new NotImplementedException("afr");
		// Image.Window
		public static void afs(miriRex.Image* p0) => throw new NotImplementedException("afs");
		public static bool afs(miriRex.Image* p0, int p1, int p2, int p3, int p4) => throw new NotImplementedException("afs");
		// Image.HasWindow
		public static bool aft(miriRex.Image* p0) => throw new NotImplementedException("aft");
		// Image.PixelGray1
		public static bool afu(miriRex.Image* p0, int p1, int p2) => throw new NotImplementedException("afu");
		public static void afu(miriRex.Image* p0, int p1, int p2, bool p3) => throw new NotImplementedException("afu");
		// Image.PixelGray
		public static byte* afv(miriRex.Image* p0, int p1, int p2) => throw new NotImplementedException("afv");
		// Image.PixelGray16
		public static ushort* afw(miriRex.Image* p0, int p1, int p2) => throw new NotImplementedException("afw");
		// Image.PixelGray32
		public static int* afx(miriRex.Image* p0, int p1, int p2) => throw new NotImplementedException("afx");
		// Image.Draw
		public static void agb(miriRex.Image* p0, bool p1) => throw new NotImplementedException("agb");
		public static void agb(miriRex.Image* p0, miriRex.Profile* p1, bool p2) => throw new NotImplementedException("agb");
		// Image.DrawWindow
		public static void agc(miriRex.Image* p0, bool p1) => throw new NotImplementedException("agc");
		// Image.HitHandle
		public static int agd(miriRex.Image* p0, int p1, int p2) => throw new NotImplementedException("agd");
		// Image.Drag
		public static void age(miriRex.Image* p0, int p1, int p2) => throw new NotImplementedException("age");
		// Image.Area
		public static int agh(miriRex.Image* p0) => throw new NotImplementedException("agh");
		// Image.Handle
		public static miriRex.DraggingHandles fe;
	}
}
