using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// CharReader..ctor
		public static miriRex.CharReader* acm(miriRex.CharReader* p0) => throw new NotImplementedException("acm");
		// CharReader.ReleaseNative
		public static void acn(miriRex.CharReader* p0) => throw new NotImplementedException("acn");
		// CharReader.CharsSegment
		public static void aco(miriRex.CharReader* p0, miriRex.Image* p1) => throw new NotImplementedException("aco");
		// CharReader.Separator
		public static char acp(miriRex.CharReader* p0, int p1) => throw new NotImplementedException("acp");
		// CharReader.PresetCharBoxes
		public static void acq(miriRex.CharReader* p0, int p1) => throw new NotImplementedException("acq");
		// CharReader.PresetCharBox
		public static void acr(miriRex.CharReader* p0, int p1, int p2, int p3, int p4, int p5) => throw new NotImplementedException("acr");
		// CharReader.FontCharInsert
		public static void act(miriRex.CharReader* p0, miriRex.Image* p1, char p2, int p3, int p4) => throw new NotImplementedException("act");
		public static void act(miriRex.CharReader* p0, miriRex.Image* p1, sbyte p2, int p3, int p4) => throw new NotImplementedException("act");
		// CharReader.FontStringInsert
		public static void acu(miriRex.CharReader* p0, miriRex.Image* p1, char* p2, int p3, int p4) => throw new NotImplementedException("acu");
		public static void acu(miriRex.CharReader* p0, miriRex.Image* p1, sbyte* p2, int p3, int p4) => throw new NotImplementedException("acu");
		// CharReader.FontCharDelete
		public static void acv(miriRex.CharReader* p0, int p1) => throw new NotImplementedException("acv");
		// CharReader.LayoutTrain
		public static void acw(miriRex.CharReader* p0) => throw new NotImplementedException("acw");
		// CharReader.LayoutReset
		public static void acx(miriRex.CharReader* p0) => throw new NotImplementedException("acx");
		// CharReader.Optimize
		public static void acy(miriRex.CharReader* p0, bool p1) => throw new NotImplementedException("acy");
		// CharReader.CharsDecode
		public static void acz(miriRex.CharReader* p0, miriRex.Image* p1) => throw new NotImplementedException("acz");
		// CharReader.CharsRead
		public static void ada(miriRex.CharReader* p0, miriRex.Image* p1) => throw new NotImplementedException("ada");
		// CharReader.Filter
		public static void adb(miriRex.CharReader* p0, char* p1) => throw new NotImplementedException("adb");
		public static void adb(miriRex.CharReader* p0, sbyte* p1) => throw new NotImplementedException("adb");
		// CharReader.CharScore
		public static double adc(miriRex.CharReader* p0, int p1) => throw new NotImplementedException("adc");
		// CharReader.CharContrast
		public static double ade(miriRex.CharReader* p0, int p1) => throw new NotImplementedException("ade");
		// CharReader.MatchingFontChar
		public static int adf(miriRex.CharReader* p0, int p1) => throw new NotImplementedException("adf");
		// CharReader.CharTrueWidth
		public static int adg(miriRex.CharReader* p0, int p1) => throw new NotImplementedException("adg");
		// CharReader.Read
		public static void adh(miriRex.CharReader* p0, char* p1, bool p2) => throw new NotImplementedException("adh");
		public static void adh(miriRex.CharReader* p0, sbyte* p1, bool p2) => throw new NotImplementedException("adh");
		// CharReader.Write
		public static void adi(miriRex.CharReader* p0, char* p1, bool p2, bool p3) => throw new NotImplementedException("adi");
		public static void adi(miriRex.CharReader* p0, sbyte* p1, bool p2, bool p3) => throw new NotImplementedException("adi");
		// CharReader.Draw
		public static void adj(miriRex.CharReader* p0, bool p1) => throw new NotImplementedException("adj");
		// CharReader.GetBoxes
		public static void adk(miriRex.CharReader* p0, miriRex.Limits* p1, char* p2, bool* p3) => throw new NotImplementedException("adk");
		// CharReader.DrawLayout
		public static void adl(miriRex.CharReader* p0, bool p1) => throw new NotImplementedException("adl");
		// CharReader.DrawFontChars
		public static void adm(miriRex.CharReader* p0, int p1, int p2, int p3, int p4, int p5, int p6, bool p7, bool p8, bool p9) => throw new NotImplementedException("adm");
		// CharReader.HitChar
		public static int adn(miriRex.CharReader* p0, int p1, int p2) => throw new NotImplementedException("adn");
		// CharReader.HitFontChar
		public static int ado(miriRex.CharReader* p0, int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, bool p9) => throw new NotImplementedException("ado");
		// CharReader.CharThumbnail
		public static void adp(miriRex.CharReader* p0, miriRex.Image* p1, int p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("adp");
		// CharReader.Dump
		public static void adq(miriRex.CharReader* p0, sbyte* p1) => throw new NotImplementedException("adq");
		// CharReader.GetBoxes
		public static void ast(void* p0) => throw new NotImplementedException("ast");
		// CharReader.GetBoxes
		public static void* lh(uint p0) => throw new NotImplementedException("lh");
	}
}
