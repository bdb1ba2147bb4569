using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Path..ctor
		public static miriRex.Path* un(miriRex.Path* This) {
			*This = default;
			This->HitIndex = -1;
			return This;
		}

		// Path.Finalizer: frees the sites
		public static void mp(void* Handles) {
			delete(*(void**)Handles);
			*(void**)Handles = null;
		}

		// Path.Clear
		public static void uo(miriRex.Path* This) => This->Length = 0;

		// Path.Append
		public static void up(miriRex.Path* This, int X, int Y) {
			int Capacity = This->Handles == null ? 0 : *(int*)This->Handles;
			if (This->Length >= Capacity) {
				Capacity = Math.Max(16, 2 * Capacity);
				var Block = (int*)@new((uint)(8 + 4 * Capacity));
				*Block = Capacity;
				if (This->Handles != null) System.Buffer.MemoryCopy(wb(This), Block + 2, 4 * Capacity, 4 * This->Length);
				delete(This->Handles);
				This->Handles = Block;
			}
			short* Site = (short*)wb(This) + 2 * This->Length++;
			Site[0] = (short)X;
			Site[1] = (short)Y;
		}

		// Path.Buffer: the sites, X and Y shorts, after a block header holding the capacity
		public static void* wb(miriRex.Path* This) => This->Handles == null ? null : (int*)This->Handles + 2;

		// Path.PolygonToRaster
		public static void uq(miriRex.Path* p0, miriRex.Path* p1) => throw new NotImplementedException("uq");
		// Path.Smooth
		public static void uu(miriRex.Path* p0, miriRex.Path* p1, double p2) => throw new NotImplementedException("uu");
		// Path.ConvexHull
		public static void vd(miriRex.Path* p0, miriRex.Path* p1, bool p2) => throw new NotImplementedException("vd");
		// Path.Area
		public static int ve(miriRex.Path* p0) => throw new NotImplementedException("ve");
		// Path.Perimeter
		public static double vf(miriRex.Path* p0, bool p1) => throw new NotImplementedException("vf");
		// Path.Mass
		public static int vj(miriRex.Path* p0, miriRex.Image* p1) => throw new NotImplementedException("vj");
		// Path.GrayHistogram
		public static void vp(miriRex.Path* p0, miriRex.Image* p1, miriRex.Histogram* p2, bool p3) => throw new NotImplementedException("vp");
		// Path.Vectorize
		public static void vq(miriRex.Path* p0, miriRex.ArcPath* p1, double p2) => throw new NotImplementedException("vq");
		public static void vq(miriRex.Path* p0, miriRex.Path* p1, double p2) => throw new NotImplementedException("vq");
		// Path.Draw
		public static void vr(miriRex.Path* p0, int p1, bool p2) => throw new NotImplementedException("vr");
		// Path.HitHandle
		public static int vs(miriRex.Path* p0, int p1, int p2) => throw new NotImplementedException("vs");
		// Path.ClosestHandle
		public static int vt(miriRex.Path* p0, int p1, int p2) => throw new NotImplementedException("vt");
		// Path.Overlapping
		public static bool vv(miriRex.Path* p0, miriRex.Path* p1) => throw new NotImplementedException("vv");
		// Path.Drag
		public static void vw(miriRex.Path* p0, int p1, int p2) => throw new NotImplementedException("vw");
		// Path.Insert
		public static void vx(miriRex.Path* p0, int p1, int p2, bool p3) => throw new NotImplementedException("vx");
		// Path.Delete
		public static void vy(miriRex.Path* p0) => throw new NotImplementedException("vy");
		// Path.Read
		public static void vz(miriRex.Path* p0, char* p1) => throw new NotImplementedException("vz");
		public static void vz(miriRex.Path* p0, sbyte* p1) => throw new NotImplementedException("vz");
		// Path.Write
		public static void wa(miriRex.Path* p0, char* p1) => throw new NotImplementedException("wa");
		public static void wa(miriRex.Path* p0, sbyte* p1) => throw new NotImplementedException("wa");
	}
}
