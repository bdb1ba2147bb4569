using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// ArcPath.Append
		public static void ArcPathAppend(miriRex.ArcPath* p0, int p1, int p2, double p3) => throw new NotImplementedException("ArcPathAppend");
		// ArcPath.Clear
		public static void ArcPathClear(miriRex.ArcPath* p0) => throw new NotImplementedException("ArcPathClear");
		// ArcPath.ClosestHandle
		public static int ArcPathClosestHandle(miriRex.ArcPath* p0, int p1, int p2) => throw new NotImplementedException("ArcPathClosestHandle");
		// ArcPath..ctor
		public static miriRex.ArcPath* ArcPathConstruct(miriRex.ArcPath* p0) => throw new NotImplementedException("ArcPathConstruct");
		// ArcPath.Drag
		public static void ArcPathDrag(miriRex.ArcPath* p0, int p1, int p2) => throw new NotImplementedException("ArcPathDrag");
		// ArcPath.Draw
		public static void ArcPathDraw(miriRex.ArcPath* p0, int p1, bool p2) => throw new NotImplementedException("ArcPathDraw");
		// ArcPath.HitHandle
		public static miriRex.DraggingHandles ArcPathHitHandle(miriRex.ArcPath* p0, int p1, int p2) => throw new NotImplementedException("ArcPathHitHandle");
		// ArcPath.Dispose1StripCheck
		public static void ArcPathStripRelease(miriRex.ArcPathStrip* p0) => throw new NotImplementedException("ArcPathStripRelease");
	}
}
