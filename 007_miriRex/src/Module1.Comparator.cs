using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Comparator.AlignerSearchRange
		public static void AlignerSearchRange(miriRex.Comparator* p0, double p1, double p2, double p3, double p4) => throw new NotImplementedException("AlignerSearchRange");
		public static void AlignerSearchRange(miriRex.Comparator* p0, int p1, int p2, int p3, int p4, double p5, double p6, double p7, double p8) => throw new NotImplementedException("AlignerSearchRange");
		// Comparator.Differences
		public static void Differences(miriRex.Comparator* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("Differences");
		public static void Differences(miriRex.Comparator* p0, miriRex.Image* p1, miriRex.Histogram* p2, miriRex.Histogram* p3) => throw new NotImplementedException("Differences");
		public static void Differences(miriRex.Comparator* p0, miriRex.Image* p1, miriRex.Blobs* p2, int p3, int p4) => throw new NotImplementedException("Differences");
		// Comparator.DragROI
		public static void DragROI(miriRex.Comparator* p0, int p1, int p2) => throw new NotImplementedException("DragROI");
		// Comparator.DrawROI
		public static void DrawROI(miriRex.Comparator* p0, miriRex.ROITypes p1, bool p2) => throw new NotImplementedException("DrawROI");
		// Comparator.Aligner
		public static miriRex.Locator* get_Aligner(miriRex.Comparator* p0) => throw new NotImplementedException("get_Aligner");
		// Comparator.Clip
		public static miriRex.Region* get_Clip(miriRex.Comparator* p0) => throw new NotImplementedException("get_Clip");
		// Comparator.HitROI
		public static miriRex.DraggingHandles HitROI(miriRex.Comparator* p0, int p1, int p2, int p3) => throw new NotImplementedException("HitROI");
		// Comparator.ROIHandle
		public static miriRex.DraggingHandles @internal;
		// Comparator.Align
		public static void miriRex_Comparator__Align(miriRex.Comparator* p0, miriRex.Image* p1, miriRex.Image* p2) => throw new NotImplementedException("miriRex_Comparator__Align");
		// Comparator..ctor
		public static miriRex.Comparator* miriRex_Comparator__ctor(miriRex.Comparator* p0) => throw new NotImplementedException("miriRex_Comparator__ctor");
		// Comparator.DrawDifferences
		public static void miriRex_Comparator__DrawDifferences(miriRex.Comparator* p0, miriRex.Image* p1) => throw new NotImplementedException("miriRex_Comparator__DrawDifferences");
		// Comparator.__DtorDummy
		public static void miriRex_Comparator__dtor(miriRex.Comparator* p0) => throw new NotImplementedException("miriRex_Comparator__dtor");
		// Comparator.EndTolerancing
		public static void miriRex_Comparator__EndTolerancing(miriRex.Comparator* p0, double p1) => throw new NotImplementedException("miriRex_Comparator__EndTolerancing");
		// Comparator.NextTolerancing
		public static void miriRex_Comparator__NextTolerancing(miriRex.Comparator* p0, miriRex.Image* p1) => throw new NotImplementedException("miriRex_Comparator__NextTolerancing");
		// Comparator.RemoveDetectorROI
		public static void miriRex_Comparator__RemoveDetectorROI(miriRex.Comparator* p0) => throw new NotImplementedException("miriRex_Comparator__RemoveDetectorROI");
		// Comparator.SetReference
		public static void miriRex_Comparator__SetReference(miriRex.Comparator* p0, miriRex.Image* p1, int p2, miriRex.RegistrationModels p3) => throw new NotImplementedException("miriRex_Comparator__SetReference");
		public static void miriRex_Comparator__SetReference(miriRex.Comparator* p0, miriRex.Image* p1, int p2, int p3, miriRex.RegistrationModels p4) => throw new NotImplementedException("miriRex_Comparator__SetReference");
		// Comparator.StartTolerancing
		public static void miriRex_Comparator__StartTolerancing(miriRex.Comparator* p0, bool p1) => throw new NotImplementedException("miriRex_Comparator__StartTolerancing");
		// Comparator.StraightTolerancing
		public static void miriRex_Comparator__StraightTolerancing(miriRex.Comparator* p0, int p1, int p2) => throw new NotImplementedException("miriRex_Comparator__StraightTolerancing");
		// Comparator.Reference, Comparator.LowBound, Comparator.HighBound
		public static void miriRex_Image__Convert(miriRex.Image* p0, miriRex.Image* p1, miriRex.PixelTypes p2) => throw new NotImplementedException("miriRex_Image__Convert");
		// Comparator.Read
		public static void Read(miriRex.Comparator* p0, char* p1) => throw new NotImplementedException("Read");
		public static void Read(miriRex.Comparator* p0, sbyte* p1) => throw new NotImplementedException("Read");
		// Comparator.ResetRanges
		public static void ResetRanges(miriRex.Comparator* p0) => throw new NotImplementedException("ResetRanges");
		// Comparator.ROIType
		public static miriRex.ROITypes taskGroup;
		// Comparator.TrainAligners
		public static void TrainAligners(miriRex.Comparator* p0) => throw new NotImplementedException("TrainAligners");
		// Comparator.UpdateRanges
		public static void UpdateRanges(miriRex.Comparator* p0, int p1) => throw new NotImplementedException("UpdateRanges");
		// Comparator.Write
		public static void Write(miriRex.Comparator* p0, char* p1) => throw new NotImplementedException("Write");
		public static void Write(miriRex.Comparator* p0, sbyte* p1) => throw new NotImplementedException("Write");
	}
}
