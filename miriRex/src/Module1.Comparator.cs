using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Comparator.AlignerSearchRange: for the aligner at AlignerIndex, or all of them (-1)
		public static void AlignerSearchRange(miriRex.Comparator* This, double MinAngle, double MaxAngle, double MinScale, double MaxScale) {
			foreach (var A in SelectedAligners(This)) {
				var L = (miriRex.Locator*)A.Locator;
				L->MinAngle = MinAngle; L->MaxAngle = MaxAngle;
				L->MinScale = MinScale; L->MaxScale = MaxScale;
			}
		}

		// The search window is the training window widened by the shift allowances
		public static void AlignerSearchRange(miriRex.Comparator* This, int MinX, int MinY, int MaxX, int MaxY, double MinAngle, double MaxAngle, double MinScale, double MaxScale) {
			AlignerSearchRange(This, MinAngle, MaxAngle, MinScale, MaxScale);
			// The search window starts from the training window, shifted by MinX, MinY and grown
			// by the spans. Train (100, 100, 40, 40) with MinX -10 and MaxX 10 gives X 90 and
			// width 60.
			foreach (var A in SelectedAligners(This))
				A.Search = ClipToReference(This, new Rectangle(A.Train.X + MinX, A.Train.Y + MinY, A.Train.Width + MaxX - MinX, A.Train.Height + MaxY - MinY));
		}

		// Comparator.Differences: Dst gets by how much each inspected pixel of Src is out of its bounds, 0 elsewhere
		public static void Differences(miriRex.Comparator* This, miriRex.Image* Src, miriRex.Image* Dst) {
			if (!SameSizeAsReference(This, Src, "Comparator::Differences")) return;
			afr(Dst, Src->Width, Src->Height, miriRex.PixelTypes.Gray, null, 0, 0);
			var Inspected = InspectedPixels(This);
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++)
					*afv(Dst, X, Y) = (byte)Math.Min(255, Inspected[Y * Src->Width + X] ? Math.Abs(Deviation(This, Src, X, Y)) : 0);
			This->Mode = (int)ComparatorModes.Inspected;
		}

		// Dark and Light count the inspected pixels by how far they fall below their low bound, or above their high bound (bin 0: not so)
		public static void Differences(miriRex.Comparator* This, miriRex.Image* Src, miriRex.Histogram* Dark, miriRex.Histogram* Light) {
			if (!SameSizeAsReference(This, Src, "Comparator::Differences")) return;
			foreach (var H in new[] { Dark, Light }) {
				ProfileSet(&H->Base, 256, miriRex.PixelTypes.Int, null, 0);
				for (int i = 0; i < 256; i++) *(int*)ProfileSample(&H->Base, i) = 0;
			}
			var Inspected = InspectedPixels(This);
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++) {
					if (!Inspected[Y * Src->Width + X]) continue;
					// Deviations are clamped to -255..255 so they fit the 256 bins. Each inspected
					// pixel counts once in each histogram: an in tolerance pixel lands in bin 0 of
					// both, and a dark one in bin 0 of Light.
					int D = Math.Max(-255, Math.Min(255, Deviation(This, Src, X, Y)));
					(*(int*)ProfileSample(&Dark->Base, Math.Max(0, -D)))++;
					(*(int*)ProfileSample(&Light->Base, Math.Max(0, D)))++;
				}
			This->Mode = (int)ComparatorModes.Inspected;
		}

		// The connected groups of out of tolerance pixels, of MinimumArea to MaximumArea pixels, become the blobs of Defects
		public static void Differences(miriRex.Comparator* This, miriRex.Image* Src, miriRex.Blobs* Defects, int MinimumArea, int MaximumArea) {
			if (!SameSizeAsReference(This, Src, "Comparator::Differences")) return;
			var Inspected = InspectedPixels(This);
			var Runs = new List<Run>();
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++)
					if (Inspected[Y * Src->Width + X] && Deviation(This, Src, X, Y) != 0) Runs.Add(new Run(Y, X, X + 1));
			var Region = new miriRex.Region();
			SetRuns(&Region, Runs);
			Runs = new List<Run>(RegionRuns(&Region));
			// The region is local, so its window state is freed here.
			FreeState(&Region.Window);
			ank(Defects);
			// All runs get the same label 0, so the groups depend only on how the runs touch.
			foreach (var Group in Connect(Runs, Runs.Select(R => 0).ToList(), true)) {
				var Defect = Group.Select(i => Runs[i]).ToList();
				// The area is the sum of run lengths, and both area limits are inclusive.
				int Area = Defect.Sum(R => R.X1 - R.X0);
				if (Area >= MinimumArea && Area <= MaximumArea) AppendRuns(Defects, Defect, Defects->DefaultClass);
			}
			This->Mode = (int)ComparatorModes.Inspected;
		}

		// Comparator.DragROI: the ROI that HitROI found follows the cursor; a training window takes its search window along
		public static void DragROI(miriRex.Comparator* This, int CursorX, int CursorY) {
			var S = ComparatorState(This);
			// The handle and type are the static fields set by the latest HitROI, so a drag works
			// only after a hit.
			if (@internal == miriRex.DraggingHandles.NoHandle || taskGroup == miriRex.ROITypes.NoType) return;
			var R = HitRectangle(This, taskGroup, taskGroup == miriRex.ROITypes.Detect ? This->DetectorIndex : This->AlignerIndex);
			var Window = RectangleWindow(This, R);
			fe = @internal;
			age(&Window, CursorX, CursorY);
			var Moved = new Rectangle(Window.X, Window.Y, Window.Width, Window.Height);
			if (taskGroup == miriRex.ROITypes.Detect) {
				S.Detectors[This->DetectorIndex].Window = Moved;
				return;
			}
			var A = S.Aligners[This->AlignerIndex];
			if (taskGroup == miriRex.ROITypes.Train) {
				// Moving the whole training window carries its search window by the same offset;
				// resizing it does not.
				if (@internal == miriRex.DraggingHandles.AllHandle) A.Search.Offset(Moved.X - A.Train.X, Moved.Y - A.Train.Y);
				A.Train = Moved;
				// The search window is grown to keep holding the training window, then clipped to
				// the reference.
				A.Search = ClipToReference(This, System.Drawing.Rectangle.Union(A.Search, Moved));
			} else
				A.Search = System.Drawing.Rectangle.Union(Moved, A.Train);
			This->Mode = (int)ComparatorModes.EditingAligners;                     // the aligners are to be trained again
		}

		// Comparator.DrawROI: the training, search or inspection windows (as flags), a don't care window crossed
		public static void DrawROI(miriRex.Comparator* This, miriRex.ROITypes Type, bool Handles) {
			var S = ComparatorState(This);
			var Boxes = new List<Rectangle>();
			foreach (var A in S.Aligners) {
				if ((Type & miriRex.ROITypes.Train) != 0) Boxes.Add(A.Train);
				if ((Type & miriRex.ROITypes.Search) != 0) Boxes.Add(A.Search);
			}
			if ((Type & miriRex.ROITypes.Detect) != 0)
				foreach (var D in S.Detectors) {
					Boxes.Add(D.Window);
					if (!D.DontCare) continue;
					Line(D.Window.Left, D.Window.Top, D.Window.Right, D.Window.Bottom, 0);
					Line(D.Window.Right, D.Window.Top, D.Window.Left, D.Window.Bottom, 0);
				}
			foreach (var B in Boxes) {
				var Window = RectangleWindow(This, B);
				agc(&Window, Handles);
			}
		}

		// Comparator.Aligner
		public static miriRex.Locator* get_Aligner(miriRex.Comparator* This) {
			var S = ComparatorState(This);
			if (This->AlignerIndex < 0 || This->AlignerIndex >= S.Aligners.Count) {
				Raise(miriRex.ErrorCodes.OutOfRange, "Comparator::Aligner", "No aligner of that index");
				return null;
			}
			return (miriRex.Locator*)S.Aligners[This->AlignerIndex].Locator;
		}

		// Comparator.Clip
		public static miriRex.Region* get_Clip(miriRex.Comparator* This) => &This->Clip;

		// Comparator.HitROI: a handle of an enabled ROI under the cursor, else the ROI that holds it (the latest detector first)
		public static miriRex.DraggingHandles HitROI(miriRex.Comparator* This, int CursorX, int CursorY, int EnabledTypes) {
			var S = ComparatorState(This);
			@internal = miriRex.DraggingHandles.NoHandle;
			taskGroup = miriRex.ROITypes.NoType;
			int Index = -1;
			foreach (var Type in new[] { miriRex.ROITypes.Train, miriRex.ROITypes.Search, miriRex.ROITypes.Detect }) {
				if ((EnabledTypes & (int)Type) == 0) continue;
				int Count = Type == miriRex.ROITypes.Detect ? S.Detectors.Count : S.Aligners.Count;
				for (int i = Count - 1; i >= 0; i--) {
					var Window = RectangleWindow(This, HitRectangle(This, Type, i));
					var H = (miriRex.DraggingHandles)agd(&Window, CursorX, CursorY);
					if (H == miriRex.DraggingHandles.NoHandle) continue;
					// The first hit is kept unless it grabs the whole ROI and a later one grabs a
					// handle. So training windows come before search windows, which come before
					// detectors, the highest index first.
					if (Index < 0 || (H != miriRex.DraggingHandles.AllHandle && @internal == miriRex.DraggingHandles.AllHandle)) {
						@internal = H; taskGroup = Type; Index = i;
					}
				}
			}
			if (Index < 0) return miriRex.DraggingHandles.NoHandle;
			var Hit = RectangleWindow(This, HitRectangle(This, taskGroup, Index));
			agd(&Hit, CursorX, CursorY);                                            // keeps the cursor offset for DragROI
			if (taskGroup == miriRex.ROITypes.Detect) This->DetectorIndex = Index;
			else This->AlignerIndex = Index;
			return @internal;
		}

		// Comparator.ROIHandle
		public static miriRex.DraggingHandles @internal;

		// Comparator.Align: each aligner is sought in its search window, the model fitted to where they are found, and Src
		// resampled onto the reference; Clip keeps the pixels that fall within Src
		public static void miriRex_Comparator__Align(miriRex.Comparator* This, miriRex.Image* Src, miriRex.Image* Dst) {
			var S = ComparatorState(This);
			if (This->Reference.Type == (int)miriRex.PixelTypes.Undefined) {
				Raise(miriRex.ErrorCodes.VoidObject, "Comparator::Align", "No reference image");
				return;
			}
			// Edits set the mode below Trained, so the next Align trains again.
			if (This->Mode < (int)ComparatorModes.Trained) TrainAligners(This);
			var From = new List<PointD>();
			var To = new List<PointD>();
			var Poses = new List<double[]>();
			foreach (var A in S.Aligners) {
				var L = (miriRex.Locator*)A.Locator;
				var Window = *Src;
				if (!afs(&Window, Src->X + A.Search.X, Src->Y + A.Search.Y, A.Search.Width, A.Search.Height)) continue;
				LocatorFind(L, &Window);
				if (L->NumLocations == 0) continue;
				var M = State<LocatorModel>(&L->State);
				int Count = S.Aligners.Count == 1 ? L->NumLocations : 1;           // every instance of a single aligner, else the best
				for (int i = 0; i < Count; i++) {
					var P = M.Locations[i];
					Poses.Add(new[] { M.TrainX, M.TrainY, P.X + Window.X - Src->X, P.Y + Window.Y - Src->Y, P.Angle, P.Scale });
				}
				From.Add(new PointD(M.TrainX, M.TrainY));
				// This takes the first pose added for this aligner, its best location, so an
				// aligner adds one point to the fit however many instances it added to Poses.
				To.Add(new PointD(Poses[Poses.Count - Count][2], Poses[Poses.Count - Count][3]));
			}
			// The error is raised, but the move is still fitted from the aligners that were found.
			if (From.Count < S.Aligners.Count)
				Raise(miriRex.ErrorCodes.CannotPerform, "Comparator::Align", "An aligner was not found");
			// One transform per instance of a single aligner, else the one that fits all the aligners
			S.Moves.Clear();
			if (S.Aligners.Count == 1)
				foreach (var P in Poses) S.Moves.Add(PoseTransform(S.Model, P));
			else if (From.Count > 0)
				S.Moves.Add(FitTransform(S.Model, From, To));
			// The identity move stands in when no aligner was found, so Dst is still resampled.
			if (S.Moves.Count == 0) S.Moves.Add(new double[] { 1, 0, 0, 0, 1, 0 });
			// InstanceIndex is clamped into the moves at hand.
			var T = S.Moves[Math.Max(0, Math.Min(This->InstanceIndex, S.Moves.Count - 1))];

			int W = This->Reference.Width, H = This->Reference.Height;
			afr(Dst, W, H, miriRex.PixelTypes.Gray, null, 0, 0);
			var Runs = new List<Run>();
			for (int Y = 0; Y < H; Y++)
				for (int X = 0; X < W; X++) {
					// Each reference pixel is mapped at its center (X + 0.5, Y + 0.5), and 0.5 is
					// taken off again before sampling. With the identity move, pixel 0 maps to U =
					// 0.5 and samples Src at exactly 0. A pixel counts as valid while its center
					// lands within 0..Width by 0..Height of Src.
					double U = T[0] * (X + 0.5) + T[1] * (Y + 0.5) + T[2], V = T[3] * (X + 0.5) + T[4] * (Y + 0.5) + T[5];
					bool Valid = U >= 0 && V >= 0 && U <= Src->Width && V <= Src->Height;
					SetGray(Dst, X, Y, Valid ? Bilinear(Src, U - 0.5, V - 0.5) : 0);
					if (Valid) Runs.Add(new Run(Y, X, X + 1));
				}
			SetRuns(&This->Clip, Runs);
			var Inspected = InspectedPixels(This);
			This->Overrun = false;
			// Overrun is set when some pixel of an inspection window, outside every don't care
			// window, fell outside Src after the move.
			for (int i = 0; i < W * H; i++) This->Overrun |= !Inspected[i] && InDetectors(S, i % W, i / W);
			// Normalizing comes after Clip and the inspected pixels are known, since only those
			// pixels are used and changed.
			if (This->Normalize) NormalizeGrays(This, Dst, Inspected);
			This->Mode = (int)ComparatorModes.Aligned;
		}

		// Comparator..ctor
		public static miriRex.Comparator* miriRex_Comparator__ctor(miriRex.Comparator* This) {
			*This = default;
			ResetRanges(This);
			return This;
		}

		// Comparator.DrawDifferences: the out of tolerance pixels of the realigned image, in DotColor
		public static void miriRex_Comparator__DrawDifferences(miriRex.Comparator* This, miriRex.Image* Src) {
			if (!SameSizeAsReference(This, Src, "Comparator::DrawDifferences")) return;
			var Inspected = InspectedPixels(This);
			var Pixels = new List<RectangleF>();
			for (int Y = 0; Y < Src->Height; Y++)
				for (int X = 0; X < Src->Width; X++)
					if (Inspected[Y * Src->Width + X] && Deviation(This, Src, X, Y) != 0) {
						var P = Device(X, Y);
						// Each pixel is drawn at least one device pixel wide, however small the
						// zoom.
						Pixels.Add(new RectangleF(P.X, P.Y, (float)Math.Max(1, Zoom), (float)Math.Max(1, Zoom)));
					}
			// Painting is skipped when no pixel is out of tolerance.
			if (Pixels.Count > 0)
				Paint(G => {
					using (var B = new SolidBrush(ToColor(DotColor))) G.FillRectangles(B, Pixels.ToArray());
				}, DotColor);
		}

		// Comparator.Release
		public static void miriRex_Comparator__dtor(miriRex.Comparator* This) {
			FreeAligners(This);
			aon(&This->Reference.Store);
			aon(&This->LowBound.Store);
			aon(&This->HighBound.Store);
			ajc(&This->Clip.Window);
			FreeState(&This->State);
		}

		// Comparator.EndTolerancing: the bounds are the mean plus or minus SigmaFactor deviations (Soft), or the range
		// widened SigmaFactor times about its middle
		public static void miriRex_Comparator__EndTolerancing(miriRex.Comparator* This, double SigmaFactor) {
			var S = ComparatorState(This);
			if (This->NumAccumulated == 0 || S.Count == null) {
				Raise(miriRex.ErrorCodes.CannotPerform, "Comparator::EndTolerancing", "No image was accumulated");
				return;
			}
			int W = This->Reference.Width;
			for (int i = 0; i < S.Count.Length; i++) {
				int N = S.Count[i];
				// A pixel that no Clip ever held keeps the bounds it had.
				if (N == 0) continue;
				double Middle = S.Soft ? S.Sum[i] / N : (S.Minimum[i] + S.Maximum[i]) / 2;
				// The variance is taken as the mean square less the squared mean, floored at 0
				// against rounding. For samples 100 and 110 the mean is 105. Soft with factor 3
				// gives a deviation of 5 and bounds 90..120. The range with factor 2 gives
				// 95..115.
				double Half = SigmaFactor * (S.Soft ? Math.Sqrt(Math.Max(0, S.Sum2[i] / N - Middle * Middle)) : (S.Maximum[i] - S.Minimum[i]) / 2);
				SetGray(&This->LowBound, i % W, i / W, Math.Floor(Middle - Half));
				SetGray(&This->HighBound, i % W, i / W, Math.Ceiling(Middle + Half));
			}
			// Dropping Count closes the session. Another NextTolerancing or EndTolerancing needs a
			// new StartTolerancing.
			S.Count = null;
		}

		// Comparator.NextTolerancing: the pixels of a realigned image, within the Clip of the last alignment
		public static void miriRex_Comparator__NextTolerancing(miriRex.Comparator* This, miriRex.Image* Src) {
			var S = ComparatorState(This);
			if (S.Count == null) {
				Raise(miriRex.ErrorCodes.CannotPerform, "Comparator::NextTolerancing", "StartTolerancing was not called");
				return;
			}
			if (!SameSizeAsReference(This, Src, "Comparator::NextTolerancing")) return;
			int W = Src->Width;
			foreach (var R in RegionRuns(&This->Clip))
				for (int X = R.X0; X < R.X1; X++) {
					int i = R.Y * W + X;
					double V = GetGray(Src, X, R.Y);
					// The first sample sets the minimum and maximum, since the arrays start at 0.
					S.Minimum[i] = S.Count[i] == 0 ? V : Math.Min(S.Minimum[i], V);
					S.Maximum[i] = S.Count[i] == 0 ? V : Math.Max(S.Maximum[i], V);
					S.Sum[i] += V;
					S.Sum2[i] += V * V;
					S.Count[i]++;
				}
			This->NumAccumulated++;
		}

		// Comparator.RemoveDetectorROI: the one at DetectorIndex, or all of them (-1)
		public static void miriRex_Comparator__RemoveDetectorROI(miriRex.Comparator* This) {
			var S = ComparatorState(This);
			// An index other than -1 that is out of range removes nothing.
			if (This->DetectorIndex == -1) S.Detectors.Clear();
			else if (This->DetectorIndex >= 0 && This->DetectorIndex < S.Detectors.Count) S.Detectors.RemoveAt(This->DetectorIndex);
			This->NumDetectors = S.Detectors.Count;
			// The index is kept within 0..Count - 1, and 0 when empty. Removing index 2 of three
			// leaves index 1.
			This->DetectorIndex = Math.Min(Math.Max(0, This->DetectorIndex), Math.Max(0, S.Detectors.Count - 1));
		}

		// Comparator.AddDetectorROI: an inspection window, or a don't care window where differences are ignored
		public static void miriRex_Comparator__AddDetectorROI(miriRex.Comparator* This, int X, int Y, int Width, int Height, bool DontCare) {
			var S = ComparatorState(This);
			// The window is clipped to the reference, so one placed wholly outside it becomes
			// empty.
			S.Detectors.Add(new ComparatorDetector { Window = ClipToReference(This, new Rectangle(X, Y, Width, Height)), DontCare = DontCare });
			This->NumDetectors = S.Detectors.Count;
			This->DetectorIndex = S.Detectors.Count - 1;
		}

		// Comparator.SetReference: NumAligners training windows placed on the most distinctive spots, far apart
		public static void miriRex_Comparator__SetReference(miriRex.Comparator* This, miriRex.Image* Src, int NumAligners, miriRex.RegistrationModels Model) {
			if (!StartReference(This, Src, Model)) return;
			// The candidate squares are a quarter of the smaller side, at least 8, tried every
			// quarter square. A 640x480 reference gives Side 120 and Step 30. A reference under 8
			// pixels on a side gives no candidate and no aligner.
			int W = This->Reference.Width, H = This->Reference.Height, Side = Math.Max(8, Math.Min(W, H) / 4), Step = Math.Max(1, Side / 4);
			var G = SobelPlanes(ToGrayPlane(&This->Reference));
			var Candidates = new List<Tuple<Rectangle, double>>();
			for (int Y = 0; Y + Side <= H; Y += Step)
				for (int X = 0; X + Side <= W; X += Step) {
					double Sxx = 0, Syy = 0, Sxy = 0;                                   // the structure tensor; its smaller eigenvalue rates the spot
					for (int j = Y; j < Y + Side; j++)
						for (int i = X; i < X + Side; i++) {
							float Gx = G[0].P[j * W + i], Gy = G[1].P[j * W + i];
							Sxx += Gx * Gx; Syy += Gy * Gy; Sxy += Gx * Gy;
						}
					// This is the smaller eigenvalue of the 2x2 tensor. With Sxx = Syy = 4 and Sxy
					// = 0 it is 4, while a straight edge (Syy = 0, Sxy = 0) rates 0, so corners
					// and texture win over edges.
					Candidates.Add(Tuple.Create(new Rectangle(X, Y, Side, Side), (Sxx + Syy) / 2 - Math.Sqrt((Sxx - Syy) * (Sxx - Syy) / 4 + Sxy * Sxy)));
				}
			var Chosen = new List<Rectangle>();
			while (Chosen.Count < NumAligners && Candidates.Count > 0) {
				var Best = Candidates[0];
				double BestRating = double.MinValue;
				foreach (var C in Candidates) {
					double Apart = double.MaxValue;
					foreach (var R in Chosen) Apart = Math.Min(Apart, Math.Sqrt(Math.Pow(C.Item1.X - R.X, 2) + Math.Pow(C.Item1.Y - R.Y, 2)));
					// The first pick goes on rating alone. Later ones are weighed by the distance
					// from their top left corner to the nearest chosen one, which pushes the
					// aligners apart.
					double Rating = Chosen.Count == 0 ? C.Item2 : C.Item2 * Apart;
					if (Rating > BestRating) { BestRating = Rating; Best = C; }
				}
				Chosen.Add(Best.Item1);
				// Best overlaps itself, so it is removed too. This makes the loop end, and no two
				// aligners overlap.
				Candidates.RemoveAll(C => C.Item1.IntersectsWith(Best.Item1));
			}
			foreach (var R in Chosen) AddAligner(This, R);
			// The count can end below NumAligners when the candidates run out.
			This->NumAligners = Chosen.Count;
		}

		// NumColumns by NumRows aligners, one in the middle of each cell of a grid
		public static void miriRex_Comparator__SetReference(miriRex.Comparator* This, miriRex.Image* Src, int NumColumns, int NumRows, miriRex.RegistrationModels Model) {
			if (!StartReference(This, Src, Model)) return;
			// Each cell is the reference divided by the grid, and the aligner side is half the
			// cell's smaller side. 640x480 in 4 by 3 gives 160x160 cells and 80x80 aligners, the
			// first at (40, 40).
			int W = This->Reference.Width / Math.Max(1, NumColumns), H = This->Reference.Height / Math.Max(1, NumRows), Side = Math.Max(1, Math.Min(W, H) / 2);
			for (int j = 0; j < NumRows; j++)
				for (int i = 0; i < NumColumns; i++)
					AddAligner(This, new Rectangle(i * W + (W - Side) / 2, j * H + (H - Side) / 2, Side, Side));
			This->NumAligners = ComparatorState(This).Aligners.Count;
		}

		// Comparator.StartTolerancing
		public static void miriRex_Comparator__StartTolerancing(miriRex.Comparator* This, bool Soft) {
			var S = ComparatorState(This);
			int N = This->Reference.Width * This->Reference.Height;
			S.Soft = Soft;
			// The sums are sized by the reference as it is now, so NextTolerancing takes only
			// images of that size.
			S.Count = new int[N];
			S.Sum = new double[N]; S.Sum2 = new double[N]; S.Minimum = new double[N]; S.Maximum = new double[N];
			This->NumAccumulated = 0;
		}

		// Comparator.StraightTolerancing: the bounds are the darkest and lightest reference values within Radius, less and plus Noise
		public static void miriRex_Comparator__StraightTolerancing(miriRex.Comparator* This, int Noise, int Radius) {
			int W = This->Reference.Width, H = This->Reference.Height;
			var Low = ToGrayPlane(&This->Reference).P;
			var High = (float[])Low.Clone();
			// A row pass, then a column pass, gives the minimum and maximum over a (2 Radius + 1)
			// square. Radius 1 gives 3x3. Each pass writes to copies, so it reads only the values
			// of the pass before.
			foreach (bool Across in new[] { true, false }) {                       // a square window, one direction after the other
				var L = (float[])Low.Clone();
				var U = (float[])High.Clone();
				for (int Y = 0; Y < H; Y++)
					for (int X = 0; X < W; X++)
						for (int d = -Radius; d <= Radius; d++) {
							int Xd = Across ? X + d : X, Yd = Across ? Y : Y + d;
							if (Xd < 0 || Yd < 0 || Xd >= W || Yd >= H) continue;
							L[Y * W + X] = Math.Min(L[Y * W + X], Low[Yd * W + Xd]);
							U[Y * W + X] = Math.Max(U[Y * W + X], High[Yd * W + Xd]);
						}
				Low = L;
				High = U;
			}
			for (int Y = 0; Y < H; Y++)
				for (int X = 0; X < W; X++) {
					SetGray(&This->LowBound, X, Y, Low[Y * W + X] - Noise);
					SetGray(&This->HighBound, X, Y, High[Y * W + X] + Noise);
				}
		}

		// Comparator.Reference, Comparator.LowBound, Comparator.HighBound
		public static void miriRex_Image__Convert(miriRex.Image* Src, miriRex.Image* Dst, miriRex.PixelTypes Type) {
			if (Src->Type == (int)miriRex.PixelTypes.Undefined) {
				Raise(miriRex.ErrorCodes.VoidObject, "Comparator::Image", "No reference was set");
				return;
			}
			ConvertImage(Src, Dst, Type);
		}

		// Comparator.Read
		public static void Read(miriRex.Comparator* This, char* PathName) => ReadComparator(This, new string(PathName));
		public static void Read(miriRex.Comparator* This, sbyte* PathName) => ReadComparator(This, new string(PathName));

		// Comparator.ResetRanges: no move yet; the ranges hold no shift, no turn and unit scale
		public static void ResetRanges(miriRex.Comparator* This) {
			This->MinShiftX = This->MaxShiftX = This->MinShiftY = This->MaxShiftY = This->MinRotation = This->MaxRotation = 0;
			This->MinScaling = This->MaxScaling = 1;
			ComparatorState(This).Updates = 0;
		}

		// Comparator.ROIType
		public static miriRex.ROITypes taskGroup;

		// Comparator.TrainAligners: each aligner learns the reference within its training window
		public static void TrainAligners(miriRex.Comparator* This) {
			if (This->Reference.Type == (int)miriRex.PixelTypes.Undefined) {
				Raise(miriRex.ErrorCodes.VoidObject, "Comparator::TrainAligners", "No reference image");
				return;
			}
			foreach (var A in ComparatorState(This).Aligners) {
				var Window = This->Reference;
				afs(&Window, A.Train.X, A.Train.Y, A.Train.Width, A.Train.Height);
				LocatorTrain((miriRex.Locator*)A.Locator, &Window, false);
			}
			This->Mode = (int)ComparatorModes.Trained;
		}

		// Comparator.UpdateRanges: the shift of the reference center, the angle and the scale of the move of an instance
		public static void UpdateRanges(miriRex.Comparator* This, int InstanceIndex) {
			var S = ComparatorState(This);
			if (InstanceIndex < 0 || InstanceIndex >= S.Moves.Count) {
				Raise(miriRex.ErrorCodes.OutOfRange, "Comparator::UpdateRanges", "No move of that instance");
				return;
			}
			var T = S.Moves[InstanceIndex];
			double Xc = This->Reference.Width / 2.0, Yc = This->Reference.Height / 2.0;
			// The shift is where the move sends the reference center, less the center. The angle
			// comes from the first column, and the scale is the root of the absolute determinant.
			// The move {1, 0, 5, 0, 1, -3} gives shift (5, -3), angle 0 and scale 1.
			double[] Move = {
				T[0] * Xc + T[1] * Yc + T[2] - Xc, T[3] * Xc + T[4] * Yc + T[5] - Yc,
				Math.Atan2(T[3], T[0]) / AngleUnit, Math.Sqrt(Math.Abs(T[0] * T[4] - T[1] * T[3]))
			};
			// This treats the eight range fields as consecutive doubles in the order MinShiftX,
			// MaxShiftX, MinShiftY, MaxShiftY, MinRotation, MaxRotation, MinScaling, MaxScaling.
			// Write and Read rely on the same layout.
			double* Range = &This->MinShiftX;
			for (int i = 0; i < 4; i++) {
				// The first update sets both ends of each range to the move; later ones only widen
				// them.
				Range[2 * i] = S.Updates == 0 ? Move[i] : Math.Min(Range[2 * i], Move[i]);
				Range[2 * i + 1] = S.Updates == 0 ? Move[i] : Math.Max(Range[2 * i + 1], Move[i]);
			}
			S.Updates++;
		}

		// Comparator.Write
		public static void Write(miriRex.Comparator* This, char* PathName) => WriteComparator(This, new string(PathName));
		public static void Write(miriRex.Comparator* This, sbyte* PathName) => WriteComparator(This, new string(PathName));

		// The comparator's modes, as the library's ComparatorMode
		enum ComparatorModes { CompareIdle, EditingAligners, EditingDetectors, Trained, Aligned, Inspected }

		// The engine's state of a comparator: aligners and detectors, the moves of the last alignment (2x3 transforms from
		// the reference to the image), and the sums of statistical tolerancing
		class ComparatorData {
			public List<ComparatorAligner> Aligners = new List<ComparatorAligner>();
			public List<ComparatorDetector> Detectors = new List<ComparatorDetector>();
			public miriRex.RegistrationModels Model;
			public List<double[]> Moves = new List<double[]>();
			public int Updates;
			public bool Soft;
			public int[] Count;
			public double[] Sum, Sum2, Minimum, Maximum;
		}

		class ComparatorAligner {
			public IntPtr Locator;
			public Rectangle Train, Search;
		}

		class ComparatorDetector {
			public Rectangle Window;
			public bool DontCare;
		}

		static ComparatorData ComparatorState(miriRex.Comparator* This) => State<ComparatorData>(&This->State);

		static List<ComparatorAligner> SelectedAligners(miriRex.Comparator* This) {
			var S = ComparatorState(This);
			// -1 returns the live list of all aligners. Any other index out of range gives none.
			if (This->AlignerIndex == -1) return S.Aligners;
			var One = new List<ComparatorAligner>();
			if (This->AlignerIndex >= 0 && This->AlignerIndex < S.Aligners.Count) One.Add(S.Aligners[This->AlignerIndex]);
			return One;
		}

		static Rectangle ClipToReference(miriRex.Comparator* This, Rectangle R) =>
			System.Drawing.Rectangle.Intersect(R, new Rectangle(0, 0, This->Reference.Width, This->Reference.Height));

		// A window of the reference's size, through which the image window handles serve the ROIs
		static miriRex.Image RectangleWindow(miriRex.Comparator* This, Rectangle R) =>
			new miriRex.Image { X = R.X, Y = R.Y, Width = R.Width, Height = R.Height, StoreWidth = This->Reference.Width, StoreHeight = This->Reference.Height };

		static Rectangle HitRectangle(miriRex.Comparator* This, miriRex.ROITypes Type, int Index) {
			var S = ComparatorState(This);
			return Type == miriRex.ROITypes.Detect ? S.Detectors[Index].Window : Type == miriRex.ROITypes.Train ? S.Aligners[Index].Train : S.Aligners[Index].Search;
		}

		// The new reference, with no aligner, the whole image as detector, zero tolerance and no statistics
		static bool StartReference(miriRex.Comparator* This, miriRex.Image* Src, miriRex.RegistrationModels Model) {
			// Mirroring, reflection and any model past Affinity are refused before anything is
			// changed.
			if (Model == miriRex.RegistrationModels.Mirroring || Model == miriRex.RegistrationModels.Reflection || Model > miriRex.RegistrationModels.Affinity) {
				Raise(miriRex.ErrorCodes.IncompatibleMode, "Comparator::SetReference", "The comparator registers by translation, rotation, scaling, similarity or affinity");
				return false;
			}
			var S = ComparatorState(This);
			FreeAligners(This);
			ConvertImage(Src, &This->Reference, miriRex.PixelTypes.Gray);
			ConvertImage(&This->Reference, &This->LowBound, miriRex.PixelTypes.Gray);
			ConvertImage(&This->Reference, &This->HighBound, miriRex.PixelTypes.Gray);
			S.Model = Model;
			S.Detectors.Clear();
			S.Count = null;
			// The first detector is the whole image, with DetectorIndex left at 0.
			miriRex_Comparator__AddDetectorROI(This, 0, 0, Src->Width, Src->Height, false);
			WholeClip(This);
			This->AlignerIndex = This->InstanceIndex = This->NumAccumulated = 0;
			This->Overrun = false;
			ResetRanges(This);
			This->Mode = (int)ComparatorModes.EditingAligners;
			return true;
		}

		// Clip as the whole reference
		static void WholeClip(miriRex.Comparator* This) {
			var Runs = new List<Run>();
			for (int Y = 0; Y < This->Reference.Height; Y++) Runs.Add(new Run(Y, 0, This->Reference.Width));
			SetRuns(&This->Clip, Runs);
		}

		// An aligner trained on the window, searched within half its size around it
		static void AddAligner(miriRex.Comparator* This, Rectangle Train) {
			var L = LocatorConstruct((miriRex.Locator*)@new(6168));
			// The search window is inflated by half the size on each side. A 40x40 window at (100,
			// 100) searches 80x80 at (80, 80), clipped to the reference.
			var Search = ClipToReference(This, System.Drawing.Rectangle.Inflate(Train, Train.Width / 2, Train.Height / 2));
			ComparatorState(This).Aligners.Add(new ComparatorAligner { Locator = (IntPtr)L, Train = Train, Search = Search });
		}

		static void FreeAligners(miriRex.Comparator* This) {
			var S = ComparatorState(This);
			foreach (var A in S.Aligners) {
				LocatorDestruct((miriRex.Locator*)A.Locator);
				// The locator is destroyed before its memory is deleted.
				delete((void*)A.Locator);
			}
			S.Aligners.Clear();
			This->NumAligners = 0;
		}

		static bool SameSizeAsReference(miriRex.Comparator* This, miriRex.Image* Src, string Function) {
			if (This->Reference.Type != (int)miriRex.PixelTypes.Undefined && Src->Width == This->Reference.Width && Src->Height == This->Reference.Height) return true;
			Raise(miriRex.ErrorCodes.IncompatibleSize, Function, "The image and the reference differ in size");
			return false;
		}

		static bool InDetectors(ComparatorData S, int X, int Y) {
			bool In = false;
			foreach (var D in S.Detectors)
				if (D.Window.Contains(X, Y)) {
					// A don't care window wins over every inspection window that holds the pixel,
					// whatever their order.
					if (D.DontCare) return false;
					In = true;
				}
			return In;
		}

		// The pixels within an inspection window, outside every don't care window, and within Clip
		static bool[] InspectedPixels(miriRex.Comparator* This) {
			var S = ComparatorState(This);
			int W = This->Reference.Width;
			var In = new bool[W * This->Reference.Height];
			foreach (var R in RegionRuns(&This->Clip))
				for (int X = R.X0; X < R.X1; X++) In[R.Y * W + X] = InDetectors(S, X, R.Y);
			return In;
		}

		// How far a pixel is below its low bound (negative) or above its high bound (positive)
		static int Deviation(miriRex.Comparator* This, miriRex.Image* Src, int X, int Y) {
			int V = (int)GetGray(Src, X, Y), Low = *afv(&This->LowBound, X, Y), High = *afv(&This->HighBound, X, Y);
			// With Low 100 and High 120, a value of 95 gives -5, 130 gives 10, and 110 gives 0.
			return V < Low ? V - Low : V > High ? V - High : 0;
		}

		// Gain and offset that give the inspected pixels the mean and deviation of the reference
		static void NormalizeGrays(miriRex.Comparator* This, miriRex.Image* Dst, bool[] Inspected) {
			double N = 0, Sd = 0, Sd2 = 0, Sr = 0, Sr2 = 0;
			int W = Dst->Width;
			for (int i = 0; i < Inspected.Length; i++) {
				if (!Inspected[i]) continue;
				double D = GetGray(Dst, i % W, i / W), R = GetGray(&This->Reference, i % W, i / W);
				N++; Sd += D; Sd2 += D * D; Sr += R; Sr2 += R * R;
			}
			if (N == 0) return;
			double Md = Sd / N, Mr = Sr / N, Dd = Math.Sqrt(Math.Max(0, Sd2 / N - Md * Md)), Dr = Math.Sqrt(Math.Max(0, Sr2 / N - Mr * Mr));
			// On a flat image the gain stays 1 and only the mean is moved.
			double Gain = Dd > 0 ? Dr / Dd : 1;
			for (int i = 0; i < Inspected.Length; i++)
				if (Inspected[i]) SetGray(Dst, i % W, i / W, (GetGray(Dst, i % W, i / W) - Md) * Gain + Mr);
		}

		// The transform of one aligner's pose (reference X, Y, image X, Y, angle, scale), within the model
		static double[] PoseTransform(miriRex.RegistrationModels Model, double[] P) {
			double A = Model == miriRex.RegistrationModels.Translation || Model == miriRex.RegistrationModels.Scaling ? 0 : P[4];
			double K = Model == miriRex.RegistrationModels.Translation || Model == miriRex.RegistrationModels.Rotation ? 1 : P[5];
			double C = K * Math.Cos(A), S = K * Math.Sin(A);
			// This sends the reference point (P[0], P[1]) exactly onto the image point (P[2],
			// P[3]), turned by A and scaled by K about it. Translation drops both the turn and the
			// scale, Scaling drops the turn, and Rotation drops the scale.
			return new[] { C, -S, P[2] - C * P[0] + S * P[1], S, C, P[3] - S * P[0] - C * P[1] };
		}

		// The least squares transform of the model that takes the From points to the To points
		static double[] FitTransform(miriRex.RegistrationModels Model, List<PointD> From, List<PointD> To) {
			int N = From.Count;
			double Fx = 0, Fy = 0, Tx = 0, Ty = 0;
			for (int i = 0; i < N; i++) { Fx += From[i].X / N; Fy += From[i].Y / N; Tx += To[i].X / N; Ty += To[i].Y / N; }
			double Sxx = 0, Syy = 0, Sab = 0, Sba = 0, Saa = 0, Sbb = 0, Sxy = 0, Sxa = 0, Sya = 0, Sxb = 0, Syb = 0;
			for (int i = 0; i < N; i++) {
				double X = From[i].X - Fx, Y = From[i].Y - Fy, U = To[i].X - Tx, V = To[i].Y - Ty;
				Sxx += X * X; Syy += Y * Y; Sxy += X * Y; Sxa += X * U; Sya += Y * U; Sxb += X * V; Syb += Y * V;
				Sab += X * U + Y * V; Sba += X * V - Y * U;
			}
			double A11 = 1, A12 = 0, A21 = 0, A22 = 1, Det = Sxx * Syy - Sxy * Sxy;
			// The affine fit needs at least three points that are not all on one line. Otherwise,
			// as with Scaling when one axis has no spread, it falls through to the similarity fit
			// below.
			if (Model == miriRex.RegistrationModels.Affinity && N >= 3 && Det != 0) {
				A11 = (Sxa * Syy - Sya * Sxy) / Det; A12 = (Sya * Sxx - Sxa * Sxy) / Det;
				A21 = (Sxb * Syy - Syb * Sxy) / Det; A22 = (Syb * Sxx - Sxb * Sxy) / Det;
			} else if (Model == miriRex.RegistrationModels.Scaling && Sxx > 0 && Syy > 0) {
				A11 = Sxa / Sxx; A22 = Syb / Syy;
			} else if (Model != miriRex.RegistrationModels.Translation && Sxx + Syy > 0) {
				// This is the least squares similarity. For Rotation the scale is divided out, so
				// only the turn is kept. For Translation the matrix stays the identity and only
				// the centroids are matched.
				double C = Sab / (Sxx + Syy), S = Sba / (Sxx + Syy), K = Math.Sqrt(C * C + S * S);
				if (Model == miriRex.RegistrationModels.Rotation && K > 0) { C /= K; S /= K; }
				A11 = C; A12 = -S; A21 = S; A22 = C;
			}
			// The offset sends the From centroid onto the To centroid.
			return new[] { A11, A12, Tx - A11 * Fx - A12 * Fy, A21, A22, Ty - A21 * Fx - A22 * Fy };
		}

		// A comparator model file: a header, the mode, model and settings, the aligners with their locators, the
		// detectors, the reference and its bounds, and the motion ranges
		static void WriteComparator(miriRex.Comparator* This, string PathName) {
			var S = ComparatorState(This);
			try {
				using (var W = new BinaryWriter(File.Create(PathName))) {
					// The field order here must match ReadComparator exactly.
					W.Write("miriRex Comparator 1");
					foreach (int V in new[] { This->Mode, (int)S.Model, This->InstanceIndex, S.Aligners.Count }) W.Write(V);
					W.Write(This->Normalize);
					foreach (var A in S.Aligners) {
						foreach (var R in new[] { A.Train, A.Search }) foreach (int V in new[] { R.X, R.Y, R.Width, R.Height }) W.Write(V);
						WriteLocator((miriRex.Locator*)A.Locator, W);
					}
					W.Write(S.Detectors.Count);
					foreach (var D in S.Detectors) {
						foreach (int V in new[] { D.Window.X, D.Window.Y, D.Window.Width, D.Window.Height }) W.Write(V);
						W.Write(D.DontCare);
					}
					WriteGrayImage(W, &This->Reference);
					WriteGrayImage(W, &This->LowBound);
					WriteGrayImage(W, &This->HighBound);
					for (int i = 0; i < 8; i++) W.Write((&This->MinShiftX)[i]);
					W.Write(S.Updates);
				}
			}
			catch (Exception E) when (E is IOException || E is UnauthorizedAccessException) {
				Raise(miriRex.ErrorCodes.CannotWrite, "Comparator::Write", "Cannot write the file " + PathName);
			}
		}

		static void ReadComparator(miriRex.Comparator* This, string PathName) {
			var S = ComparatorState(This);
			if (!File.Exists(PathName)) {
				Raise(miriRex.ErrorCodes.CannotOpen, "Comparator::Read", "Cannot open the file " + PathName);
				return;
			}
			try {
				using (var R = new BinaryReader(File.OpenRead(PathName))) {
					// The header is checked before anything is freed, so a file of another kind
					// leaves the comparator as it was.
					if (R.ReadString() != "miriRex Comparator 1") throw new InvalidDataException();
					FreeAligners(This);
					int Mode = R.ReadInt32();
					S.Model = (miriRex.RegistrationModels)R.ReadInt32();
					This->InstanceIndex = R.ReadInt32();
					int Count = R.ReadInt32();
					This->Normalize = R.ReadBoolean();
					for (int i = 0; i < Count; i++) {
						var A = new ComparatorAligner { Locator = (IntPtr)LocatorConstruct((miriRex.Locator*)@new(6168)) };
						A.Train = new Rectangle(R.ReadInt32(), R.ReadInt32(), R.ReadInt32(), R.ReadInt32());
						A.Search = new Rectangle(R.ReadInt32(), R.ReadInt32(), R.ReadInt32(), R.ReadInt32());
						// The aligner is listed before its locator is read, so FreeAligners can
						// still release the locator if reading it throws.
						S.Aligners.Add(A);
						ReadLocator((miriRex.Locator*)A.Locator, R);
					}
					S.Detectors.Clear();
					for (int i = R.ReadInt32(); i > 0; i--)
						S.Detectors.Add(new ComparatorDetector { Window = new Rectangle(R.ReadInt32(), R.ReadInt32(), R.ReadInt32(), R.ReadInt32()), DontCare = R.ReadBoolean() });
					ReadGrayImage(R, &This->Reference);
					ReadGrayImage(R, &This->LowBound);
					ReadGrayImage(R, &This->HighBound);
					for (int i = 0; i < 8; i++) (&This->MinShiftX)[i] = R.ReadDouble();
					S.Updates = R.ReadInt32();
					WholeClip(This);
					This->NumAligners = S.Aligners.Count;
					This->NumDetectors = S.Detectors.Count;
					This->AlignerIndex = This->DetectorIndex = This->NumAccumulated = 0;
					This->Overrun = false;
					S.Moves.Clear();
					S.Count = null;
					// Moves, Clip and statistics are not stored, so a read comparator is at most
					// Trained and needs a new Align.
					This->Mode = Math.Min(Mode, (int)ComparatorModes.Trained);
				}
			}
			catch (Exception E) when (E is IOException || E is InvalidDataException) {
				Raise(miriRex.ErrorCodes.UnsupportedFormat, "Comparator::Read", "Not a comparator model file " + PathName);
			}
		}
	}
}
