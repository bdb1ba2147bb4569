using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// SnakeGauge.Clear
		public static void air(miriRex.Snake* p0) => throw new NotImplementedException("air");
		// SnakeGauge.Close
		public static void ais(miriRex.Snake* p0, bool p1) => throw new NotImplementedException("ais");
		// SnakeGauge.Delete
		public static void aiv(miriRex.Snake* p0) => throw new NotImplementedException("aiv");
		// SnakeGauge.Retype
		public static bool aiw(miriRex.Snake* p0, miriRex.SectionType p1, bool p2) => throw new NotImplementedException("aiw");
		// SnakeGauge.HitType
		public static miriRex.SectionType aiy(miriRex.Snake* p0) => throw new NotImplementedException("aiy");
		// SnakeGauge.Register
		public static void aiz(miriRex.Snake* p0) => throw new NotImplementedException("aiz");
		public static void aiz(miriRex.Snake* p0, miriRex.Geometry* p1) => throw new NotImplementedException("aiz");
		public static void aiz(miriRex.Snake* p0, miriRex.Locator* p1, int p2) => throw new NotImplementedException("aiz");
		// SnakeGauge.DrawPolyline
		public static void ajb(miriRex.Snake* p0, bool p1) => throw new NotImplementedException("ajb");
		// SnakeGauge..ctor
		public static miriRex.SnakeGauge* aqg(miriRex.SnakeGauge* p0) => throw new NotImplementedException("aqg");
		// SnakeGauge.ClearAll
		public static void aqh(miriRex.SnakeGauge* p0) => throw new NotImplementedException("aqh");
		// SnakeGauge.InspectEdge
		public static void aqj(miriRex.SnakeGauge* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("aqj");
		// SnakeGauge.InspectRibbon
		public static void aqk(miriRex.SnakeGauge* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("aqk");
		// SnakeGauge.Type
		public static miriRex.SectionType aql(miriRex.SnakeGauge* p0, int p1) => throw new NotImplementedException("aql");
		// SnakeGauge.NumProfiles
		public static int aqm(miriRex.SnakeGauge* p0, int p1) => throw new NotImplementedException("aqm");
		// SnakeGauge.Intrusions
		public static double aqn(miriRex.SnakeGauge* p0, int p1) => throw new NotImplementedException("aqn");
		// SnakeGauge.Protrusions
		public static double aqo(miriRex.SnakeGauge* p0, int p1) => throw new NotImplementedException("aqo");
		// SnakeGauge.MaxIntrusion
		public static double aqp(miriRex.SnakeGauge* p0, int p1) => throw new NotImplementedException("aqp");
		// SnakeGauge.MaxProtrusion
		public static double aqq(miriRex.SnakeGauge* p0, int p1) => throw new NotImplementedException("aqq");
		// SnakeGauge.Deviation
		public static double aqr(miriRex.SnakeGauge* p0, int p1) => throw new NotImplementedException("aqr");
		// SnakeGauge.Sample
		public static void aqx(miriRex.SnakeGauge* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("aqx");
		// SnakeGauge.Read
		public static void aqy(miriRex.SnakeGauge* p0, char* p1) => throw new NotImplementedException("aqy");
		public static void aqy(miriRex.SnakeGauge* p0, sbyte* p1) => throw new NotImplementedException("aqy");
		// SnakeGauge.Write
		public static void aqz(miriRex.SnakeGauge* p0, char* p1) => throw new NotImplementedException("aqz");
		public static void aqz(miriRex.SnakeGauge* p0, sbyte* p1) => throw new NotImplementedException("aqz");
		// SnakeGauge.Draw
		public static void arc(miriRex.SnakeGauge* p0, bool p1, bool p2, bool p3) => throw new NotImplementedException("arc");
		// SnakeGauge.DrawEdge
		public static void ard(miriRex.SnakeGauge* p0, bool p1, bool p2) => throw new NotImplementedException("ard");
		// SnakeGauge.DrawRibbon
		public static void are(miriRex.SnakeGauge* p0, bool p1, bool p2) => throw new NotImplementedException("are");
		// SnakeGauge.DrawFit
		public static void arf(miriRex.SnakeGauge* p0) => throw new NotImplementedException("arf");
		// SnakeGauge.PreciseDrawing
		public static bool fm;
		// SnakeGauge.Dispose_
		public static void ib(miriRex.SnakeGauge* p0) => throw new NotImplementedException("ib");
	}
}
