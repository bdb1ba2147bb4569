using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Histogram.Bin
		public static int* aao(miriRex.Histogram* p0, int p1) => throw new NotImplementedException("aao");
		public static int* aao(miriRex.Histogram* p0, int p1, miriRex.ColorComponents p2) => throw new NotImplementedException("aao");
		// Histogram.ClearBins
		public static void aap(miriRex.Histogram* p0) => throw new NotImplementedException("aap");
		// Histogram.Compute
		public static void aaq(miriRex.Histogram* p0, miriRex.Profile* p1, bool p2) => throw new NotImplementedException("aaq");
		public static void aaq(miriRex.Histogram* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("aaq");
		public static void aaq(miriRex.Histogram* p0, miriRex.Image* p1, miriRex.Region* p2, bool p3) => throw new NotImplementedException("aaq");
		// Histogram.Cumulate
		public static void aar(miriRex.Histogram* p0, miriRex.Histogram* p1) => throw new NotImplementedException("aar");
		// Histogram.Count
		public static int aas(int p0, bool p1, miriRex.Image* p2) => throw new NotImplementedException("aas");
		public static int aas(miriRex.Histogram* p0, int p1, bool p2) => throw new NotImplementedException("aas");
		// Histogram.Mean
		public static double aat(miriRex.Image* p0) => throw new NotImplementedException("aat");
		public static double aat(miriRex.Histogram* p0) => throw new NotImplementedException("aat");
		// Histogram.Median
		public static int aau(miriRex.Image* p0) => throw new NotImplementedException("aau");
		public static int aau(miriRex.Histogram* p0) => throw new NotImplementedException("aau");
		// Histogram.Mode
		public static int aav(miriRex.Image* p0) => throw new NotImplementedException("aav");
		public static int aav(miriRex.Histogram* p0) => throw new NotImplementedException("aav");
		// Histogram.TrimmedMean
		public static double aaw(double p0, miriRex.Image* p1) => throw new NotImplementedException("aaw");
		public static double aaw(miriRex.Histogram* p0, double p1) => throw new NotImplementedException("aaw");
		// Histogram.Quantile
		public static int abb(double p0, miriRex.Image* p1) => throw new NotImplementedException("abb");
		public static int abb(miriRex.Histogram* p0, double p1) => throw new NotImplementedException("abb");
		// Histogram.Entropy
		public static double abe(miriRex.Image* p0) => throw new NotImplementedException("abe");
		public static double abe(miriRex.Histogram* p0) => throw new NotImplementedException("abe");
		// Histogram.BestThreshold
		public static int abf(miriRex.Image* p0) => throw new NotImplementedException("abf");
		public static int abf(miriRex.Histogram* p0) => throw new NotImplementedException("abf");
		// Histogram.EntropyThreshold
		public static int abg(miriRex.Image* p0) => throw new NotImplementedException("abg");
		public static int abg(miriRex.Histogram* p0) => throw new NotImplementedException("abg");
		// Histogram.IsodataThreshold
		public static int abh(miriRex.Image* p0) => throw new NotImplementedException("abh");
		public static int abh(miriRex.Histogram* p0) => throw new NotImplementedException("abh");
		// Histogram.GaussLowPass
		public static void abi(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("abi");
		// Histogram.BoxLowPass
		public static void abj(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("abj");
		// Histogram.GaussHighPass
		public static void abk(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("abk");
		// Histogram.BoxHighPass
		public static void abl(int p0, miriRex.Profile* p1, miriRex.Profile* p2) => throw new NotImplementedException("abl");
		// Histogram.Integrate
		public static void abm(miriRex.Profile* p0, miriRex.Profile* p1) => throw new NotImplementedException("abm");
		// Histogram.Derive
		public static void abn(miriRex.Profile* p0, miriRex.Profile* p1) => throw new NotImplementedException("abn");
		// Histogram.Noise
		public static double abo(miriRex.Image* p0, bool p1) => throw new NotImplementedException("abo");
		// Histogram.ShowNoise
		public static void abp(miriRex.Image* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("abp");
		// Histogram.ShowSaturation
		public static void abr(miriRex.Image* p0, miriRex.Image* p1, int p2, int p3) => throw new NotImplementedException("abr");
		// Histogram.CountDifferences
		public static int abs(miriRex.Image* p0, miriRex.Image* p1) => throw new NotImplementedException("abs");
		// Histogram.SumAbsoluteDifferences
		public static double abt(miriRex.Image* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("abt");
		// Histogram.SumSquaredDifferences
		public static double abu(miriRex.Image* p0, miriRex.Image* p1, bool p2) => throw new NotImplementedException("abu");
		// Histogram.NormalizedCorrelation
		public static double abv(miriRex.Image* p0, miriRex.Image* p1) => throw new NotImplementedException("abv");
		// Histogram.ShowDifferences
		public static void abx(miriRex.Image* p0, miriRex.Image* p1, miriRex.Image* p2, int p3, bool p4) => throw new NotImplementedException("abx");
		// Histogram.Plot
		public static void aby(miriRex.Histogram* p0, int p1, int p2, int p3, int p4, bool p5, int p6, int p7, int* p8, int p9) => throw new NotImplementedException("aby");
	}
}
