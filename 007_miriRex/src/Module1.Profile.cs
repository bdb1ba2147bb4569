using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Profile.Append
		public static void ProfileAppend(miriRex.Profile* p0, int p1) => throw new NotImplementedException("ProfileAppend");
		public static void ProfileAppend(miriRex.Profile* p0, int p1, int p2, int p3) => throw new NotImplementedException("ProfileAppend");
		// Profile.BiThreshold
		public static void ProfileBiThreshold(miriRex.Profile* p0, int p1, int p2, int p3, int p4, int p5, miriRex.PixelTypes p6) => throw new NotImplementedException("ProfileBiThreshold");
		// Profile.BoxHighPass
		public static void ProfileBoxHighPass(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("ProfileBoxHighPass");
		// Profile.BoxLowPass
		public static void ProfileBoxLowPass(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("ProfileBoxLowPass");
		// Profile.Clear
		public static void ProfileClear(miriRex.Profile* p0) => throw new NotImplementedException("ProfileClear");
		// Profile.ColumnAdd
		public static void ProfileColumnAdd(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("ProfileColumnAdd");
		// Profile.ColumnGet
		public static void ProfileColumnGet(miriRex.Profile* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("ProfileColumnGet");
		// Profile.ColumnMaximize
		public static void ProfileColumnMaximize(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3) => throw new NotImplementedException("ProfileColumnMaximize");
		// Profile.ColumnMinimize
		public static void ProfileColumnMinimize(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3) => throw new NotImplementedException("ProfileColumnMinimize");
		// Profile.ColumnRange
		public static void ProfileColumnRange(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3) => throw new NotImplementedException("ProfileColumnRange");
		// Profile.ColumnVariance
		public static void ProfileColumnVariance(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("ProfileColumnVariance");
		// Profile..ctor
		public static miriRex.Profile* ProfileConstruct(miriRex.Profile* p0) => throw new NotImplementedException("ProfileConstruct");
		// Profile.CurveGet
		public static void ProfileCurveGet(miriRex.Profile* p0, miriRex.Path* p1, miriRex.Image* p2) => throw new NotImplementedException("ProfileCurveGet");
		// Profile.Derive
		public static void ProfileDerive(miriRex.Profile* p0, miriRex.Profile* p1) => throw new NotImplementedException("ProfileDerive");
		// Profile.Drag
		public static void ProfileDrag(miriRex.Profile* p0, int p1, int p2) => throw new NotImplementedException("ProfileDrag");
		// Profile.Draw
		public static void ProfileDraw(miriRex.Profile* p0, bool p1) => throw new NotImplementedException("ProfileDraw");
		// Profile.EdgeDetect
		public static void ProfileEdgeDetect(miriRex.Profile* p0, int p1, int p2, miriRex.Polarities p3, miriRex.Profile* p4) => throw new NotImplementedException("ProfileEdgeDetect");
		// Profile.GainOffset
		public static void ProfileGainOffset(miriRex.Profile* p0, double p1, double p2, miriRex.PixelTypes p3) => throw new NotImplementedException("ProfileGainOffset");
		// Profile.Gamma
		public static void ProfileGamma(miriRex.Profile* p0, double p1, miriRex.PixelTypes p2) => throw new NotImplementedException("ProfileGamma");
		// Profile.GaussHighPass
		public static void ProfileGaussHighPass(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("ProfileGaussHighPass");
		// Profile.GaussLowPass
		public static void ProfileGaussLowPass(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("ProfileGaussLowPass");
		// Profile.HasWindow
		public static bool ProfileHasWindow(miriRex.Profile* p0) => throw new NotImplementedException("ProfileHasWindow");
		// Profile.HitHandle
		public static miriRex.DraggingHandles ProfileHitHandle(miriRex.Profile* p0, int p1, int p2) => throw new NotImplementedException("ProfileHitHandle");
		// Profile.Integrate
		public static void ProfileIntegrate(miriRex.Profile* p0, miriRex.Profile* p1) => throw new NotImplementedException("ProfileIntegrate");
		// Profile.LocalExtrema
		public static void ProfileLocalExtrema(miriRex.Profile* p0, miriRex.Polarities p1, miriRex.Profile* p2) => throw new NotImplementedException("ProfileLocalExtrema");
		// Profile.Logarithm
		public static void ProfileLogarithm(miriRex.Profile* p0, bool p1, miriRex.PixelTypes p2) => throw new NotImplementedException("ProfileLogarithm");
		// Profile.Mean
		public static double ProfileMean(miriRex.Profile* p0) => throw new NotImplementedException("ProfileMean");
		// Profile.Median
		public static int ProfileMedian(miriRex.Profile* p0) => throw new NotImplementedException("ProfileMedian");
		// Profile.Plot
		public static void ProfilePlot(miriRex.Profile* p0, int p1, int p2, int p3, int p4, bool p5, int p6, int p7, int* p8, int p9) => throw new NotImplementedException("ProfilePlot");
		// Profile.PseudoColor
		public static void ProfilePseudoColor(miriRex.Profile* p0, bool p1) => throw new NotImplementedException("ProfilePseudoColor");
		// Profile.Quantile
		public static int ProfileQuantile(miriRex.Profile* p0, double p1) => throw new NotImplementedException("ProfileQuantile");
		// Profile.Quantize
		public static void ProfileQuantize(miriRex.Profile* p0, int p1, miriRex.PixelTypes p2) => throw new NotImplementedException("ProfileQuantize");
		// Profile.Read
		public static void ProfileRead(miriRex.Profile* p0, char* p1) => throw new NotImplementedException("ProfileRead");
		public static void ProfileRead(miriRex.Profile* p0, sbyte* p1) => throw new NotImplementedException("ProfileRead");
		// Profile.RowAdd
		public static void ProfileRowAdd(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("ProfileRowAdd");
		// Profile.RowGet
		public static void ProfileRowGet(miriRex.Profile* p0, int p1, miriRex.Image* p2) => throw new NotImplementedException("ProfileRowGet");
		// Profile.RowMaximize
		public static void ProfileRowMaximize(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3) => throw new NotImplementedException("ProfileRowMaximize");
		// Profile.RowMinimize
		public static void ProfileRowMinimize(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3) => throw new NotImplementedException("ProfileRowMinimize");
		// Profile.RowRange
		public static void ProfileRowRange(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3) => throw new NotImplementedException("ProfileRowRange");
		// Profile.RowVariance
		public static void ProfileRowVariance(miriRex.Profile* p0, int p1, int p2, miriRex.Image* p3, bool p4) => throw new NotImplementedException("ProfileRowVariance");
		// Profile.Sample
		public static void* ProfileSample(miriRex.Profile* p0, int p1) => throw new NotImplementedException("ProfileSample");
		public static void* ProfileSample(miriRex.Profile* p0, int p1, uint p2) => throw new NotImplementedException("ProfileSample");
		// Profile.Set
		public static void ProfileSet(miriRex.Profile* p0, miriRex.Profile* p1, miriRex.PixelTypes p2) => throw new NotImplementedException("ProfileSet");
		public static void ProfileSet(miriRex.Profile* p0, int p1, miriRex.PixelTypes p2, int* p3, int p4) => throw new NotImplementedException("ProfileSet");
		// Profile.SetWindow
		public static void ProfileSetWindow(miriRex.Profile* p0, miriRex.Image* p1) => throw new NotImplementedException("ProfileSetWindow");
		// Profile.Dispose1StripCheck
		public static void ProfileStripRelease(miriRex.ProfileStrip* p0) => throw new NotImplementedException("ProfileStripRelease");
		// Profile.Threshold
		public static void ProfileThreshold(miriRex.Profile* p0, int p1, int p2, int p3, miriRex.PixelTypes p4) => throw new NotImplementedException("ProfileThreshold");
		// Profile.TrimmedMean
		public static double ProfileTrimmedMean(miriRex.Profile* p0, double p1) => throw new NotImplementedException("ProfileTrimmedMean");
		// Profile.Window
		public static void ProfileWindow(miriRex.Profile* p0) => throw new NotImplementedException("ProfileWindow");
		public static void ProfileWindow(miriRex.Profile* p0, int p1, int p2) => throw new NotImplementedException("ProfileWindow");
		// Profile.Write
		public static void ProfileWrite(miriRex.Profile* p0, char* p1) => throw new NotImplementedException("ProfileWrite");
		public static void ProfileWrite(miriRex.Profile* p0, sbyte* p1) => throw new NotImplementedException("ProfileWrite");

		// The value at an index of a profile, whatever its type
		internal static int ProfileEntry(miriRex.Profile* P, int I) {
			byte* At = (byte*)P->Buffer + I * P->Pitch;
			switch ((miriRex.PixelTypes)P->Type) {
				case miriRex.PixelTypes.Gray: return *At;
				case miriRex.PixelTypes.Gray16: return *(ushort*)At;
				case miriRex.PixelTypes.Short: return *(short*)At;
				case miriRex.PixelTypes.Rgb: return At[2] << 16 | At[1] << 8 | At[0];
				default: return *(int*)At;
			}
		}
	}
}
