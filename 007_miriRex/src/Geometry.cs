using System;

namespace miriRex {
	public unsafe partial struct Geometry {
		// Geometry.Affine
		public static bool Affine(double p0, double p1, double p2, double p3, double p4, double p5, miriRex.Image* p6, miriRex.Image* p7, bool p8) => throw new NotImplementedException("Geometry.Affine");
		// Geometry.CalibrateTarget
		public static void CalibrateTarget(miriRex.Geometry* p0, miriRex.RegistrationModels p1, miriRex.Image* p2, double p3, bool p4, bool p5, double p6, double p7) => throw new NotImplementedException("Geometry.CalibrateTarget");
		// Geometry.Clear
		public static void Clear(miriRex.Geometry* p0) => throw new NotImplementedException("Geometry.Clear");
		// Geometry..ctor
		public static miriRex.Geometry* Create() => throw new NotImplementedException("Geometry.Create");
		// Geometry.DownSample
		public static void DownSample(int p0, int p1, miriRex.Image* p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("Geometry.DownSample");
		// Geometry.Drag
		public static void Drag(miriRex.Geometry* p0, int p1, int p2, bool p3) => throw new NotImplementedException("Geometry.Drag");
		public static void Drag(miriRex.Geometry* p0, int p1, int p2, int p3, int p4, bool p5) => throw new NotImplementedException("Geometry.Drag");
		// Geometry.DrawAnchors
		public static void DrawAnchors(miriRex.Geometry* p0, bool p1, bool p2, int p3, bool p4) => throw new NotImplementedException("Geometry.DrawAnchors");
		// Geometry.Flip
		public static void Flip(miriRex.Image* p0, miriRex.Image* p1) => throw new NotImplementedException("Geometry.Flip");
		// Geometry.HitHandle
		public static int HitHandle(miriRex.Geometry* p0, int p1, int p2, bool p3) => throw new NotImplementedException("Geometry.HitHandle");
		// Geometry.Mirror
		public static void Mirror(miriRex.Image* p0, miriRex.Image* p1) => throw new NotImplementedException("Geometry.Mirror");
		// Geometry.ModelFit
		public static void ModelFit(miriRex.Geometry* p0, miriRex.RegistrationModels p1, miriRex.Image* p2) => throw new NotImplementedException("Geometry.ModelFit");
		// Geometry.PureScaling
		public static void PureScaling(miriRex.Geometry* p0, double p1, double p2, double p3, double p4) => throw new NotImplementedException("Geometry.PureScaling");
		// Geometry.Read
		public static void Read(miriRex.Geometry* p0, char* p1) => throw new NotImplementedException("Geometry.Read");
		public static void Read(miriRex.Geometry* p0, sbyte* p1) => throw new NotImplementedException("Geometry.Read");
		// Geometry.Register
		public static bool Register(miriRex.Geometry* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("Geometry.Register");
		public static bool Register(miriRex.Geometry* p0, miriRex.Image* p1, miriRex.Image* p2, miriRex.Region* p3, bool p4) => throw new NotImplementedException("Geometry.Register");
		// Geometry.ReverseRegister
		public static bool ReverseRegister(miriRex.Geometry* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("Geometry.ReverseRegister");
		// Geometry.SimpleCalibration
		public static void SimpleCalibration() => throw new NotImplementedException("Geometry.SimpleCalibration");
		public static void SimpleCalibration(double p0, double p1) => throw new NotImplementedException("Geometry.SimpleCalibration");
		// Geometry.Transform
		public static void Transform(miriRex.Image* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("Geometry.Transform");
		// Geometry.Turn
		public static void Turn(int p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("Geometry.Turn");
		// Geometry.Undistort
		public static void Undistort(miriRex.Geometry* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("Geometry.Undistort");
		// Geometry.UpSample
		public static void UpSample(int p0, int p1, miriRex.Image* p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("Geometry.UpSample");
		// Geometry.Write
		public static void Write(miriRex.Geometry* p0, char* p1) => throw new NotImplementedException("Geometry.Write");
		public static void Write(miriRex.Geometry* p0, sbyte* p1) => throw new NotImplementedException("Geometry.Write");
		// Geometry.Destroy
		public static void Delete(miriRex.Geometry* p0) => throw new NotImplementedException("Geometry.Delete");

		// The transform of a geometry (null: the simple calibration) from image to world coordinates
		internal static void ToWorld(Geometry* G, double X, double Y, out double Wx, out double Wy) => throw new NotImplementedException("Geometry.ToWorld");

		// The reverse transform, from world to image coordinates
		internal static void ToImage(Geometry* G, double Wx, double Wy, out double X, out double Y) => throw new NotImplementedException("Geometry.ToImage");
	}
}
