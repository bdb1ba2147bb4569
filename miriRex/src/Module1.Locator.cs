using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Locator.TemplateImage, Locator.MaskImage, Locator.SearchMaskImage
		public static void ImageCopy(miriRex.Image* Src, miriRex.Image* Dst, miriRex.PixelTypes Type) {
			if (Src->Type == (int)miriRex.PixelTypes.Undefined) {
				Raise(miriRex.ErrorCodes.VoidObject, "Locator::Image", "The locator holds no such image");
				return;
			}
			ConvertImage(Src, Dst, Type);
		}

		// Locator.Clear
		public static void LocatorClear(miriRex.Locator* This) {
			State<LocatorModel>(&This->State).Locations.Clear();
			This->NumLocations = 0;
			This->LocationIndex = -1;
		}

		// Locator..ctor
		public static miriRex.Locator* LocatorConstruct(miriRex.Locator* This) {
			*This = default;
			This->MaxLocations = 1;
			This->LocationIndex = -1;
			This->MaxDepths = 8;
			This->MaxAreaDepths = This->MaxEdgesDepths = 1;
			This->Symmetry = 1;
			This->MinScore = 0.5;
			This->MinScale = This->MaxScale = 1;
			This->MaxOverlap = 0.2;
			return This;
		}

		// Locator.Corners: the template rectangle at the pose of the location
		public static void LocatorCorners(miriRex.Locator* This, int LocationIndex, miriRex.Poly* Outline) {
			var M = State<LocatorModel>(&This->State);
			aor(Outline);
			foreach (var P in LocatorOutline(M, M.Locations[LocationIndex], 1)) aos(Outline, P.X, P.Y);
			Outline->Closed = true;
		}

		// Locator.Release
		public static void LocatorDestruct(miriRex.Locator* This) {
			aon(&This->Template.Store);
			aon(&This->Mask.Store);
			aon(&This->SearchMaskImage.Store);
			FreeState(&This->State);
		}

		// Locator.Draw: the outline and center of each location scoring MinScore or more, at a level Depth of the pyramid
		public static void LocatorDraw(miriRex.Locator* This, bool Scores, double MinScore, int Depth) => LocatorDraw(This, Scores, false, MinScore, Depth);

		public static void LocatorDraw(miriRex.Locator* This, bool Scores, bool Contrasts, double MinScore, int Depth) {
			var M = State<LocatorModel>(&This->State);
			double F = 1.0 / (1 << Math.Max(0, Depth));
			foreach (var L in M.Locations) {
				if (L.Score < MinScore) continue;
				Polyline(LocatorOutline(M, L, F).ConvertAll(P => Device(P.X, P.Y)).ToArray(), true, 0);
				Cross(L.X * F, L.Y * F, 2 * HandleSize);
				string Label = (Scores ? L.Score.ToString("0.000", CultureInfo.InvariantCulture) : "")
					+ (Scores && Contrasts ? " " : "") + (Contrasts ? L.Contrast.ToString("0.0", CultureInfo.InvariantCulture) : "");
				if (Label != "") DrawText(L.X * F, L.Y * F, Label);
			}
		}

		// Locator.DrawModel: the template box where it was trained, and the edge points of the model
		public static void LocatorDrawModel(miriRex.Locator* This) {
			var M = State<LocatorModel>(&This->State);
			if (M.Levels.Count == 0) return;
			Box(M.TrainX - M.Width / 2.0, M.TrainY - M.Height / 2.0, M.Width, M.Height);
			var E = M.Levels[0];
			for (int i = 0; i < E.EU.Length; i++) Dot(M.TrainX + E.EU[i], M.TrainY + E.EV[i], 1);
		}

		// Locator.EdgePoints: the edge points of the model at the pose of the location
		public static void LocatorEdgePoints(miriRex.Locator* This, int LocationIndex, miriRex.Path* Dst) {
			var M = State<LocatorModel>(&This->State);
			var L = M.Locations[LocationIndex];
			var E = M.Levels[0];
			uo(Dst);
			for (int i = 0; i < E.EU.Length; i++) {
				var P = LocatorMap(L, E.EU[i], E.EV[i]);
				up(Dst, (int)Math.Floor(P.X), (int)Math.Floor(P.Y));
			}
		}

		// Locator.Find: a coarse to fine search over shift, angle and scale, by normalized correlation or by edge directions
		public static void LocatorFind(miriRex.Locator* This, miriRex.Image* Src) {
			var M = State<LocatorModel>(&This->State);
			LocatorClear(This);
			if (M.Levels.Count == 0) {
				Raise(miriRex.ErrorCodes.VoidObject, "Locator::Find", "The locator is not trained");
				return;
			}
			bool Edges = This->Edges;
			int Depths = Math.Max(1, Math.Min(This->MaxDepths, Edges ? This->MaxEdgesDepths : This->MaxAreaDepths));
			int Stop = Math.Max(0, Math.Min(This->StopDepth, Depths - 1));
			var Pyramid = new List<GrayPlane> { ToGrayPlane(Src) };
			for (int k = 1; k < Depths; k++) Pyramid.Add(HalvePlane(Pyramid[k - 1]));
			var Gradients = new List<GrayPlane[]>();
			foreach (var G in Pyramid) Gradients.Add(Edges ? SobelPlanes(G) : null);
			GrayPlane Allowed = This->SearchMaskImage.Type == (int)miriRex.PixelTypes.Undefined ? null : ToGrayPlane(&This->SearchMaskImage);

			double Period = 2 * Math.PI / Math.Max(1, This->Symmetry);
			double A0 = Math.Min(This->MinAngle, This->MaxAngle) * AngleUnit, A1 = Math.Max(This->MinAngle, This->MaxAngle) * AngleUnit;
			if (A1 - A0 >= Period) { A0 = -Period / 2; A1 = Period / 2; }
			double S0 = Math.Min(This->MinScale, This->MaxScale), S1 = Math.Max(This->MinScale, This->MaxScale);
			if (S0 <= 0) S0 = S1 = 1;

			// Exhaustive search at the top level, keeping the local maxima above a lowered threshold
			int Top = Depths - 1;
			var Level = M.Levels[Top];
			var Picture = Pyramid[Top];
			double Threshold = Depths > 1 ? 0.7 * This->MinScore : This->MinScore;
			double Step = 1 / Level.Radius, Cx = M.Width / 2.0 / (1 << Top), Cy = M.Height / 2.0 / (1 << Top);
			int NA = A1 > A0 ? (int)Math.Ceiling((A1 - A0) / Step) + 1 : 1, NS = S1 > S0 ? (int)Math.Ceiling((S1 - S0) / Step) + 1 : 1;
			int NX = Picture.W - Level.W + 1, NY = Picture.H - Level.H + 1;
			var Found = new List<LocatorLocation>();
			if (NX > 0 && NY > 0) {
				var Map = new LocatorLocation[NX * NY];
				for (int j = 0; j < NY; j++)
					for (int i = 0; i < NX; i++) {
						var Best = new LocatorLocation { X = Cx + i, Y = Cy + j, Score = -1 };
						if (Allowed == null || Allowed.At((Cx + i) * (1 << Top), (Cy + j) * (1 << Top)) >= 128)
							for (int a = 0; a < NA; a++)
								for (int s = 0; s < NS; s++) {
									var L = Best;
									L.Angle = NA == 1 ? (A0 + A1) / 2 : A0 + (A1 - A0) * a / (NA - 1);
									L.Scale = NS == 1 ? (S0 + S1) / 2 : S0 + (S1 - S0) * s / (NS - 1);
									L.Score = LocatorScore(Level, Picture, Gradients[Top], L, out L.Contrast);
									if (L.Score > Best.Score) Best = L;
								}
						Map[j * NX + i] = Best;
					}
				for (int j = 0; j < NY; j++)
					for (int i = 0; i < NX; i++) {
						var L = Map[j * NX + i];
						bool Peak = L.Score >= Threshold;
						for (int dj = -1; dj <= 1 && Peak; dj++)
							for (int di = -1; di <= 1 && Peak; di++)
								if (i + di >= 0 && j + dj >= 0 && i + di < NX && j + dj < NY && (di != 0 || dj != 0))
									Peak = Map[(j + dj) * NX + i + di].Score < L.Score || (Map[(j + dj) * NX + i + di].Score == L.Score && dj * NX + di > 0);
						if (Peak) Found.Add(L);
					}
			}
			Found.Sort((P, Q) => Q.Score.CompareTo(P.Score));
			if (Found.Count > 2 * This->MaxLocations + 8) Found.RemoveRange(2 * This->MaxLocations + 8, Found.Count - 2 * This->MaxLocations - 8);

			// Refinement down the pyramid: steps of one pixel, one angle and one scale step around each candidate, while they improve it
			for (int k = Top - 1; k >= Stop; k--) {
				Level = M.Levels[k];
				Step = 1 / Level.Radius;
				Threshold = k > Stop ? 0.7 * This->MinScore : This->MinScore;
				var Refined = new List<LocatorLocation>();
				foreach (var Parent in Found) {
					var C = new LocatorLocation { X = 2 * Parent.X, Y = 2 * Parent.Y, Angle = Parent.Angle, Scale = Parent.Scale, Score = -1 };
					var Best = C;
					do {
						C = Best;
						for (int dy = -1; dy <= 1; dy++)
							for (int dx = -1; dx <= 1; dx++)
								for (int da = -1; da <= 1; da++)
									for (int ds = -1; ds <= 1; ds++) {
										if ((da != 0 && A1 == A0) || (ds != 0 && S1 == S0)) continue;
										var L = new LocatorLocation {
											X = C.X + dx, Y = C.Y + dy,
											Angle = Math.Max(A0, Math.Min(A1, C.Angle + da * Step)), Scale = Math.Max(S0, Math.Min(S1, C.Scale + ds * Step))
										};
										L.Score = LocatorScore(Level, Pyramid[k], Gradients[k], L, out L.Contrast);
										if (L.Score > Best.Score) Best = L;
									}
					} while (Best.Score > C.Score);
					if (Best.Score >= Threshold) Refined.Add(Best);
				}
				Found = Refined;
			}

			// Sub-pixel position and angle by parabolic interpolation, then the instances that pass, without overlaps
			Level = M.Levels[Stop];
			Step = 1 / Level.Radius;
			var Kept = new List<LocatorLocation>();
			for (int n = 0; n < Found.Count; n++) {
				var L = Found[n];
				double Dx = LocatorPeak(L, Level, Pyramid[Stop], Gradients[Stop], 1, 0, 0);
				double Dy = LocatorPeak(L, Level, Pyramid[Stop], Gradients[Stop], 0, 1, 0);
				double Da = A1 > A0 ? LocatorPeak(L, Level, Pyramid[Stop], Gradients[Stop], 0, 0, Step) : 0;
				L.X = (L.X + Dx) * (1 << Stop);
				L.Y = (L.Y + Dy) * (1 << Stop);
				L.Angle += Da * Step;
				L.Angle -= Period * Math.Round(L.Angle / Period);
				L.Score = Math.Max(0, Math.Min(1, L.Score));
				if (L.Score < This->MinScore || L.Contrast < This->MinContrast) continue;
				if (Allowed != null && Allowed.At(L.X, L.Y) < 128) continue;
				if (Kept.Exists(K => LocatorOverlap(M, K, L) > This->MaxOverlap)) continue;
				Kept.Add(L);
			}
			Kept.Sort((P, Q) => Q.Score.CompareTo(P.Score));
			if (Kept.Count > This->MaxLocations) Kept.RemoveRange(This->MaxLocations, Kept.Count - This->MaxLocations);
			M.Locations.AddRange(Kept);
			This->NumLocations = Kept.Count;
		}

		// Locator.HitHandle: the location whose outline holds the cursor
		public static miriRex.DraggingHandles LocatorHitHandle(miriRex.Locator* This, int CursorX, int CursorY) {
			var M = State<LocatorModel>(&This->State);
			double X = ToImageX(CursorX), Y = ToImageY(CursorY);
			This->Handle = (int)miriRex.DraggingHandles.NoHandle;
			This->LocationIndex = -1;
			for (int i = 0; i < M.Locations.Count; i++) {
				var L = M.Locations[i];
				double C = Math.Cos(L.Angle) / L.Scale, S = Math.Sin(L.Angle) / L.Scale, Dx = X - L.X, Dy = Y - L.Y;
				if (Math.Abs(C * Dx + S * Dy) <= M.Width / 2.0 && Math.Abs(-S * Dx + C * Dy) <= M.Height / 2.0) {
					This->Handle = (int)miriRex.DraggingHandles.AllHandle;
					This->LocationIndex = i;
					break;
				}
			}
			return (miriRex.DraggingHandles)This->Handle;
		}

		// Locator.MaskImage
		public static miriRex.Image* LocatorMask(miriRex.Locator* This) => &This->Mask;

		// Locator.Read
		public static void LocatorRead(miriRex.Locator* This, char* PathName) => ReadLocator(This, new string(PathName));
		public static void LocatorRead(miriRex.Locator* This, sbyte* PathName) => ReadLocator(This, new string(PathName));

		// Locator.Register: Dst(p) = Src(pose(p)), the location brought back to where the template was trained
		public static void LocatorRegister(miriRex.Locator* This, int LocationIndex, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) {
			var M = State<LocatorModel>(&This->State);
			var L = M.Locations[LocationIndex];
			afr(Dst, Src->Width, Src->Height, (miriRex.PixelTypes)Src->Type, null, 0, 0);
			for (int Y = 0; Y < Dst->Height; Y++)
				for (int X = 0; X < Dst->Width; X++) {
					var P = LocatorMap(L, X + 0.5 - M.TrainX, Y + 0.5 - M.TrainY);
					if (IsColor(Src->Type)) {
						int Xi = (int)Math.Floor(P.X), Yi = (int)Math.Floor(P.Y);
						if (Xi >= 0 && Yi >= 0 && Xi < Src->Width && Yi < Src->Height) {
							GetColor(Src, Xi, Yi, out int B, out int G, out int R, out int A);
							SetColor(Dst, X, Y, B, G, R, A);
						} else
							SetColor(Dst, X, Y, 0, 0, 0, 0);
					} else
						SetGray(Dst, X, Y, Interpolate ? Bilinear(Src, P.X - 0.5, P.Y - 0.5) : Nearest(Src, P.X, P.Y));
				}
		}

		// Locator.SearchMask: none, the whole image is searched
		public static void LocatorSearchMask(miriRex.Locator* This) {
			aon(&This->SearchMaskImage.Store);
			This->SearchMaskImage = default;
		}

		// The template centers are sought where the mask is not zero
		public static void LocatorSearchMask(miriRex.Locator* This, miriRex.Image* Mask) => ConvertImage(Mask, &This->SearchMaskImage, miriRex.PixelTypes.Gray);

		// The region gives the mask over the window of Src, in window coordinates if SrcWindow, else in image coordinates
		public static void LocatorSearchMask(miriRex.Locator* This, miriRex.Region* Mask, miriRex.Image* Src, bool SrcWindow) =>
			RegionToMask(Mask, Src, SrcWindow, &This->SearchMaskImage);

		// Locator.SearchMaskImage
		public static miriRex.Image* LocatorSearchMaskImage(miriRex.Locator* This) => &This->SearchMaskImage;

		// Locator.TemplateImage
		public static miriRex.Image* LocatorTemplate(miriRex.Locator* This) => &This->Template;

		// Locator.Train: the window of Src, within its inscribed disk when Disk
		public static void LocatorTrain(miriRex.Locator* This, miriRex.Image* Src, bool Disk) {
			ConvertImage(Src, &This->Template, miriRex.PixelTypes.Gray);
			afr(&This->Mask, Src->Width, Src->Height, miriRex.PixelTypes.Gray, null, 0, 0);
			double R = Math.Min(Src->Width, Src->Height) / 2.0, Xc = Src->Width / 2.0, Yc = Src->Height / 2.0;
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++)
					SetGray(&This->Mask, X, Y, !Disk || (X + 0.5 - Xc) * (X + 0.5 - Xc) + (Y + 0.5 - Yc) * (Y + 0.5 - Yc) <= R * R ? 255 : 0);
			LocatorModelBuild(This, Src->X + Src->Width / 2.0, Src->Y + Src->Height / 2.0, false);
		}

		// The bounding box of the region within the window of Src, the region as the mask
		public static void LocatorTrain(miriRex.Locator* This, miriRex.Region* Mask, miriRex.Image* Src, bool SrcWindow) {
			var Full = new miriRex.Image();
			RegionToMask(Mask, Src, SrcWindow, &Full);
			int X0 = int.MaxValue, Y0 = int.MaxValue, X1 = -1, Y1 = -1;
			for (int Y = 0; Y < Full.Height; Y++)
				for (int X = 0; X < Full.Width; X++)
					if (*afv(&Full, X, Y) != 0) {
						X0 = Math.Min(X0, X); Y0 = Math.Min(Y0, Y); X1 = Math.Max(X1, X); Y1 = Math.Max(Y1, Y);
					}
			if (X1 < 0) {
				aon(&Full.Store);
				Raise(miriRex.ErrorCodes.VoidObject, "Locator::Train", "The region holds no pixel of the image");
				return;
			}
			var Window = *Src;
			afs(&Window, Src->X + X0, Src->Y + Y0, X1 - X0 + 1, Y1 - Y0 + 1);
			ConvertImage(&Window, &This->Template, miriRex.PixelTypes.Gray);
			afs(&Full, X0, Y0, X1 - X0 + 1, Y1 - Y0 + 1);
			ConvertImage(&Full, &This->Mask, miriRex.PixelTypes.Gray);
			aon(&Full.Store);
			LocatorModelBuild(This, X0 + (X1 - X0 + 1) / 2.0, Y0 + (Y1 - Y0 + 1) / 2.0, false);
		}

		// The window of Src, with a mask of the same size; EdgeMask: the mask selects the edge points only
		public static void LocatorTrain(miriRex.Locator* This, miriRex.Image* Mask, miriRex.Image* Src, bool EdgeMask) {
			if (Mask->Width != Src->Width || Mask->Height != Src->Height) {
				Raise(miriRex.ErrorCodes.IncompatibleSize, "Locator::Train", "The mask and the image differ in size");
				return;
			}
			ConvertImage(Src, &This->Template, miriRex.PixelTypes.Gray);
			ConvertImage(Mask, &This->Mask, miriRex.PixelTypes.Gray);
			LocatorModelBuild(This, Src->X + Src->Width / 2.0, Src->Y + Src->Height / 2.0, EdgeMask);
		}

		// Locator.Write
		public static void LocatorWrite(miriRex.Locator* This, char* PathName) => WriteLocator(This, new string(PathName));
		public static void LocatorWrite(miriRex.Locator* This, sbyte* PathName) => WriteLocator(This, new string(PathName));

		// The pose of the location at Index found by the last LocatorFind: the template center where it was trained, then its position, angle (radians) and scale
		internal static void LocatorPose(miriRex.Locator* This, int Index, out double TrainX, out double TrainY, out double X, out double Y, out double Angle, out double Scale) {
			var M = State<LocatorModel>(&This->State);
			var L = M.Locations[Index];
			TrainX = M.TrainX; TrainY = M.TrainY;
			X = L.X; Y = L.Y; Angle = L.Angle; Scale = L.Scale;
		}

		// The engine's state of a locator: the model, one level per step of the pyramid, and the last locations
		class LocatorModel {
			public double TrainX, TrainY;                                           // the template center where it was trained
			public int Width, Height;
			public bool EdgeMask;
			public List<LocatorLevel> Levels = new List<LocatorLevel>();
			public List<LocatorLocation> Locations = new List<LocatorLocation>();
		}

		// The area points (offsets from the center, gray level) and edge points (offsets, unit gradient) of a level
		class LocatorLevel {
			public int W, H;
			public float[] DU, DV, T, EU, EV, GX, GY;
			public double Mean, Deviation, Radius;
		}

		// An instance: center, angle in radians, scale, score and contrast (deviation of the gray levels under the template)
		struct LocatorLocation {
			public double X, Y, Angle, Scale, Score, Contrast;
		}

		// A gray image in floats
		class GrayPlane {
			public int W, H;
			public float[] P;
			// Bilinear between pixel centers, at X, Y where pixel i spans [i, i+1); outside is 0
			public float At(double X, double Y) {
				X -= 0.5; Y -= 0.5;
				if (X < -0.5 || Y < -0.5 || X > W - 0.5 || Y > H - 0.5) return 0;
				X = Math.Max(0, Math.Min(W - 1, X)); Y = Math.Max(0, Math.Min(H - 1, Y));
				int X0 = (int)X, Y0 = (int)Y, X1 = Math.Min(X0 + 1, W - 1), Y1 = Math.Min(Y0 + 1, H - 1);
				float Fx = (float)(X - X0), Fy = (float)(Y - Y0);
				return (P[Y0 * W + X0] * (1 - Fx) + P[Y0 * W + X1] * Fx) * (1 - Fy) + (P[Y1 * W + X0] * (1 - Fx) + P[Y1 * W + X1] * Fx) * Fy;
			}
		}

		static GrayPlane ToGrayPlane(miriRex.Image* I) {
			var R = new GrayPlane { W = I->Width, H = I->Height, P = new float[I->Width * I->Height] };
			for (int Y = 0; Y < R.H; Y++)
				for (int X = 0; X < R.W; X++) R.P[Y * R.W + X] = (float)GetGray(I, X, Y);
			return R;
		}

		// Half the resolution, each pixel the mean of four
		static GrayPlane HalvePlane(GrayPlane A) {
			var R = new GrayPlane { W = A.W / 2, H = A.H / 2 };
			R.P = new float[R.W * R.H];
			for (int Y = 0; Y < R.H; Y++)
				for (int X = 0; X < R.W; X++)
					R.P[Y * R.W + X] = (A.P[2 * Y * A.W + 2 * X] + A.P[2 * Y * A.W + 2 * X + 1] + A.P[(2 * Y + 1) * A.W + 2 * X] + A.P[(2 * Y + 1) * A.W + 2 * X + 1]) / 4;
			return R;
		}

		// The Sobel gradient, in gray levels per pixel; zero on the border
		static GrayPlane[] SobelPlanes(GrayPlane A) {
			var G = new[] { new GrayPlane { W = A.W, H = A.H, P = new float[A.P.Length] }, new GrayPlane { W = A.W, H = A.H, P = new float[A.P.Length] } };
			for (int Y = 1; Y < A.H - 1; Y++)
				for (int X = 1; X < A.W - 1; X++) {
					int i = Y * A.W + X;
					G[0].P[i] = (A.P[i - A.W + 1] + 2 * A.P[i + 1] + A.P[i + A.W + 1] - A.P[i - A.W - 1] - 2 * A.P[i - 1] - A.P[i + A.W - 1]) / 8;
					G[1].P[i] = (A.P[i + A.W - 1] + 2 * A.P[i + A.W] + A.P[i + A.W + 1] - A.P[i - A.W - 1] - 2 * A.P[i - A.W] - A.P[i - A.W + 1]) / 8;
				}
			return G;
		}

		// Builds the model levels from the template and mask images, down to 4 pixels, and the depths each mode can use
		static void LocatorModelBuild(miriRex.Locator* This, double TrainX, double TrainY, bool EdgeMask) {
			var M = State<LocatorModel>(&This->State);
			LocatorClear(This);
			M.TrainX = TrainX; M.TrainY = TrainY; M.EdgeMask = EdgeMask;
			M.Width = This->Template.Width; M.Height = This->Template.Height;
			M.Levels.Clear();
			GrayPlane T = ToGrayPlane(&This->Template), K = ToGrayPlane(&This->Mask);
			This->MaxAreaDepths = This->MaxEdgesDepths = 1;
			bool EdgesDeep = true;
			for (int k = 0; k == 0 || Math.Min(T.W, T.H) >= 4; k++) {
				double Cx = M.Width / 2.0 / (1 << k), Cy = M.Height / 2.0 / (1 << k);
				var L = new LocatorLevel { W = T.W, H = T.H };
				List<float> DU = new List<float>(), DV = new List<float>(), TV = new List<float>();
				List<float> EU = new List<float>(), EV = new List<float>(), GX = new List<float>(), GY = new List<float>();
				var G = SobelPlanes(T);
				float Largest = 0;
				for (int i = 0; i < T.P.Length; i++) Largest = Math.Max(Largest, PlaneMagnitude(G, i));
				double Minimum = Math.Max(4, 0.25 * Largest), Sum = 0, Sum2 = 0;
				for (int Y = 0; Y < T.H; Y++)
					for (int X = 0; X < T.W; X++) {
						int i = Y * T.W + X;
						bool In = K.P[i] >= 128;
						float U = (float)(X + 0.5 - Cx), V = (float)(Y + 0.5 - Cy), Gm = PlaneMagnitude(G, i);
						L.Radius = Math.Max(L.Radius, Math.Sqrt(U * U + V * V));
						if (In || EdgeMask) {
							DU.Add(U); DV.Add(V); TV.Add(T.P[i]);
							Sum += T.P[i]; Sum2 += T.P[i] * T.P[i];
						}
						if (!In || Gm < Minimum) continue;
						int Sx = (int)Math.Round(G[0].P[i] / Gm), Sy = (int)Math.Round(G[1].P[i] / Gm);
						int Fore = Math.Max(0, Math.Min(T.P.Length - 1, i + Sy * T.W + Sx)), Back = Math.Max(0, Math.Min(T.P.Length - 1, i - Sy * T.W - Sx));
						if (Gm < PlaneMagnitude(G, Fore) || Gm < PlaneMagnitude(G, Back)) continue;   // not a maximum across the edge
						EU.Add(U); EV.Add(V); GX.Add(G[0].P[i] / Gm); GY.Add(G[1].P[i] / Gm);
					}
				L.DU = DU.ToArray(); L.DV = DV.ToArray(); L.T = TV.ToArray();
				L.EU = EU.ToArray(); L.EV = EV.ToArray(); L.GX = GX.ToArray(); L.GY = GY.ToArray();
				L.Mean = DU.Count == 0 ? 0 : Sum / DU.Count;
				L.Deviation = DU.Count == 0 ? 0 : Math.Sqrt(Math.Max(0, Sum2 / DU.Count - L.Mean * L.Mean));
				L.Radius = Math.Max(1, L.Radius);
				M.Levels.Add(L);
				if (k > 0 && Math.Min(T.W, T.H) >= 8) This->MaxAreaDepths = k + 1;
				EdgesDeep &= EU.Count >= 12;
				if (k > 0 && Math.Min(T.W, T.H) >= 8 && EdgesDeep) This->MaxEdgesDepths = k + 1;
				T = HalvePlane(T);
				K = HalvePlane(K);
			}
		}

		static float PlaneMagnitude(GrayPlane[] G, int i) => (float)Math.Sqrt(G[0].P[i] * G[0].P[i] + G[1].P[i] * G[1].P[i]);

		// The score of a pose at a level: normalized correlation of the area points, or mean cosine between edge directions
		static double LocatorScore(LocatorLevel M, GrayPlane Picture, GrayPlane[] Gradient, LocatorLocation L, out double Contrast) {
			double C = Math.Cos(L.Angle), S = Math.Sin(L.Angle), Cs = C * L.Scale, Ss = S * L.Scale;
			double Si = 0, Sii = 0, Sit = 0;
			int N = M.DU.Length;
			for (int i = 0; i < N; i++) {
				double V = Picture.At(L.X + Cs * M.DU[i] - Ss * M.DV[i], L.Y + Ss * M.DU[i] + Cs * M.DV[i]);
				Si += V; Sii += V * V; Sit += V * M.T[i];
			}
			double Mean = N == 0 ? 0 : Si / N, Variance = N == 0 ? 0 : Math.Max(0, Sii / N - Mean * Mean);
			Contrast = Math.Sqrt(Variance);
			if (Gradient == null)
				return Contrast > 0 && M.Deviation > 0 ? (Sit / N - Mean * M.Mean) / (Contrast * M.Deviation) : 0;
			double Sum = 0;
			for (int i = 0; i < M.EU.Length; i++) {
				int X = (int)Math.Floor(L.X + Cs * M.EU[i] - Ss * M.EV[i]), Y = (int)Math.Floor(L.Y + Ss * M.EU[i] + Cs * M.EV[i]);
				if (X < 0 || Y < 0 || X >= Picture.W || Y >= Picture.H) continue;
				int j = Y * Picture.W + X;
				float Gx = Gradient[0].P[j], Gy = Gradient[1].P[j], Gm = PlaneMagnitude(Gradient, j);
				if (Gm >= 1) Sum += ((C * M.GX[i] - S * M.GY[i]) * Gx + (S * M.GX[i] + C * M.GY[i]) * Gy) / Gm;
			}
			return M.EU.Length == 0 ? 0 : Sum / M.EU.Length;
		}

		// The offset of the score peak along a shift (Dx, Dy) or an angle step, from a parabola through three scores
		static double LocatorPeak(LocatorLocation L, LocatorLevel M, GrayPlane Picture, GrayPlane[] Gradient, double Dx, double Dy, double Da) {
			var Lo = L; var Hi = L;
			Lo.X -= Dx; Lo.Y -= Dy; Lo.Angle -= Da;
			Hi.X += Dx; Hi.Y += Dy; Hi.Angle += Da;
			double A = LocatorScore(M, Picture, Gradient, Lo, out double C0), B = LocatorScore(M, Picture, Gradient, Hi, out double C1);
			double Curvature = A - 2 * L.Score + B;
			return Curvature < 0 ? Math.Max(-0.5, Math.Min(0.5, (A - B) / (2 * Curvature))) : 0;
		}

		// A template offset (U, V) placed at the pose of a location
		static PointD LocatorMap(LocatorLocation L, double U, double V) {
			double C = Math.Cos(L.Angle) * L.Scale, S = Math.Sin(L.Angle) * L.Scale;
			return new PointD(L.X + C * U - S * V, L.Y + S * U + C * V);
		}

		// The corners of the template at the pose of a location, scaled by F
		static List<PointD> LocatorOutline(LocatorModel M, LocatorLocation L, double F) {
			var Corners = new List<PointD>();
			foreach (var P in new[] { new PointD(-1, -1), new PointD(1, -1), new PointD(1, 1), new PointD(-1, 1) }) {
				var Q = LocatorMap(L, P.X * M.Width / 2, P.Y * M.Height / 2);
				Corners.Add(new PointD(Q.X * F, Q.Y * F));
			}
			return Corners;
		}

		// The part of the template box of A that the box of B covers, rotations ignored
		static double LocatorOverlap(LocatorModel M, LocatorLocation A, LocatorLocation B) {
			double W = M.Width * Math.Min(A.Scale, B.Scale), H = M.Height * Math.Min(A.Scale, B.Scale);
			return Math.Max(0, W - Math.Abs(A.X - B.X)) * Math.Max(0, H - Math.Abs(A.Y - B.Y)) / (W * H);
		}

		// A gray mask the size of the window of Src, 255 on the runs of the region
		static void RegionToMask(miriRex.Region* Mask, miriRex.Image* Src, bool SrcWindow, miriRex.Image* Dst) {
			afr(Dst, Src->Width, Src->Height, miriRex.PixelTypes.Gray, null, 0, 0);
			for (int Y = 0; Y < Dst->Height; Y++)
				for (int X = 0; X < Dst->Width; X++) *afv(Dst, X, Y) = 0;
			int Dx = SrcWindow ? 0 : -Src->X, Dy = SrcWindow ? 0 : -Src->Y;
			foreach (var R in RegionRuns(Mask)) {
				int Y = R.Y + Dy;
				if (Y < 0 || Y >= Dst->Height) continue;
				for (int X = Math.Max(0, R.X0 + Dx); X < Math.Min(Dst->Width, R.X1 + Dx); X++) *afv(Dst, X, Y) = 255;
			}
		}

		// A locator model file: a header, the search parameters, the training pose, then the template, mask and search mask
		static void WriteLocator(miriRex.Locator* This, string PathName) {
			try {
				using (var W = new BinaryWriter(File.Create(PathName))) {
					W.Write("miriRex Locator 1");
					WriteLocator(This, W);
				}
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Locator::Write", "Cannot write the file " + PathName);
			}
		}

		static void WriteLocator(miriRex.Locator* This, BinaryWriter W) {
			var M = State<LocatorModel>(&This->State);
			foreach (int V in new[] { This->MaxLocations, This->MaxDepths, This->StopDepth, This->Symmetry }) W.Write(V);
			W.Write(This->Edges);
			foreach (double V in new[] { This->MinScore, This->MinContrast, This->MinAngle, This->MaxAngle, This->MinScale, This->MaxScale, This->MaxOverlap, M.TrainX, M.TrainY }) W.Write(V);
			W.Write(M.EdgeMask);
			WriteGrayImage(W, &This->Template);
			WriteGrayImage(W, &This->Mask);
			WriteGrayImage(W, &This->SearchMaskImage);
		}

		static void ReadLocator(miriRex.Locator* This, string PathName) {
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "Locator::Read", "Cannot open the file " + PathName);
				return;
			}
			try {
				using (var R = new BinaryReader(File.OpenRead(PathName))) {
					if (R.ReadString() != "miriRex Locator 1") throw new InvalidDataException();
					ReadLocator(This, R);
				}
			}
			catch (Exception E) when (E is IOException || E is InvalidDataException) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Locator::Read", "Not a locator model file " + PathName);
			}
		}

		static void ReadLocator(miriRex.Locator* This, BinaryReader R) {
			This->MaxLocations = R.ReadInt32(); This->MaxDepths = R.ReadInt32(); This->StopDepth = R.ReadInt32(); This->Symmetry = R.ReadInt32();
			This->Edges = R.ReadBoolean();
			This->MinScore = R.ReadDouble(); This->MinContrast = R.ReadDouble(); This->MinAngle = R.ReadDouble(); This->MaxAngle = R.ReadDouble();
			This->MinScale = R.ReadDouble(); This->MaxScale = R.ReadDouble(); This->MaxOverlap = R.ReadDouble();
			double TrainX = R.ReadDouble(), TrainY = R.ReadDouble();
			bool EdgeMask = R.ReadBoolean();
			ReadGrayImage(R, &This->Template);
			ReadGrayImage(R, &This->Mask);
			ReadGrayImage(R, &This->SearchMaskImage);
			if (This->Template.Type == (int)miriRex.PixelTypes.Undefined) State<LocatorModel>(&This->State).Levels.Clear();
			else LocatorModelBuild(This, TrainX, TrainY, EdgeMask);
		}

		// A gray image as its width, height and rows of bytes; an empty image as 0, 0
		static void WriteGrayImage(BinaryWriter W, miriRex.Image* I) {
			W.Write(I->Type == (int)miriRex.PixelTypes.Undefined ? 0 : I->Width);
			W.Write(I->Type == (int)miriRex.PixelTypes.Undefined ? 0 : I->Height);
			for (int Y = 0; Y < (I->Type == (int)miriRex.PixelTypes.Undefined ? 0 : I->Height); Y++)
				for (int X = 0; X < I->Width; X++) W.Write((byte)Math.Max(0, Math.Min(255, GetGray(I, X, Y))));
		}

		static void ReadGrayImage(BinaryReader R, miriRex.Image* I) {
			int Width = R.ReadInt32(), Height = R.ReadInt32();
			aon(&I->Store);
			*I = default;
			if (Width == 0 || Height == 0) return;
			afr(I, Width, Height, miriRex.PixelTypes.Gray, null, 0, 0);
			for (int Y = 0; Y < Height; Y++)
				for (int X = 0; X < Width; X++) *afv(I, X, Y) = R.ReadByte();
		}
	}
}
