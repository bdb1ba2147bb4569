using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace miriRexNET {
	static unsafe partial class Module1 {

		// Profile..ctor
		public static miriRex.Profile* ProfileConstruct(miriRex.Profile* This) {
			*This = default;
			return This;
		}

		// Profile.Release: frees the samples
		public static void ProfileStripRelease(miriRex.ProfileStrip* Strip) {
			// Steps back from the strip to the Profile that holds it. This holds only while the
			// strip sits 104 bytes into Profile.
			var P = (miriRex.Profile*)((byte*)Strip - 104);
			aon(&P->Components);
			FreeState(&Strip->State);
		}

		// Profile.Set: samples are ints, one per color component (three for Rgb, four for Rgba, else one)
		public static void ProfileSet(miriRex.Profile* This, int Length, miriRex.PixelTypes Type, int* Store, int Pitch) {
			// Four bytes per component, so an Rgb sample packs 12 bytes. A Pitch of zero or less
			// means packed.
			int Size = 4 * ProfileComponents(Type);
			if (Pitch <= 0) Pitch = Size;
			if (Store == null) {
				// The own store is reused when length and pitch match; otherwise it is freed and
				// allocated again.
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
			// StoreLength covers the store and Length the window. I = 0 makes the window cover it
			// all.
			This->StoreLength = This->Length = Length;
			This->I = 0;
		}

		public static void ProfileSet(miriRex.Profile* This, miriRex.Profile* Src, miriRex.PixelTypes Type) {
			// Undefined keeps the source type. Copying onto itself changes nothing, not even the
			// type.
			if (Type <= miriRex.PixelTypes.Undefined) Type = (miriRex.PixelTypes)Src->Type;
			if (Src == This) return;
			ProfileSet(This, Src->Length, Type, null, 0);
			// Extra destination components repeat the last source one. Int to Rgb puts the gray in
			// all three; Rgb to Int keeps red.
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
			// Pitch 0 means never set. The first append then makes an empty store, Int when the
			// type is Undefined.
			if (This->Pitch == 0) ProfileSet(This, 0, This->Type == (int)miriRex.PixelTypes.Undefined ? miriRex.PixelTypes.Int : (miriRex.PixelTypes)This->Type, null, 0);
			// Capacity counts only for an own store. A borrowed buffer has none, so the first
			// append copies its samples into a new own store.
			int Capacity = This->Components.Memory == null ? 0 : This->Capacity;
			if (This->StoreLength >= Capacity) {
				Capacity = Math.Max(16, 2 * Capacity);
				void* Memory = @new((uint)(Capacity * This->Pitch));
				// Copies from the store start, index -I, not from the window start.
				System.Buffer.MemoryCopy(ProfileSample(This, -This->I), Memory, Capacity * This->Pitch, This->StoreLength * This->Pitch);
				aon(&This->Components);
				This->Components.Memory = Memory;
				This->Buffer = (byte*)Memory + This->I * This->Pitch;
				This->Capacity = Capacity;
			}
			This->StoreLength++;
			// Appends go to the store end, and the window is stretched to reach it.
			This->Length = This->StoreLength - This->I;
			return ProfileSample(This, This->Length - 1);
		}

		// Profile.Window
		public static void ProfileWindow(miriRex.Profile* This) => ProfileWindow(This, 0, This->StoreLength);

		public static void ProfileWindow(miriRex.Profile* This, int I, int Length) {
			// Both ends are clamped to the store. StoreLength 100, I 90 and Length 20 give samples
			// 90 to 99, Length 10.
			int Start = Math.Max(0, Math.Min(I, This->StoreLength)), End = Math.Max(Start, Math.Min(I + Length, This->StoreLength));
			// Buffer moves by the distance from the old start, so it must change before I.
			This->Buffer = (byte*)This->Buffer + (Start - This->I) * This->Pitch;
			This->I = Start;
			This->Length = End - Start;
		}

		// Profile.HasWindow
		public static bool ProfileHasWindow(miriRex.Profile* This) => This->I != 0 || This->Length != This->StoreLength;

		// Profile.Sample: the sample at an index of the window, or one of its color components
		public static void* ProfileSample(miriRex.Profile* This, int I) => (byte*)This->Buffer + I * This->Pitch;
		/// <summary>
		/// Indices are relative to the window and unchecked. Component counts ints within the
		/// sample.
		/// </summary>
		public static void* ProfileSample(miriRex.Profile* This, int I, uint Component) => (int*)ProfileSample(This, I) + Component;

		// Profile.RowGet
		public static void ProfileRowGet(miriRex.Profile* This, int Y, miriRex.Image* Src) => ProfileRowAdd(This, Y, 1, Src, false);

		// Profile.ColumnGet
		public static void ProfileColumnGet(miriRex.Profile* This, int X, miriRex.Image* Src) => ProfileColumnAdd(This, X, 1, Src, false);

		// Profile.RowAdd: the sum (or mean) of Breadth rows from Y down
		public static void ProfileRowAdd(miriRex.Profile* This, int Y, int Breadth, miriRex.Image* Src, bool Average) =>
			Project(This, Src, Y, Breadth, true, V => Average ? V.Average() : V.Sum());

		// Profile.ColumnAdd
		public static void ProfileColumnAdd(miriRex.Profile* This, int X, int Breadth, miriRex.Image* Src, bool Average) =>
			Project(This, Src, X, Breadth, false, V => Average ? V.Average() : V.Sum());

		// Profile.RowVariance: the variance, or with RMS the standard deviation, across the rows
		public static void ProfileRowVariance(miriRex.Profile* This, int Y, int Breadth, miriRex.Image* Src, bool RMS) =>
			Project(This, Src, Y, Breadth, true, V => Spread(V, RMS));

		// Profile.ColumnVariance
		public static void ProfileColumnVariance(miriRex.Profile* This, int X, int Breadth, miriRex.Image* Src, bool RMS) =>
			Project(This, Src, X, Breadth, false, V => Spread(V, RMS));

		// Profile.RowMaximize
		public static void ProfileRowMaximize(miriRex.Profile* This, int Y, int Breadth, miriRex.Image* Src) => Project(This, Src, Y, Breadth, true, V => V.Max());
		// Profile.RowMinimize
		public static void ProfileRowMinimize(miriRex.Profile* This, int Y, int Breadth, miriRex.Image* Src) => Project(This, Src, Y, Breadth, true, V => V.Min());
		// Profile.RowRange
		public static void ProfileRowRange(miriRex.Profile* This, int Y, int Breadth, miriRex.Image* Src) => Project(This, Src, Y, Breadth, true, V => V.Max() - V.Min());
		// Profile.ColumnMaximize
		public static void ProfileColumnMaximize(miriRex.Profile* This, int X, int Breadth, miriRex.Image* Src) => Project(This, Src, X, Breadth, false, V => V.Max());
		// Profile.ColumnMinimize
		public static void ProfileColumnMinimize(miriRex.Profile* This, int X, int Breadth, miriRex.Image* Src) => Project(This, Src, X, Breadth, false, V => V.Min());
		// Profile.ColumnRange
		public static void ProfileColumnRange(miriRex.Profile* This, int X, int Breadth, miriRex.Image* Src) => Project(This, Src, X, Breadth, false, V => V.Max() - V.Min());

		static double Spread(double[] V, bool RMS) {
			// The population variance, divided by the count. {1, 3} gives 1, and 1 with RMS.
			double Mean = V.Average(), Variance = V.Sum(v => (v - Mean) * (v - Mean)) / V.Length;
			return RMS ? Math.Sqrt(Variance) : Variance;
		}

		// Samples a row (or column) band of Breadth lines from At, one sample per column (row), reducing each line across the band
		static void Project(miriRex.Profile* This, miriRex.Image* Src, int At, int Breadth, bool Rows, Func<double[], double> Reduce) {
			int Length = Rows ? Src->Width : Src->Height, Lines = Rows ? Src->Height : Src->Width;
			// Breadth is cut to the lines left from At, but kept at least 1. Height 100, At 95 and
			// Breadth 10 give 5.
			Breadth = Math.Max(1, Math.Min(Breadth, Lines - At));
			bool Color = IsColor(Src->Type);
			// Components are stored R, G, B, though GetColor returns B first.
			ProfileSet(This, Length, Color ? miriRex.PixelTypes.Rgb : miriRex.PixelTypes.Int, null, 0);
			var Values = new double[Breadth];
			for (int i = 0; i < Length; i++)
				for (int c = 0; c < (Color ? 3 : 1); c++) {
					for (int k = 0; k < Breadth; k++) {
						int X = Rows ? i : At + k, Y = Rows ? At + k : i;
						if (Color) {
							GetColor(Src, X, Y, out int B, out int G, out int R, out int A);
							Values[k] = c == 0 ? R : c == 1 ? G : B;
						} else
							Values[k] = GetGray(Src, X, Y);
					}
					*(int*)ProfileSample(This, i, (uint)c) = (int)Math.Round(Reduce(Values));
				}
			ProfileSetWindow(This, Src);
			if (Rows) This->YRow = At; else This->XCol = At;
			This->Breadth = Breadth;
			// IsSum marks a band of several lines. Draw and HitHandle then treat it as a box with
			// two edges.
			This->IsSum = Breadth > 1;
			// Draw, HitHandle and Drag act only on NHandle (rows) or WHandle (columns).
			This->Direction = (int)(Rows ? miriRex.DraggingHandles.NHandle : miriRex.DraggingHandles.WHandle);
		}

		// Profile.CurveGet: the gray values at the sites of the path
		public static void ProfileCurveGet(miriRex.Profile* This, miriRex.Path* Pathway, miriRex.Image* Src) {
			ProfileSet(This, Pathway->Length, miriRex.PixelTypes.Int, null, 0);
			short* Site = (short*)wb(Pathway);
			for (int i = 0; i < Pathway->Length; i++)
				*(int*)ProfileSample(This, i) = (int)Nearest(Src, Site[2 * i] + 0.5, Site[2 * i + 1] + 0.5);
			ProfileSetWindow(This, Src);
			This->Breadth = 1;
			This->IsSum = false;
			// AllHandle is neither rows nor columns, so Draw shows nothing for a curve.
			This->Direction = (int)miriRex.DraggingHandles.AllHandle;
		}

		// The samples of the window, first component
		static double[] ProfileValues(miriRex.Profile* This) {
			// Only the first component is read, red for color profiles.
			var Values = new double[This->Length];
			for (int i = 0; i < This->Length; i++) Values[i] = *(int*)ProfileSample(This, i);
			return Values;
		}

		static void SetProfileValues(miriRex.Profile* Dst, double[] Values) {
			ProfileSet(Dst, Values.Length, miriRex.PixelTypes.Int, null, 0);
			// Rounding puts fractional edge positions on the nearest index.
			for (int i = 0; i < Values.Length; i++) *(int*)ProfileSample(Dst, i) = (int)Math.Round(Values[i]);
		}

		// Profile.Quantile: Percent from 0 to 100
		public static int ProfileQuantile(miriRex.Profile* This, double Percent) {
			var Sorted = ProfileValues(This).OrderBy(v => v).ToArray();
			// The index is rounded and clamped, so Percent outside 0 to 100 gives an end sample.
			// Four samples at 50 take index round(1.5) = 2; an empty profile gives 0.
			return Sorted.Length == 0 ? 0 : (int)Sorted[(int)Math.Max(0, Math.Min(Sorted.Length - 1, Math.Round(Percent / 100 * (Sorted.Length - 1))))];
		}

		// Profile.Median
		public static int ProfileMedian(miriRex.Profile* This) => ProfileQuantile(This, 50);

		// Profile.Mean
		public static double ProfileMean(miriRex.Profile* This) => This->Length == 0 ? 0 : ProfileValues(This).Average();

		// Profile.TrimmedMean: the mean once Percent of the samples are discarded at each end
		public static double ProfileTrimmedMean(miriRex.Profile* This, double Percent) {
			var Sorted = ProfileValues(This).OrderBy(v => v).ToArray();
			// Cut truncates: ten samples at 15 drop one at each end and average eight. When
			// nothing would remain, the median is returned.
			int Cut = (int)(Sorted.Length * Percent / 100);
			return Sorted.Length - 2 * Cut <= 0 ? ProfileMedian(This) : Sorted.Skip(Cut).Take(Sorted.Length - 2 * Cut).Average();
		}

		// Profile.BoxLowPass: the same filter as the histogram's, as are the next ones
		public static void ProfileBoxLowPass(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) => abj(FilterLength, Src, Dst);
		// Profile.GaussLowPass
		public static void ProfileGaussLowPass(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) => abi(FilterLength, Src, Dst);
		// Profile.BoxHighPass
		public static void ProfileBoxHighPass(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) => abl(FilterLength, Src, Dst);
		// Profile.GaussHighPass
		public static void ProfileGaussHighPass(int FilterLength, miriRex.Profile* Src, miriRex.Profile* Dst) => abk(FilterLength, Src, Dst);
		// Profile.Integrate
		public static void ProfileIntegrate(miriRex.Profile* Src, miriRex.Profile* Dst) => abm(Src, Dst);
		// Profile.Derive
		public static void ProfileDerive(miriRex.Profile* Src, miriRex.Profile* Dst) => abn(Src, Dst);

		// Profile.EdgeDetect: the indices of the changes of at least MinimumStep, over stretches whose differences pass Noise, of the given polarity
		public static void ProfileEdgeDetect(miriRex.Profile* This, int MinimumStep, int Noise, miriRex.Polarities Polarity, miriRex.Profile* Dst) {
			var Values = ProfileValues(This);
			var Edges = new List<double>();
			for (int i = 0; i + 1 < Values.Length; ) {
				double D = Values[i + 1] - Values[i];
				int Sign = Math.Sign(D), End = i;
				// A step no larger than Noise belongs to no edge and advances i by one.
				if (Math.Abs(D) <= Noise) { i++; continue; }
				double Weight = 0, Moment = 0;
				// A run of same-sign steps above Noise makes one edge at the step-weighted mean of
				// the step midpoints. Values 0, 0, 10, 30, 30 with Noise 0 give 10 at 1.5 and 20
				// at 2.5, so 65 / 30 = 2.17, stored as 2.
				while (End + 1 < Values.Length && Math.Sign(Values[End + 1] - Values[End]) == Sign && Math.Abs(Values[End + 1] - Values[End]) > Noise) {
					double Step = Math.Abs(Values[End + 1] - Values[End]);
					Weight += Step;
					Moment += Step * (End + 0.5);
					End++;
				}
				var Found = Sign > 0 ? miriRex.Polarities.Raising : miriRex.Polarities.Falling;
				// The whole rise of the run, not one step, is compared to MinimumStep.
				if (Weight >= MinimumStep && (Polarity & Found) != 0) Edges.Add(Moment / Weight);
				// The next run starts from this run's last sample.
				i = End;
			}
			SetProfileValues(Dst, Edges.ToArray());
		}

		// Profile.LocalExtrema: the indices of the local maxima (Raising) and/or minima (Falling); a plateau counts once, at its middle
		public static void ProfileLocalExtrema(miriRex.Profile* This, miriRex.Polarities Polarity, miriRex.Profile* Dst) {
			var Values = ProfileValues(This);
			var Extrema = new List<double>();
			// The first and last samples lack a neighbour, so they never count.
			for (int i = 1; i + 1 < Values.Length; i++) {
				int End = i;
				while (End + 1 < Values.Length && Values[End + 1] == Values[i]) End++;
				// A plateau that reaches the last sample is no extremum.
				if (End + 1 >= Values.Length) break;
				bool Maximum = Values[i - 1] < Values[i] && Values[End + 1] < Values[i], Minimum = Values[i - 1] > Values[i] && Values[End + 1] > Values[i];
				// A plateau from 3 to 6 is reported at (3 + 6) / 2 = 4.
				if (Maximum && (Polarity & miriRex.Polarities.Raising) != 0 || Minimum && (Polarity & miriRex.Polarities.Falling) != 0)
					Extrema.Add((i + End) / 2);
				// The loop increment then moves past the plateau.
				i = End;
			}
			SetProfileValues(Dst, Extrema.ToArray());
		}

		// Lookup tables: one entry per 8-bit gray level, saturated to the output pixel type
		static void Lookup(miriRex.Profile* This, miriRex.PixelTypes Type, Func<int, double> Map) {
			ProfileSet(This, 256, Type, null, 0);
			// Gray clamps to 0..255, Gray16 to 0..65535, other types to the int range. Gain 2 at
			// level 200 gives 400, stored as 255 for Gray.
			double Max = Type == miriRex.PixelTypes.Gray16 ? 65535 : Type == miriRex.PixelTypes.Gray ? 255 : int.MaxValue;
			double Min = Type == miriRex.PixelTypes.Gray16 || Type == miriRex.PixelTypes.Gray ? 0 : int.MinValue;
			for (int i = 0; i < 256; i++) *(int*)ProfileSample(This, i) = (int)Math.Max(Min, Math.Min(Max, Math.Round(Map(i))));
		}

		// Profile.GainOffset
		public static void ProfileGainOffset(miriRex.Profile* This, double Gain, double Offset, miriRex.PixelTypes Type) => Lookup(This, Type, i => i * Gain + Offset);

		// Profile.Threshold
		public static void ProfileThreshold(miriRex.Profile* This, int Threshold, int Black, int White, miriRex.PixelTypes Type) =>
			Lookup(This, Type, i => i < Threshold ? Black : White);

		// Profile.BiThreshold
		public static void ProfileBiThreshold(miriRex.Profile* This, int Threshold, int Delta, int Black, int MidGray, int White, miriRex.PixelTypes Type) =>
			Lookup(This, Type, i => i < Threshold ? Black : i < Threshold + Delta ? MidGray : White);

		// Profile.Quantize: keeps the Resolution most significant bits
		public static void ProfileQuantize(miriRex.Profile* This, int Resolution, miriRex.PixelTypes Type) =>
			Lookup(This, Type, i => i >> (8 - Resolution) << (8 - Resolution));

		// Profile.Logarithm
		public static void ProfileLogarithm(miriRex.Profile* This, bool Inverse, miriRex.PixelTypes Type) =>
			Lookup(This, Type, i => Inverse ? Math.Pow(256, i / 255.0) - 1 : 255 * Math.Log(1 + i) / Math.Log(256));

		// Profile.Gamma
		public static void ProfileGamma(miriRex.Profile* This, double Exponent, miriRex.PixelTypes Type) => Lookup(This, Type, i => 255 * Math.Pow(i / 255.0, Exponent));

		// Profile.PseudoColor: dark to bright as blue, cyan, green, yellow, red (reversed when Inverse)
		public static void ProfilePseudoColor(miriRex.Profile* This, bool Inverse) {
			ProfileSet(This, 256, miriRex.PixelTypes.Rgb, null, 0);
			for (int i = 0; i < 256; i++) {
				// T runs 0 to 4 over four ramps. Step is capped at 3, so level 255 ends as pure
				// red and level 0 is pure blue.
				double T = (Inverse ? 255 - i : i) / 255.0 * 4;
				int Step = Math.Min(3, (int)T), Ramp = (int)Math.Round((T - Step) * 255);
				int* Sample = (int*)ProfileSample(This, i);
				Sample[0] = Step < 2 ? 0 : Step == 2 ? Ramp : 255;
				Sample[1] = Step == 0 ? Ramp : Step < 3 ? 255 : 255 - Ramp;
				Sample[2] = Step == 0 ? 255 : Step == 1 ? 255 - Ramp : 0;
			}
		}

		// Profile.Plot: the samples as a polyline in the rectangle, between MinValue and MaxValue (the sample range when equal), with a mark at each given index
		public static void ProfilePlot(miriRex.Profile* This, int X, int Y, int Width, int Height, bool Frame, int MinValue, int MaxValue, int* Sample, int NumSamples) =>
			Plot(ProfileValues(This), X, Y, Width, Height, Frame, MinValue, MaxValue, Sample, NumSamples);

		internal static void Plot(double[] Values, int X, int Y, int Width, int Height, bool Frame, double MinValue, double MaxValue, int* Sample, int NumSamples) {
			if (MinValue == MaxValue && Values.Length > 0) {
				MinValue = Values.Min();
				// A flat profile gets a range of 1, so the scale never divides by zero.
				MaxValue = Math.Max(MinValue + 1, Values.Max());
			}
			if (Frame) Box(X, Y, Width, Height);
			// The first sample sits at X and the last at X + Width. Marks use the same spacing, so
			// a mark lands on its sample.
			double Dx = Values.Length > 1 ? (double)Width / (Values.Length - 1) : 0;
			// Y grows downward, so MinValue lands on the bottom edge and MaxValue on the top.
			Func<double, double> Ordinate = v => Y + Height - (v - MinValue) * Height / (MaxValue - MinValue);
			if (Values.Length > 1)
				Polyline(Values.Select((v, i) => Device(X + i * Dx, Ordinate(v))).ToArray(), false, 0);
			for (int k = 0; k < NumSamples && Sample != null; k++)
				Line(X + Sample[k] * Dx, Y, X + Sample[k] * Dx, Y + Height, 0);
		}

		// Profile.Read
		public static void ProfileRead(miriRex.Profile* This, char* PathName) => ReadProfile(This, new string(PathName));
		public static void ProfileRead(miriRex.Profile* This, sbyte* PathName) => ReadProfile(This, new string(PathName));

		// Profile.Write
		public static void ProfileWrite(miriRex.Profile* This, char* PathName) => WriteProfile(This, new string(PathName));
		public static void ProfileWrite(miriRex.Profile* This, sbyte* PathName) => WriteProfile(This, new string(PathName));

		// The profile file: a "Profile type length" line, then one line per sample with its components
		static void WriteProfile(miriRex.Profile* This, string PathName) {
			var Text = new StringBuilder();
			int Components = ProfileComponents((miriRex.PixelTypes)This->Type);
			// The type is written as its number, and ReadProfile casts it back.
			Text.AppendLine("Profile " + This->Type + " " + This->Length);
			for (int i = 0; i < This->Length; i++)
				Text.AppendLine(string.Join(" ", Enumerable.Range(0, Components).Select(c => *(int*)ProfileSample(This, i, (uint)c))));
			try {
				File.WriteAllText(PathName, Text.ToString());
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Profile::Write", "Cannot write the file " + PathName);
			}
		}

		static void ReadProfile(miriRex.Profile* This, string PathName) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "Profile::Read", "Cannot open the file " + PathName);
				return;
			}
			var Lines = File.ReadAllLines(PathName);
			var Head = Lines.Length > 0 ? Lines[0].Split(' ') : new string[0];
			if (Head.Length != 3 || Head[0] != "Profile" || Lines.Length < 1 + int.Parse(Head[2])) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Profile::Read", "Not a profile file " + PathName);
				return;
			}
			ProfileSet(This, int.Parse(Head[2]), (miriRex.PixelTypes)int.Parse(Head[1]), null, 0);
			for (int i = 0; i < This->Length; i++) {
				var Values = Lines[1 + i].Split(' ');
				// Each line fills as many components as it holds.
				for (int c = 0; c < Values.Length; c++) *(int*)ProfileSample(This, i, (uint)c) = int.Parse(Values[c]);
			}
		}

		// Profile.SetWindow: the image area the profile is drawn over
		public static void ProfileSetWindow(miriRex.Profile* This, miriRex.Image* Src) {
			This->X = Src->X;
			This->Y = Src->Y;
			This->Width = Src->Width;
			This->Height = Src->Height;
		}

		// The band a row or column profile samples: Breadth lines from its row (column), across the image area
		static void ProfileBand(miriRex.Profile* This, out double X0, out double Y0, out double X1, out double Y1) {
			bool Rows = This->Direction == (int)miriRex.DraggingHandles.NHandle;
			// Coordinates run from 0 in the image area, and a band is at least one line wide.
			X0 = Rows ? 0 : This->XCol; X1 = Rows ? This->Width : This->XCol + Math.Max(1, This->Breadth);
			Y0 = Rows ? This->YRow : 0; Y1 = Rows ? This->YRow + Math.Max(1, This->Breadth) : This->Height;
		}

		// Profile.Draw: a line (or a band when thick) along the sampled row or column
		public static void ProfileDraw(miriRex.Profile* This, bool Handles) {
			if (This->Direction != (int)miriRex.DraggingHandles.NHandle && This->Direction != (int)miriRex.DraggingHandles.WHandle) return;
			ProfileBand(This, out double X0, out double Y0, out double X1, out double Y1);
			bool Rows = This->Direction == (int)miriRex.DraggingHandles.NHandle;
			// A single line is drawn through the pixel centres.
			if (This->IsSum) Box(X0, Y0, X1 - X0, Y1 - Y0);
			else if (Rows) Line(X0, Y0 + 0.5, X1, Y0 + 0.5, 0);
			else Line(X0 + 0.5, Y0, X0 + 0.5, Y1, 0);
			if (Handles)
				if (Rows) Handle((X0 + X1) / 2, Y0, false, HandleSize);
				else Handle(X0, (Y0 + Y1) / 2, false, HandleSize);
		}

		// Profile.HitHandle: NHandle (WHandle) on the first line of a row (column) band, SHandle (EHandle) on the last one of a thick band, AllHandle inside
		public static miriRex.DraggingHandles ProfileHitHandle(miriRex.Profile* This, int CursorX, int CursorY) {
			ProfileBand(This, out double X0, out double Y0, out double X1, out double Y1);
			double X = ToImageX(CursorX), Y = ToImageY(CursorY), Reach = HandleSize / Zoom;
			bool Rows = This->Direction == (int)miriRex.DraggingHandles.NHandle, Columns = This->Direction == (int)miriRex.DraggingHandles.WHandle;
			var Hit = miriRex.DraggingHandles.NoHandle;
			double Along = Rows ? X : Y, Across = Rows ? Y : X, From = Rows ? Y0 : X0, To = Rows ? Y1 : X1;
			// The cursor must lie along the band's length. The nearer edge wins, and ties go to
			// the first line.
			if ((Rows || Columns) && Along >= (Rows ? X0 : Y0) && Along <= (Rows ? X1 : Y1)) {
				// A single-line band has no last edge to hit.
				double First = Math.Abs(Across - From), Last = This->IsSum ? Math.Abs(Across - To) : double.MaxValue;
				if (Math.Min(First, Last) <= Reach)
					Hit = First <= Last ? (Rows ? miriRex.DraggingHandles.NHandle : miriRex.DraggingHandles.WHandle) : (Rows ? miriRex.DraggingHandles.SHandle : miriRex.DraggingHandles.EHandle);
				else if (This->IsSum && Across > From && Across < To)
					Hit = miriRex.DraggingHandles.AllHandle;
			}
			This->Handle = (int)Hit;
			// Kept on every hit, so an AllHandle drag keeps the band where it was grabbed. The
			// field is static, so all profiles share it.
			ProfileGrab = Rows ? Y - Y0 : X - X0;
			return Hit;
		}

		static double ProfileGrab;                                                // the cursor offset from the band start at the last hit

		// Profile.Drag: moves the band, or its first or last line, within the image area
		public static void ProfileDrag(miriRex.Profile* This, int CursorX, int CursorY) {
			bool Rows = This->Direction == (int)miriRex.DraggingHandles.NHandle;
			int Extent = Rows ? This->Height : This->Width, At = Rows ? This->YRow : This->XCol, Breadth = Math.Max(1, This->Breadth);
			int C = (int)Math.Round(Rows ? ToImageY(CursorY) : ToImageX(CursorX)), End = At + Breadth;
			switch ((miriRex.DraggingHandles)This->Handle) {
				case miriRex.DraggingHandles.NHandle: case miriRex.DraggingHandles.WHandle:
					// On a thick band the first line moves while the last stays put, and it cannot
					// pass the last.
					At = This->IsSum ? Math.Min(C, End - 1) : C;
					if (This->IsSum) Breadth = End - At;
					break;
				case miriRex.DraggingHandles.SHandle: case miriRex.DraggingHandles.EHandle:
					Breadth = Math.Max(1, C - At);
					break;
				case miriRex.DraggingHandles.AllHandle:
					At = (int)Math.Round(C - ProfileGrab);
					break;
				default:
					return;
			}
			// The start stays inside the image area, and the band is cut to the lines left after
			// it.
			At = Math.Max(0, Math.Min(Extent - 1, At));
			This->Breadth = Math.Min(Breadth, Extent - At);
			if (Rows) This->YRow = At; else This->XCol = At;
		}

		static int ProfileComponents(miriRex.PixelTypes Type) => Type == miriRex.PixelTypes.Rgb ? 3 : Type == miriRex.PixelTypes.Rgba ? 4 : 1;

		// The value at an index of a profile, as a gray level or a 0xRRGGBB color
		internal static int ProfileEntry(miriRex.Profile* P, int I) {
			int* At = (int*)ProfileSample(P, I);
			// 255, 128, 0 packs to 0xFF8000. Alpha is left out.
			return ProfileComponents((miriRex.PixelTypes)P->Type) == 1 ? *At : At[0] << 16 | At[1] << 8 | At[2];
		}
	}
}
