using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Profile.BiThreshold
		public static void ProfileBiThreshold(miriRex.Profile* p0, int p1, int p2, int p3, int p4, int p5, miriRex.PixelTypes p6) => throw new NotImplementedException("ProfileBiThreshold");
		// Profile.BoxHighPass
		public static void ProfileBoxHighPass(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("ProfileBoxHighPass");
		// Profile.BoxLowPass
		public static void ProfileBoxLowPass(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("ProfileBoxLowPass");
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
		// Profile.SetWindow
		public static void ProfileSetWindow(miriRex.Profile* p0, miriRex.Image* p1) => throw new NotImplementedException("ProfileSetWindow");
		// Profile.Threshold
		public static void ProfileThreshold(miriRex.Profile* p0, int p1, int p2, int p3, miriRex.PixelTypes p4) => throw new NotImplementedException("ProfileThreshold");
		// Profile.TrimmedMean
		public static double ProfileTrimmedMean(miriRex.Profile* p0, double p1) => throw new NotImplementedException("ProfileTrimmedMean");
		// Profile.Write
		public static void ProfileWrite(miriRex.Profile* p0, char* p1) => throw new NotImplementedException("ProfileWrite");
		public static void ProfileWrite(miriRex.Profile* p0, sbyte* p1) => throw new NotImplementedException("ProfileWrite");

		// Profile..ctor
		public static miriRex.Profile* ProfileConstruct(miriRex.Profile* This) {
			*This = default;
			return This;
		}

		// Profile.Dispose1StripCheck: frees the samples
		public static void ProfileStripRelease(miriRex.ProfileStrip* Strip) {
			var P = (miriRex.Profile*)((byte*)Strip - 104);
			aon(&P->Components);
			FreeState(&Strip->State);
		}

		// Profile.Set: samples are ints, one per color component (three for Rgb, four for Rgba, else one)
		public static void ProfileSet(miriRex.Profile* This, int Length, miriRex.PixelTypes Type, int* Store, int Pitch) {
			int Size = 4 * ProfileComponents(Type);
			if (Pitch <= 0) Pitch = Size;
			if (Store == null) {
				if (This->Components.Memory == null || This->StoreLength != Length || This->Pitch != Pitch) {
					aon(&This->Components);
					This->Components.Memory = @new((uint)(Math.Max(Length, 0) * Pitch));
					This->Capacity = Length;
				}
				Store = (int*)This->Components.Memory;
			} else
				aon(&This->Components);                                              // a caller's buffer is borrowed, never freed
			This->Type = (int)Type;
			This->Buffer = Store;
			This->Pitch = Pitch;
			This->StoreLength = This->Length = Length;
			This->I = 0;
		}

		public static void ProfileSet(miriRex.Profile* This, miriRex.Profile* Src, miriRex.PixelTypes Type) {
			if (Type <= miriRex.PixelTypes.Undefined) Type = (miriRex.PixelTypes)Src->Type;
			if (Src == This) return;
			ProfileSet(This, Src->Length, Type, null, 0);
			int Count = Math.Min(ProfileComponents(Type), ProfileComponents((miriRex.PixelTypes)Src->Type));
			for (int i = 0; i < Src->Length; i++)
				for (int c = 0; c < ProfileComponents(Type); c++)
					*(int*)ProfileSample(This, i, (uint)c) = *(int*)ProfileSample(Src, i, (uint)Math.Min(c, Count - 1));
		}

		// Profile.Clear
		public static void ProfileClear(miriRex.Profile* This) => ProfileSet(This, 0, (miriRex.PixelTypes)This->Type, null, 0);

		// Profile.Append: the store grows by doubling
		public static void ProfileAppend(miriRex.Profile* This, int GrayValue) => *(int*)ProfileGrow(This) = GrayValue;

		public static void ProfileAppend(miriRex.Profile* This, int RedValue, int GreenValue, int BlueValue) {
			int* At = (int*)ProfileGrow(This);
			At[0] = RedValue; At[1] = GreenValue; At[2] = BlueValue;
		}

		static void* ProfileGrow(miriRex.Profile* This) {
			if (This->Pitch == 0) ProfileSet(This, 0, This->Type == 0 ? miriRex.PixelTypes.Int : (miriRex.PixelTypes)This->Type, null, 0);
			int Capacity = This->Components.Memory == null ? 0 : This->Capacity;
			if (This->StoreLength >= Capacity) {
				Capacity = Math.Max(16, 2 * Capacity);
				void* Memory = @new((uint)(Capacity * This->Pitch));
				System.Buffer.MemoryCopy(ProfileSample(This, -This->I), Memory, Capacity * This->Pitch, This->StoreLength * This->Pitch);
				aon(&This->Components);
				This->Components.Memory = Memory;
				This->Buffer = (byte*)Memory + This->I * This->Pitch;
				This->Capacity = Capacity;
			}
			This->StoreLength++;
			This->Length = This->StoreLength - This->I;
			return ProfileSample(This, This->Length - 1);
		}

		// Profile.Window
		public static void ProfileWindow(miriRex.Profile* This) => ProfileWindow(This, 0, This->StoreLength);

		public static void ProfileWindow(miriRex.Profile* This, int I, int Length) {
			int Start = Math.Max(0, Math.Min(I, This->StoreLength)), End = Math.Max(Start, Math.Min(I + Length, This->StoreLength));
			This->Buffer = (byte*)This->Buffer + (Start - This->I) * This->Pitch;
			This->I = Start;
			This->Length = End - Start;
		}

		// Profile.HasWindow
		public static bool ProfileHasWindow(miriRex.Profile* This) => This->I != 0 || This->Length != This->StoreLength;

		// Profile.Sample: the sample at an index of the window, or one of its color components
		public static void* ProfileSample(miriRex.Profile* This, int I) => (byte*)This->Buffer + I * This->Pitch;
		public static void* ProfileSample(miriRex.Profile* This, int I, uint Component) => (int*)ProfileSample(This, I) + Component;

		static int ProfileComponents(miriRex.PixelTypes Type) => Type == miriRex.PixelTypes.Rgb ? 3 : Type == miriRex.PixelTypes.Rgba ? 4 : 1;

		// The value at an index of a profile, as a gray level or a 0xRRGGBB color
		internal static int ProfileEntry(miriRex.Profile* P, int I) {
			int* At = (int*)ProfileSample(P, I);
			return ProfileComponents((miriRex.PixelTypes)P->Type) == 1 ? *At : At[0] << 16 | At[1] << 8 | At[2];
		}
	}
}
