using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Locator.TemplateImage, Locator.MaskImage, Locator.SearchMaskImage
		public static void ImageCopy(miriRex.Image* p0, miriRex.Image* p1, miriRex.PixelTypes p2) => throw new NotImplementedException("ImageCopy");
		// Locator.Clear
		public static void LocatorClear(miriRex.Locator* p0) => throw new NotImplementedException("LocatorClear");
		// Locator..ctor
		public static miriRex.Locator* LocatorConstruct(miriRex.Locator* p0) => throw new NotImplementedException("LocatorConstruct");
		// Locator.Corners
		public static void LocatorCorners(miriRex.Locator* p0, int p1, miriRex.Poly* p2) => throw new NotImplementedException("LocatorCorners");
		// Locator.Finalize2
		public static void LocatorDestruct(miriRex.Locator* p0) => throw new NotImplementedException("LocatorDestruct");
		// Locator.Draw
		public static void LocatorDraw(miriRex.Locator* p0, bool p1, double p2, int p3) => throw new NotImplementedException("LocatorDraw");
		public static void LocatorDraw(miriRex.Locator* p0, bool p1, bool p2, double p3, int p4) => throw new NotImplementedException("LocatorDraw");
		// Locator.DrawModel
		public static void LocatorDrawModel(miriRex.Locator* p0) => throw new NotImplementedException("LocatorDrawModel");
		// Locator.EdgePoints
		public static void LocatorEdgePoints(miriRex.Locator* p0, int p1, miriRex.Path* p2) => throw new NotImplementedException("LocatorEdgePoints");
		// Locator.Find
		public static void LocatorFind(miriRex.Locator* p0, miriRex.Image* p1) => throw new NotImplementedException("LocatorFind");
		// Locator.HitHandle
		public static miriRex.DraggingHandles LocatorHitHandle(miriRex.Locator* p0, int p1, int p2) => throw new NotImplementedException("LocatorHitHandle");
		// Locator.MaskImage
		public static miriRex.Image* LocatorMask(miriRex.Locator* p0) => throw new NotImplementedException("LocatorMask");
		// Locator.Read
		public static void LocatorRead(miriRex.Locator* p0, char* p1) => throw new NotImplementedException("LocatorRead");
		public static void LocatorRead(miriRex.Locator* p0, sbyte* p1) => throw new NotImplementedException("LocatorRead");
		// Locator.Register
		public static void LocatorRegister(miriRex.Locator* p0, int p1, miriRex.Image* p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("LocatorRegister");
		// Locator.SearchMask
		public static void LocatorSearchMask(miriRex.Locator* p0) => throw new NotImplementedException("LocatorSearchMask");
		public static void LocatorSearchMask(miriRex.Locator* p0, miriRex.Image* p1) => throw new NotImplementedException("LocatorSearchMask");
		public static void LocatorSearchMask(miriRex.Locator* p0, miriRex.Region* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("LocatorSearchMask");
		// Locator.SearchMaskImage
		public static miriRex.Image* LocatorSearchMaskImage(miriRex.Locator* p0) => throw new NotImplementedException("LocatorSearchMaskImage");
		// Locator.TemplateImage
		public static miriRex.Image* LocatorTemplate(miriRex.Locator* p0) => throw new NotImplementedException("LocatorTemplate");
		// Locator.Train
		public static void LocatorTrain(miriRex.Locator* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("LocatorTrain");
		public static void LocatorTrain(miriRex.Locator* p0, miriRex.Region* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("LocatorTrain");
		public static void LocatorTrain(miriRex.Locator* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("LocatorTrain");
		// Locator.Write
		public static void LocatorWrite(miriRex.Locator* p0, char* p1) => throw new NotImplementedException("LocatorWrite");
		public static void LocatorWrite(miriRex.Locator* p0, sbyte* p1) => throw new NotImplementedException("LocatorWrite");

		// The pose of the location at Index found by the last LocatorFind: its position, angle (radians) and scale
		internal static void LocatorPose(miriRex.Locator* This, int Index, out double X, out double Y, out double Angle, out double Scale) =>
			throw new NotImplementedException("LocatorPose");
	}
}
