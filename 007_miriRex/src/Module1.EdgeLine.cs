using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// EdgeArc.NumPoints, EdgeEllipse.NumPoints, EdgeLine.NumPoints, EdgeRectangle.NumPoints
		public static int aes(miriRex.EdgePoint* p0, miriRex.Polarities p1) => throw new NotImplementedException("aes");
		// EdgeLine..ctor
		public static miriRex.EdgeLine* ajz(miriRex.EdgeLine* p0) => throw new NotImplementedException("ajz");
		// EdgeLine.Locate
		public static void aka(miriRex.EdgeLine* p0, double p1) => throw new NotImplementedException("aka");
		// EdgeLine.Detect
		public static bool akb(miriRex.EdgeLine* p0, miriRex.Image* p1, int p2) => throw new NotImplementedException("akb");
		public static bool akb(miriRex.EdgeLine* p0, miriRex.Image* p1, miriRex.Geometry* p2, int p3) => throw new NotImplementedException("akb");
		// EdgeLine.Realign
		public static void akd(miriRex.EdgeLine* p0) => throw new NotImplementedException("akd");
		// EdgeLine.Read
		public static void ake(miriRex.EdgeLine* p0, char* p1) => throw new NotImplementedException("ake");
		public static void ake(miriRex.EdgeLine* p0, sbyte* p1) => throw new NotImplementedException("ake");
		// EdgeLine.Write
		public static void akf(miriRex.EdgeLine* p0, char* p1) => throw new NotImplementedException("akf");
		public static void akf(miriRex.EdgeLine* p0, sbyte* p1) => throw new NotImplementedException("akf");
		// EdgeLine.Draw
		public static void akg(miriRex.EdgeLine* p0, bool p1, bool p2) => throw new NotImplementedException("akg");
		public static void akg(miriRex.EdgeLine* p0, miriRex.Geometry* p1, bool p2, bool p3) => throw new NotImplementedException("akg");
		// EdgeLine.HitHandle
		public static miriRex.DraggingHandles akh(miriRex.EdgeLine* p0, int p1, int p2) => throw new NotImplementedException("akh");
		// EdgeLine.HandleOctant
		public static int aki(miriRex.EdgeLine* p0) => throw new NotImplementedException("aki");
		// EdgeLine.Drag
		public static void akj(miriRex.EdgeLine* p0, int p1, int p2) => throw new NotImplementedException("akj");
		// EdgeLine.Release
		public static void hh(miriRex.EdgeLine* p0) => throw new NotImplementedException("hh");
	}
}
