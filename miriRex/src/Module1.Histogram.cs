using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Histogram.Bin: a void histogram first gets 256 zeroed bins, gray or color
		public static int* aao(miriRex.Histogram* This, int I) {
			if (This->Base.Pitch == 0) HistogramSet(This, 256, miriRex.PixelTypes.Int, true);
			return (int*)ProfileSample(&This->Base, I);
		}

		public static int* aao(miriRex.Histogram* This, int I, miriRex.ColorComponents Component) {
			if (This->Base.Pitch == 0) HistogramSet(This, 256, miriRex.PixelTypes.Rgb, true);
			return (int*)ProfileSample(&This->Base, I, (uint)Component);
		}

		// Histogram.ClearBins
		public static void aap(miriRex.Histogram* This) {
			byte* Bins = (byte*)ProfileSample(&This->Base, -This->Base.I);
			for (int i = 0; i < This->Base.StoreLength * This->Base.Pitch; i++) Bins[i] = 0;
		}

		// Gives the histogram Levels bins of the given type, zeroed when they are new or Clear says so
		static void HistogramSet(miriRex.Histogram* This, int Levels, miriRex.PixelTypes Type, bool Clear) {
			if (This->Base.StoreLength != Levels || This->Base.Type != (int)Type) {
				ProfileSet(&This->Base, Levels, Type, null, 0);
				Clear = true;
			}
			if (Clear) aap(This);
		}

		// The bin of a gray level (of a color component)
		static int* Level(miriRex.Histogram* This, int V, int Component) => (int*)ProfileSample(&This->Base, V - This->Base.I, (uint)Component);

		// Histogram.Compute: a gray level (Int) histogram of 256 bins, 65536 for Gray16, or a color (Rgb) one of red, green and blue bins
		public static void aaq(miriRex.Histogram* This, miriRex.Profile* Src, bool Clear) {
			int Levels = Src->Type == (int)miriRex.PixelTypes.Gray16 ? 65536 : 256, Components = Math.Min(3, ProfileComponents((miriRex.PixelTypes)Src->Type));
			HistogramSet(This, Levels, Components == 1 ? miriRex.PixelTypes.Int : miriRex.PixelTypes.Rgb, Clear);
			for (int i = 0; i < Src->Length; i++)
				for (int c = 0; c < Components; c++) {
					int V = *(int*)ProfileSample(Src, i, (uint)c);
					if (V >= 0 && V < Levels) (*Level(This, V, c))++;
				}
		}

		public static void aaq(miriRex.Histogram* This, miriRex.Image* Src, bool Clear) => aaq(This, Src, null, Clear);

		public static void aaq(miriRex.Histogram* This, miriRex.Image* Src, miriRex.Region* Mask, bool Clear) =>
			CountRuns(This, Src, Mask == null ? RectangleRuns(0, 0, Src->Width, Src->Height) : RegionRuns(Mask), Clear, "Histogram::Compute");

		// Counts the pixels of the runs inside the image, in 256 bins (65536 for Gray16; red, green and blue ones for a color image)
		static void CountRuns(miriRex.Histogram* This, miriRex.Image* Src, IEnumerable<Run> Runs, bool Clear, string Function) {
			var Type = (miriRex.PixelTypes)Src->Type;
			if (Type != miriRex.PixelTypes.Gray && Type != miriRex.PixelTypes.Gray1 && Type != miriRex.PixelTypes.Bool && Type != miriRex.PixelTypes.Gray16 && !IsColor(Src->Type)) {
				Raise(miriRex.ErrorCodes.UnsupportedType, Function, "Unsupported pixel type");
				return;
			}
			HistogramSet(This, Type == miriRex.PixelTypes.Gray16 ? 65536 : 256, IsColor(Src->Type) ? miriRex.PixelTypes.Rgb : miriRex.PixelTypes.Int, Clear);
			foreach (var R in Runs)
				for (int X = Math.Max(R.X0, 0); R.Y >= 0 && R.Y < Src->Height && X < Math.Min(R.X1, Src->Width); X++)
					if (IsColor(Src->Type)) {
						GetColor(Src, X, R.Y, out int B, out int G, out int Rd, out int A);
						(*Level(This, Rd, 0))++;
						(*Level(This, G, 1))++;
						(*Level(This, B, 2))++;
					} else
						(*Level(This, (int)GetGray(Src, X, R.Y), 0))++;
		}

		// Histogram.Cumulate
		public static void aar(miriRex.Histogram* This, miriRex.Histogram* Src) {
			if (This != Src) ProfileSet(&This->Base, &Src->Base, miriRex.PixelTypes.Undefined);
			for (int c = 0; c < ProfileComponents((miriRex.PixelTypes)This->Base.Type); c++)
				for (int V = 0, Sum = 0; V < This->Base.StoreLength; V++) *Level(This, V, c) = Sum += *Level(This, V, c);
		}

		// The counts per gray level over all the bins, the color components added up
		static double[] HistogramCounts(miriRex.Histogram* This) {
			var Counts = new double[This->Base.StoreLength];
			for (int V = 0; V < Counts.Length; V++)
				for (int c = 0; c < ProfileComponents((miriRex.PixelTypes)This->Base.Type); c++) Counts[V] += *Level(This, V, c);
			return Counts;
		}

		// The counts of an image window, for the statistics of an image
		static double[] HistogramCounts(miriRex.Image* Src) {
			var H = new miriRex.Histogram();
			aaq(&H, Src, true);
			var Counts = HistogramCounts(&H);
			ProfileStripRelease(&H.Base.Strip);
			return Counts;
		}

		// Histogram.Count: the pixels at or above the threshold (Above), else below it
		public static int aas(int Threshold, bool Above, miriRex.Image* Src) => Count(HistogramCounts(Src), Threshold, Above);
		public static int aas(miriRex.Histogram* This, int Threshold, bool Above) => Count(HistogramCounts(This), Threshold, Above);

		static int Count(double[] N, int Threshold, bool Above) => (int)N.Where((n, V) => V >= Threshold == Above).Sum();

		// Histogram.Mean
		public static double aat(miriRex.Image* Src) => Mean(HistogramCounts(Src));
		public static double aat(miriRex.Histogram* This) => Mean(HistogramCounts(This));

		static double Mean(double[] N) => N.Select((n, V) => n * V).Sum() / N.Sum();

		// Histogram.Median
		public static int aau(miriRex.Image* Src) => Quantile(HistogramCounts(Src), 50);
		public static int aau(miriRex.Histogram* This) => Quantile(HistogramCounts(This), 50);

		// Histogram.Mode
		public static int aav(miriRex.Image* Src) => Mode(HistogramCounts(Src));
		public static int aav(miriRex.Histogram* This) => Mode(HistogramCounts(This));

		static int Mode(double[] N) => Array.IndexOf(N, N.DefaultIfEmpty().Max());

		// Histogram.TrimmedMean: the mean of the middle values, Percent percent of them discarded, half at each end
		public static double aaw(double Percent, miriRex.Image* Src) => TrimmedMean(HistogramCounts(Src), Percent);
		public static double aaw(miriRex.Histogram* This, double Percent) => TrimmedMean(HistogramCounts(This), Percent);

		static double TrimmedMean(double[] N, double Percent) {
			double Low = N.Sum() * Percent / 200, High = N.Sum() - Low, Below = 0, Sum = 0, Weight = 0;
			for (int V = 0; V < N.Length; Below += N[V++]) {
				double W = Math.Max(0, Math.Min(Below + N[V], High) - Math.Max(Below, Low));
				Sum += W * V;
				Weight += W;
			}
			return Weight > 0 ? Sum / Weight : Quantile(N, 50);
		}

		// Histogram.Quantile: the first gray level with Percent percent of the values at or below it; 0 when there are none
		public static int abb(double Percent, miriRex.Image* Src) => Quantile(HistogramCounts(Src), Percent);
		public static int abb(miriRex.Histogram* This, double Percent) => Quantile(HistogramCounts(This), Percent);

		static int Quantile(double[] N, double Percent) {
			double Below = 0, Rank = N.Sum() * Percent / 100;
			for (int V = 0; V < N.Length; V++)
				if ((Below += N[V]) > 0 && Below >= Rank) return V;
			return 0;
		}

		// Histogram.Entropy: in bits
		public static double abe(miriRex.Image* Src) => Entropy(HistogramCounts(Src));
		public static double abe(miriRex.Histogram* This) => Entropy(HistogramCounts(This));

		static double Entropy(double[] N) {
			double Total = N.Sum();
			return -N.Where(n => n > 0).Sum(n => n / Total * Math.Log(n / Total, 2));
		}

		// Histogram.BestThreshold: Otsu's, the largest variance between the levels below the threshold and the others
		public static int abf(miriRex.Image* Src) => BestSplit(HistogramCounts(Src), false);
		public static int abf(miriRex.Histogram* This) => BestSplit(HistogramCounts(This), false);

		// Histogram.EntropyThreshold: Kapur's, the largest sum of the entropies of both classes
		public static int abg(miriRex.Image* Src) => BestSplit(HistogramCounts(Src), true);
		public static int abg(miriRex.Histogram* This) => BestSplit(HistogramCounts(This), true);

		// The middle of the first run of thresholds with the best score, among those that leave no class void
		static int BestSplit(double[] N, bool Kapur) {
			double Total = N.Sum(), Moment = N.Select((n, V) => n * V).Sum(), Information = N.Where(n => n > 0).Sum(n => n * Math.Log(n));
			double W0 = 0, M0 = 0, E0 = 0, Best = double.MinValue;
			int First = -1, Last = -1;
			for (int T = 1; T < N.Length; T++) {
				W0 += N[T - 1];
				M0 += N[T - 1] * (T - 1);
				if (N[T - 1] > 0) E0 += N[T - 1] * Math.Log(N[T - 1]);
				double W1 = Total - W0;
				if (W0 == 0 || W1 == 0) continue;
				double Score = Kapur ? Math.Log(W0) - E0 / W0 + Math.Log(W1) - (Information - E0) / W1 : W0 * W1 * Math.Pow(M0 / W0 - (Moment - M0) / W1, 2);
				if (Score > Best) {
					Best = Score;
					First = Last = T;
				} else if (Score == Best && Last == T - 1)
					Last = T;
			}
			return First < 0 ? Quantile(N, 50) : (First + Last) / 2;
		}

		// Histogram.IsodataThreshold: Ridler's, the threshold halfway of the mean levels below and above it, from the mid-range on
		public static int abh(miriRex.Image* Src) => Isodata(HistogramCounts(Src));
		public static int abh(miriRex.Histogram* This) => Isodata(HistogramCounts(This));

		static int Isodata(double[] N) {
			int Threshold = (Quantile(N, 0) + Quantile(N, 100) + 1) / 2;
			for (int Pass = 0; Pass < N.Length; Pass++) {
				double W0 = N.Take(Threshold).Sum(), W1 = N.Skip(Threshold).Sum();
				if (W0 == 0 || W1 == 0) break;
				double M0 = N.Take(Threshold).Select((n, V) => n * V).Sum() / W0, M1 = N.Select((n, V) => n * V).Skip(Threshold).Sum() / W1;
				int Next = (int)Math.Round((M0 + M1) / 2, MidpointRounding.AwayFromZero);
				if (Next == Threshold) break;
				Threshold = Next;
			}
			return Threshold;
		}

		// Histogram.GaussLowPass: three box passes
		public static void abi(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) =>
			FilterProfile(Src, Dst, V => BoxPass(BoxPass(BoxPass(V, FilterLength), FilterLength), FilterLength));

		// Histogram.BoxLowPass
		public static void abj(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) => FilterProfile(Src, Dst, V => BoxPass(V, FilterLength));

		// Histogram.GaussHighPass
		public static void abk(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) =>
			FilterProfile(Src, Dst, V => V.Zip(BoxPass(BoxPass(BoxPass(V, FilterLength), FilterLength), FilterLength), (A, B) => A - B).ToArray());

		// Histogram.BoxHighPass
		public static void abl(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) =>
			FilterProfile(Src, Dst, V => V.Zip(BoxPass(V, FilterLength), (A, B) => A - B).ToArray());

		// Histogram.Integrate
		public static void abm(miriRex.Profile* Src, miriRex.Profile* Dst) {
			int Sum = 0;
			FilterProfile(Src, Dst, V => V.Select(A => Sum += A).ToArray());
		}

		// Histogram.Derive: the next less the previous sample, the ends repeated
		public static void abn(miriRex.Profile* Src, miriRex.Profile* Dst) =>
			FilterProfile(Src, Dst, V => V.Select((A, i) => V[Math.Min(i + 1, V.Length - 1)] - V[Math.Max(i - 1, 0)]).ToArray());

		// Filters each color component of the samples of the Src window into as many samples of Dst
		static void FilterProfile(miriRex.Profile* Src, miriRex.Profile* Dst, Func<int[], int[]> Filter) {
			int Length = Src->Length, Components = ProfileComponents((miriRex.PixelTypes)Src->Type);
			var Out = new int[Components][];
			for (int c = 0; c < Components; c++)
				Out[c] = Filter(Enumerable.Range(0, Length).Select(i => *(int*)ProfileSample(Src, i, (uint)c)).ToArray());
			if (Dst->Length != Length || Dst->Type != Src->Type) ProfileSet(Dst, Length, (miriRex.PixelTypes)Src->Type, null, 0);
			for (int c = 0; c < Components; c++)
				for (int i = 0; i < Length; i++) *(int*)ProfileSample(Dst, i, (uint)c) = Out[c][i];
		}

		// The mean of Length samples around each, the ends repeated, from a running sum
		static int[] BoxPass(int[] V, int Length) {
			Length = Math.Max(1, Length);
			int Before = Length / 2, After = Length - 1 - Before;
			var Out = new int[V.Length];
			Func<int, int> At = i => V[Math.Max(0, Math.Min(V.Length - 1, i))];
			long Sum = 0;
			for (int i = -Before; i <= After && V.Length > 0; i++) Sum += At(i);
			for (int i = 0; i < V.Length; i++) {
				Out[i] = (int)Math.Round((double)Sum / Length, MidpointRounding.AwayFromZero);
				Sum += At(i + After + 1) - At(i - Before);
			}
			return Out;
		}

		// Histogram.Noise: Immerkaer's estimate, from the mean absolute response to a mask that cancels out plane shading; Large spaces its taps two pixels apart
		public static double abo(miriRex.Image* Src, bool Large) {
			int D = Large ? 2 : 1;
			double Sum = 0;
			for (int Y = D; Y < Src->Height - D; Y++)
				for (int X = D; X < Src->Width - D; X++) Sum += NoiseResponse(Src, X, Y, D);
			return Sum / Math.Max(1, (Src->Width - 2 * D) * (Src->Height - 2 * D));
		}

		// The local noise estimate at a pixel: sqrt(pi / 2) / 6 times the absolute response to the mask [1 -2 1; -2 4 -2; 1 -2 1]
		static double NoiseResponse(miriRex.Image* I, int X, int Y, int D) =>
			Math.Sqrt(Math.PI / 2) / 6 * Math.Abs(4 * GetGray(I, X, Y) - 2 * (GetGray(I, X - D, Y) + GetGray(I, X + D, Y) + GetGray(I, X, Y - D) + GetGray(I, X, Y + D))
				+ GetGray(I, X - D, Y - D) + GetGray(I, X + D, Y - D) + GetGray(I, X - D, Y + D) + GetGray(I, X + D, Y + D));

		// Histogram.ShowNoise: a gray image of the local estimates, 0 at the borders
		public static void abp(miriRex.Image* Src, miriRex.Image* Dst, bool Large) {
			int D = Large ? 2 : 1;
			afr(Dst, Src->Width, Src->Height, miriRex.PixelTypes.Gray, null, 0, 0);
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++)
					SetGray(Dst, X, Y, X >= D && Y >= D && X < Src->Width - D && Y < Src->Height - D ? NoiseResponse(Src, X, Y, D) : 0);
		}

		// Histogram.ShowSaturation: a color copy, blue where the gray is at most Dark, red where it is at least Light
		public static void abr(miriRex.Image* Src, miriRex.Image* Dst, int Dark, int Light) {
			if (Src != Dst) ConvertImage(Src, Dst, miriRex.PixelTypes.Rgb);
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++) {
					double V = GetGray(Src, X, Y);
					if (V <= Dark) SetColor(Dst, X, Y, 255, 0, 0, 255);
					else if (V >= Light) SetColor(Dst, X, Y, 0, 0, 255, 255);
				}
		}

		// The gray levels of two images of the same size, pixel by pixel
		static List<Tuple<double, double>> PixelPairs(miriRex.Image* Src, miriRex.Image* SrcB, string Function) {
			var Pairs = new List<Tuple<double, double>>();
			if (Src->Width != SrcB->Width || Src->Height != SrcB->Height)
				Raise(miriRex.ErrorCodes.IncompatibleSize, "Histogram::" + Function, "The images differ in size");
			else
				for (int Y = 0; Y < Src->Height; Y++)
					for (int X = 0; X < Src->Width; X++) Pairs.Add(Tuple.Create(GetGray(Src, X, Y), GetGray(SrcB, X, Y)));
			return Pairs;
		}

		// Histogram.CountDifferences
		public static int abs(miriRex.Image* Src, miriRex.Image* SrcB) => PixelPairs(Src, SrcB, "CountDifferences").Count(P => P.Item1 != P.Item2);

		// Histogram.SumAbsoluteDifferences: Average divides by the number of pixels
		public static double abt(miriRex.Image* Src, miriRex.Image* SrcB, bool Average) {
			var D = PixelPairs(Src, SrcB, "SumAbsoluteDifferences").Select(P => Math.Abs(P.Item1 - P.Item2)).ToList();
			return Average ? D.DefaultIfEmpty().Average() : D.Sum();
		}

		// Histogram.SumSquaredDifferences: RMS gives the root of the mean
		public static double abu(miriRex.Image* Src, miriRex.Image* SrcB, bool RMS) {
			var D = PixelPairs(Src, SrcB, "SumSquaredDifferences").Select(P => (P.Item1 - P.Item2) * (P.Item1 - P.Item2)).ToList();
			return RMS ? Math.Sqrt(D.DefaultIfEmpty().Average()) : D.Sum();
		}

		// Histogram.NormalizedCorrelation: Pearson's coefficient
		public static double abv(miriRex.Image* Src, miriRex.Image* SrcB) {
			var P = PixelPairs(Src, SrcB, "NormalizedCorrelation");
			if (P.Count == 0) return 0;
			double Ma = P.Average(Q => Q.Item1), Mb = P.Average(Q => Q.Item2);
			return P.Sum(Q => (Q.Item1 - Ma) * (Q.Item2 - Mb)) / Math.Sqrt(P.Sum(Q => (Q.Item1 - Ma) * (Q.Item1 - Ma)) * P.Sum(Q => (Q.Item2 - Mb) * (Q.Item2 - Mb)));
		}

		// Histogram.ShowDifferences: a color copy of Src, red where Src exceeds SrcB by more than Threshold, blue where it falls short by more;
		// the color grows with the difference, which Normalize stretches so that the largest gives full intensity
		public static void abx(miriRex.Image* Src, miriRex.Image* SrcB, miriRex.Image* Dst, int Threshold, bool Normalize) {
			var P = PixelPairs(Src, SrcB, "ShowDifferences");
			if (P.Count == 0) return;
			double Largest = Normalize ? P.Max(Q => Math.Abs(Q.Item1 - Q.Item2)) : 255;
			afr(Dst, Src->Width, Src->Height, miriRex.PixelTypes.Rgb, null, 0, 0);
			for (int i = 0; i < P.Count; i++) {
				double D = P[i].Item1 - P[i].Item2;
				int V = (int)Math.Min(255, Math.Abs(D) * 255 / Math.Max(1, Largest)), Gray = (int)Math.Max(0, Math.Min(255, P[i].Item1));
				if (D > Threshold) SetColor(Dst, i % Src->Width, i / Src->Width, 0, 0, V, 255);
				else if (D < -Threshold) SetColor(Dst, i % Src->Width, i / Src->Width, V, 0, 0, 255);
				else SetColor(Dst, i % Src->Width, i / Src->Width, Gray, Gray, Gray, 255);
			}
		}

		// Histogram.Plot: the bins of the window as bars from MinValue to MaxValue (0 to the largest bin when MaxValue is not above MinValue),
		// and the NumBins secondary bins Bin[] as lines in DotColor
		public static void aby(miriRex.Histogram* This, int X, int Y, int Width, int Height, bool Frame, int MinValue, int MaxValue, int* Bin, int NumBins) {
			int N = This->Base.Length;
			var Counts = HistogramCounts(This).Skip(This->Base.I).Take(N).ToArray();
			if (MaxValue <= MinValue) {
				MinValue = 0;
				MaxValue = (int)Math.Max(1, Counts.DefaultIfEmpty().Max());
			}
			if (Frame) Polyline(new[] { Device(X, Y), Device(X + Width, Y), Device(X + Width, Y + Height), Device(X, Y + Height), Device(X, Y) }, false, 0);
			var Bars = new List<PointF> { Device(X, Y + Height) };
			for (int i = 0; i < N; i++) {
				double Top = Y + Height - Height * Math.Max(0, Math.Min(1, (Counts[i] - MinValue) / (MaxValue - MinValue)));
				Bars.Add(Device(X + (double)Width * i / N, Top));
				Bars.Add(Device(X + (double)Width * (i + 1) / N, Top));
			}
			Bars.Add(Device(X + Width, Y + Height));
			Polyline(Bars.ToArray(), true, 0);
			Paint(G => {
				using (var Pen = new Pen(ToColor(DotColor), LineThickness))
					for (int k = 0; k < NumBins && N > 0; k++)
						G.DrawLine(Pen, Device(X + Width * (Bin[k] + 0.5) / N, Y), Device(X + Width * (Bin[k] + 0.5) / N, Y + Height));
			}, DotColor);
		}
	}
}
