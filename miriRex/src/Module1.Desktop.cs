using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace miriRexNET {
	static unsafe partial class Module1 {
		#region Graph
		// Graph.AlphaRendering
		public static miriRex.AlphaModes AlphaRendering;
		// Graph.AutoColor
		public static bool AutoColor = true;
		// Graph.DotColor
		public static miriRex.PredefinedColors DotColor = miriRex.PredefinedColors.Red;
		// Graph.LineColor
		public static miriRex.PredefinedColors LineColor = miriRex.PredefinedColors.Green;
		// Graph.FillColor
		public static miriRex.PredefinedColors FillColor = miriRex.PredefinedColors.NoColor;
		// Graph.TextColor
		public static miriRex.PredefinedColors TextColor = miriRex.PredefinedColors.Yellow;
		// Graph.LineThickness
		public static int LineThickness = 1;
		// Graph.TextSize
		public static int TextSize = 12;
		// Graph.Resolution
		public static double Resolution = 72;
		// Graph.SmoothZoom
		public static bool SmoothZoom = true;
		// Graph.Zoom
		public static double Zoom = 1;
		// Graph.DrawToDefault
		public static void* DrawToDefault;

		const int HandleSize = 5;                                                 // handles are drawn and hit this many pixels wide
		static readonly void** DrawToSlot = (void**)@new((uint)sizeof(void*));     // the device context handle to draw to
		static double OffsetX, OffsetY;
		static int TextOriginX, TextOriginY;
		static int CycleIndex;
		static Bitmap CanvasBitmap;                                               // the drawing target set by DrawToImage
		static Graphics Canvas;

		// Graph.UseGraphics, Graph.ReleaseGraphics, Graph.DrawTo
		public static void** DrawTo() => DrawToSlot;

		// Graph.Offset
		public static void Offset() => OffsetX = OffsetY = 0;

		public static void Offset(int X, int Y) {
			OffsetX = X;
			OffsetY = Y;
		}

		// Graph.DrawToImage
		public static void DrawToImage(miriRex.Image* Dst) {
			CanvasBitmap = ToBitmap(Dst, true, null);
			// While Canvas is set, every Paint goes to this bitmap instead of the device context.
			Canvas = Graphics.FromImage(CanvasBitmap);
		}

		// Graph.ReleaseImage
		public static void ReleaseImage(miriRex.Image* Dst) {
			// Without a prior DrawToImage there is nothing to release.
			if (Canvas == null) return;
			Canvas.Dispose();
			var Bits = CanvasBitmap.LockBits(new System.Drawing.Rectangle(0, 0, CanvasBitmap.Width, CanvasBitmap.Height),
				System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			var Src = new miriRex.Image();
			afr(&Src, Dst->Width, Dst->Height, miriRex.PixelTypes.Rgb, (byte*)Bits.Scan0, Bits.Stride, 0);
			// Dst's window fields are kept before the conversion so they can be passed back
			// afterwards.
			var Window = *Dst;
			ConvertImage(&Src, Dst, (miriRex.PixelTypes)Dst->Type);
			afs(Dst, Window.X, Window.Y, Window.Width, Window.Height);
			// Bits.Scan0 must stay valid until ConvertImage has read it, so the unlock comes
			// after.
			CanvasBitmap.UnlockBits(Bits);
			CanvasBitmap.Dispose();
			Canvas = null;
			CanvasBitmap = null;
		}

		// Graph.TextOrigin
		public static void TextOrigin(int X, int Y) {
			TextOriginX = X;
			TextOriginY = Y;
		}

		// Graph.GetTextFont
		public static sbyte* GetTextFont() => AsciiCopy(ref TextFontName, SystemFonts.DefaultFont.FontFamily.Name);

		// Graph.Dot
		public static void Dot(double X, double Y, int Size) =>
			Paint(G => {
				var P = Device(X, Y);
				using (var B = new SolidBrush(ToColor(DotColor)))
					if (Size <= 1) G.FillRectangle(B, (float)Math.Floor(P.X), (float)Math.Floor(P.Y), 1, 1);
					else G.FillEllipse(B, P.X - Size / 2f, P.Y - Size / 2f, Size, Size);
			}, DotColor);

		// Graph.Cross
		public static void Cross(double X, double Y, int Size) =>
			Paint(G => {
				var P = Device(X, Y);
				using (var Pen = new Pen(ToColor(DotColor), LineThickness)) {
					G.DrawLine(Pen, P.X - Size / 2f, P.Y, P.X + Size / 2f, P.Y);
					G.DrawLine(Pen, P.X, P.Y - Size / 2f, P.X, P.Y + Size / 2f);
				}
			}, DotColor);

		// Graph.Line
		public static void Line(double X0, double Y0, double X1, double Y1, int ArrowHeads) =>
			Polyline(new[] { Device(X0, Y0), Device(X1, Y1) }, false, ArrowHeads);

		// Graph.Box
		public static void Box(double X, double Y, double Width, double Height) =>
			Polyline(new[] { Device(X, Y), Device(X + Width, Y), Device(X + Width, Y + Height), Device(X, Y + Height) }, true, 0);

		// Graph.Rectangle
		public static void Rectangle(double Xc, double Yc, double Width, double Height, double Angle) {
			double C = Math.Cos(Angle * AngleUnit), S = Math.Sin(Angle * AngleUnit), W = Width / 2, H = Height / 2;
			Polyline(new[] { Device(Xc - W * C + H * S, Yc - W * S - H * C), Device(Xc + W * C + H * S, Yc + W * S - H * C),
				Device(Xc + W * C - H * S, Yc + W * S + H * C), Device(Xc - W * C - H * S, Yc - W * S + H * C) }, true, 0);
		}

		// Graph.Circle
		public static void Circle(double Xc, double Yc, double Radius) => Ellipse(Xc, Yc, 2 * Radius, 2 * Radius, 0);

		// Graph.Arc
		public static void Arc(double Xc, double Yc, double Radius, double Angle0, double Angle1, bool Direct, int ArrowHeads) =>
			EllipseArc(Xc, Yc, 2 * Radius, 2 * Radius, 0, Angle0, Angle1, true, Direct, ArrowHeads);

		// Graph.Ellipse
		public static void Ellipse(double Xc, double Yc, double Width, double Height, double Angle) =>
			Polyline(EllipsePoints(Xc, Yc, Width, Height, Angle * AngleUnit, 0, 2 * Math.PI), true, 0);

		// Graph.EllipseArc
		public static void EllipseArc(double Xc, double Yc, double Width, double Height, double Angle, double Angle0, double Angle1, bool Geometric, bool Direct, int ArrowHeads) {
			double A = Width / 2, B = Height / 2, T0 = Angle0 * AngleUnit, T1 = Angle1 * AngleUnit;
			if (Geometric) {                                                        // polar angles to the parameter of the ellipse
				// Turns a polar angle θ into the ellipse parameter t, from tan t = A tan θ / B.
				// For example A = 2, B = 1 and θ = 45° give t ≈ 63.4°.
				T0 = Math.Atan2(A * Math.Sin(T0), B * Math.Cos(T0));
				T1 = Math.Atan2(A * Math.Sin(T1), B * Math.Cos(T1));
			}
			double Sweep = T1 - T0;
			// The sweep is kept strictly positive for Direct and strictly negative otherwise, so
			// equal end angles draw a full turn.
			if (Direct) while (Sweep <= 0) Sweep += 2 * Math.PI;
			else while (Sweep >= 0) Sweep -= 2 * Math.PI;
			Polyline(EllipsePoints(Xc, Yc, Width, Height, Angle * AngleUnit, T0, Sweep), false, ArrowHeads);
		}

		// Graph.Text
		public static void Text(double X, double Y, char* Label) => DrawText(X, Y, new string(Label));
		public static void Text(double X, double Y, sbyte* Label) => DrawText(X, Y, new string(Label));

		// Graph.Handle
		public static void Handle(double X, double Y, bool Round, int Size) =>
			Paint(G => {
				var P = Device(X, Y);
				using (var B = new SolidBrush(ToColor(LineColor)))
					if (Round) G.FillEllipse(B, P.X - Size / 2f, P.Y - Size / 2f, Size, Size);
					else G.FillRectangle(B, P.X - Size / 2f, P.Y - Size / 2f, Size, Size);
			}, LineColor);

		// Graph.EraseWindow
		public static void EraseWindow(miriRex.PredefinedColors Color) {
			if (Color == miriRex.PredefinedColors.Current) Color = FillColor;
			Paint(G => G.Clear(ToColor(Color)), Color);
		}

		// Graph.WaitClose: the engine opens no window of its own, so there is none to wait for
		public static void WaitClose() { }

		// Runs a drawing on the current target: the image of DrawToImage, else the device context in the DrawTo slot
		static void Paint(Action<Graphics> Draw, miriRex.PredefinedColors Color = miriRex.PredefinedColors.Current) {
			// NoColor skips drawing entirely, whatever the target.
			if (Color == miriRex.PredefinedColors.NoColor) return;
			if (Canvas != null) {
				Draw(Canvas);
				return;
			}
			// With neither an image nor a device context set, drawing does nothing.
			if (*DrawToSlot == null) return;
			using (var G = Graphics.FromHdc((IntPtr)(*DrawToSlot))) Draw(G);
		}

		// Image coordinates to device coordinates, after zooming and shifting
		static PointF Device(double X, double Y) => new PointF((float)(X * Zoom + OffsetX), (float)(Y * Zoom + OffsetY));
		static double ToImageX(double X) => (X - OffsetX) / Zoom;
		static double ToImageY(double Y) => (Y - OffsetY) / Zoom;

		static readonly miriRex.PredefinedColors[] CycleColors = {
			miriRex.PredefinedColors.Red, miriRex.PredefinedColors.Green, miriRex.PredefinedColors.Blue,
			miriRex.PredefinedColors.Yellow, miriRex.PredefinedColors.Cyan, miriRex.PredefinedColors.Magenta };

		// A color code holds two bits of red, green and blue; Cycle takes the next of six colors
		static Color ToColor(miriRex.PredefinedColors Code) {
			// Each call with Cycle advances the index, so a closed, filled Cycle shape takes a
			// different color for its fill and its outline.
			if (Code == miriRex.PredefinedColors.Cycle) Code = CycleColors[CycleIndex++ % CycleColors.Length];
			int C = (int)Code;
			// Each two-bit field scales to 0, 85, 170 or 255; bits 0-1 give red, 2-3 green and 4-5
			// blue. For example code 12 gives pure green at 255.
			return System.Drawing.Color.FromArgb((C & 3) * 85, (C >> 2 & 3) * 85, (C >> 4 & 3) * 85);
		}

		static PointF[] EllipsePoints(double Xc, double Yc, double Width, double Height, double Angle, double T0, double Sweep) {
			double C = Math.Cos(Angle), S = Math.Sin(Angle), A = Width / 2, B = Height / 2;
			// About one segment per two device pixels of arc on the larger radius, never fewer
			// than 8. A full circle of radius 50 at zoom 1 gets 157.
			int N = Math.Max(8, (int)(Math.Abs(Sweep) * Math.Max(A, B) * Zoom / 2));
			var Points = new PointF[N + 1];
			for (int i = 0; i <= N; i++) {
				double T = T0 + Sweep * i / N, U = A * Math.Cos(T), V = B * Math.Sin(T);
				Points[i] = Device(Xc + U * C - V * S, Yc + U * S + V * C);
			}
			return Points;
		}

		// Draws a polyline in LineColor, filled with FillColor when closed; bit 0 of ArrowHeads puts an arrow at the end, bit 1 at the start
		static void Polyline(PointF[] Points, bool Closed, int ArrowHeads) {
			// The fill is drawn first so the outline stays on top of it.
			if (Closed && FillColor != miriRex.PredefinedColors.NoColor)
				Paint(G => {
					using (var B = new SolidBrush(ToColor(FillColor))) G.FillPolygon(B, Points);
				});
			Paint(G => {
				using (var Pen = new Pen(ToColor(LineColor), LineThickness)) {
					if (Closed) G.DrawPolygon(Pen, Points);
					else G.DrawLines(Pen, Points);
					// The end arrow takes its direction from the last segment, so the points must
					// number at least two.
					if ((ArrowHeads & 1) != 0) Arrow(G, Pen, Points[Points.Length - 2], Points[Points.Length - 1]);
					if ((ArrowHeads & 2) != 0) Arrow(G, Pen, Points[1], Points[0]);
				}
			}, LineColor);
		}

		static void Arrow(Graphics G, Pen Pen, PointF From, PointF To) {
			// Each barb is turned 2.6 rad from the line and is 6 + 3 × thickness pixels long: 9 at
			// thickness 1.
			double A = Math.Atan2(To.Y - From.Y, To.X - From.X), L = 6 + 3 * LineThickness;
			foreach (double D in new[] { 2.6, -2.6 })
				G.DrawLine(Pen, To, new PointF((float)(To.X + L * Math.Cos(A + D)), (float)(To.Y + L * Math.Sin(A + D))));
		}

		// TextOrigin 0, 1, 2 puts the origin point at the left, center, right (top, middle, bottom) of the text
		static void DrawText(double X, double Y, string Label) =>
			Paint(G => {
				using (var Font = new Font(SystemFonts.DefaultFont.FontFamily, TextSize, GraphicsUnit.Pixel))
				using (var B = new SolidBrush(ToColor(TextColor))) {
					var Size = G.MeasureString(Label, Font);
					var P = Device(X, Y);
					// TextOrigin 0, 1 or 2 shifts the text by none, half or all of its measured
					// size.
					G.DrawString(Label, Font, B, P.X - Size.Width * TextOriginX / 2, P.Y - Size.Height * TextOriginY / 2);
				}
			}, TextColor);
		#endregion

		#region Status
		// Status.AngleUnit
		public static double AngleUnit = 1;
		// Status.UnitAngle
		public static double UnitAngle = 1;
		// Status.ErrorContext
		public static void* ErrorContext;
		// Status.JpegQuality
		public static int JpegQuality = 85;
		// Status.RgbLumaDefault
		public static miriRex.ColorComponents RgbLumaDefault = miriRex.ColorComponents.Value_HSV;
		// Status.Shallow
		public static bool Shallow;
		// Status.SIMDLevel
		public static miriRex.SIMDLevels SIMDLevel;

		static readonly int* ErrorSlot = (int*)@new(sizeof(int));                  // the error code of the last failure
		static miriRex.PredefinedBehaviors Behavior = miriRex.PredefinedBehaviors.PrintIt;
		static string ErrorMessage = "", ErrorFunction = "";
		static IntPtr AsciiErrorText, UnicodeErrorText, AsciiFunctionText, UnicodeFunctionText, TextFontName, AsciiVersionText, UnicodeVersionText;
		static readonly Dictionary<int, Stopwatch> Watches = new Dictionary<int, Stopwatch>();
		static readonly Dictionary<int, Stopwatch> Runs = new Dictionary<int, Stopwatch>();
		static readonly Dictionary<int, DateTime> Deadlines = new Dictionary<int, DateTime>();
		static readonly object Section = new object();
		const string Version = "1.0";

		// Status.Error
		public static void* GetError() => ErrorSlot;

		// Status.AsciiError
		public static sbyte* GetAsciiError() => AsciiCopy(ref AsciiErrorText, ErrorMessage);
		// Status.UnicodeError
		public static char* GetUnicodeError() => UnicodeCopy(ref UnicodeErrorText, ErrorMessage);
		// Status.AsciiFunction
		public static sbyte* GetAsciiFunction() => AsciiCopy(ref AsciiFunctionText, ErrorFunction);
		// Status.UnicodeFunction
		public static char* GetUnicodeFunction() => UnicodeCopy(ref UnicodeFunctionText, ErrorFunction);
		// Status.AsciiVersion
		public static sbyte* GetAsciiVersion() => AsciiCopy(ref AsciiVersionText, Version);
		// Status.UnicodeVersion
		public static char* GetUnicodeVersion() => UnicodeCopy(ref UnicodeVersionText, Version);

		// Status.IgnoreError: the selector of a behavior
		public static void* IgnoreError() => Selector(miriRex.PredefinedBehaviors.IgnoreIt);
		// Status.ThrowError
		public static void* ThrowError() => Selector(miriRex.PredefinedBehaviors.ThrowIt);
		// Status.ShowError
		public static void* ShowError() => Selector(miriRex.PredefinedBehaviors.ShowIt);
		// Status.PrintError
		public static void* PrintError() => Selector(miriRex.PredefinedBehaviors.PrintIt);
		// Status.AssertError
		public static void* AssertError() => Selector(miriRex.PredefinedBehaviors.AssertIt);

		// Status.ErrorCallback
		public static void* ErrorCallback() => Selector(Behavior);

		// Status.ErrorBehavior
		public static void ErrorBehavior(miriRex.PredefinedBehaviors Behavior) => Module1.Behavior = Behavior;

		// Status.Raise
		public static bool Raise(miriRex.ErrorCodes Code, sbyte* Function) => Raise(Code, new string(Function), Code.ToString());

		// Records a failure and reacts as ErrorBehavior says; false unless Code is NoError
		internal static bool Raise(miriRex.ErrorCodes Code, string Function, string Message) {
			*ErrorSlot = (int)Code;
			ErrorFunction = Function;
			ErrorMessage = Message;
			// NoError is still recorded, along with its function and message, but causes no
			// reaction.
			if (Code == miriRex.ErrorCodes.NoError) return true;
			switch (Behavior) {
				case miriRex.PredefinedBehaviors.ThrowIt: throw new Exception(Function + ": " + Message);
				case miriRex.PredefinedBehaviors.ShowIt: MessageBox.Show(Message, Function); break;
				case miriRex.PredefinedBehaviors.PrintIt: Console.WriteLine(Function + ": " + Message); break;
				case miriRex.PredefinedBehaviors.AssertIt: Trace.Assert(false, Function + ": " + Message); break;
			}
			return false;
		}

		/// <summary>
		/// Adding 1 keeps the selector from being null even for a behavior of value 0.
		/// </summary>
		static void* Selector(miriRex.PredefinedBehaviors B) => (void*)(1 + (int)B);

		// Status.FromDegrees
		public static double FromDegrees() => Math.PI / 180;
		// Status.FromRadians
		public static double FromRadians() => 1;
		// Status.ToDegrees
		public static double ToDegrees() => 180 / Math.PI;
		// Status.ToRadians
		public static double ToRadians() => 1;

		// Status.StartWatch: Accumulate keeps the time of the earlier runs
		public static void StartWatch(int Index, bool Accumulate) {
			// A new total is started when none exists yet or when Accumulate is false.
			if (!Watches.TryGetValue(Index, out var Total) || !Accumulate) Watches[Index] = Total = new Stopwatch();
			Total.Start();
			Runs[Index] = Stopwatch.StartNew();
		}

		// Status.ReadWatch: the milliseconds of all runs, or of the Current one only
		public static int ReadWatch(int Index, bool Current) {
			// An index never started reads as 0.
			var Watch = Current ? (Runs.TryGetValue(Index, out var Run) ? Run : null) : (Watches.TryGetValue(Index, out var Total) ? Total : null);
			return Watch == null ? 0 : (int)Watch.ElapsedMilliseconds;
		}

		// Status.Timeout: Delay in milliseconds
		public static void Timeout(int Index, int Delay) => Deadlines[Index] = DateTime.UtcNow.AddMilliseconds(Delay);

		// Status.Expired
		public static bool Expired(int Index) => !Deadlines.TryGetValue(Index, out var Deadline) || DateTime.UtcNow >= Deadline;

		// Status.Wait: Delay in milliseconds
		public static void Wait(double Delay) => Thread.Sleep(TimeSpan.FromMilliseconds(Math.Max(0, Delay)));

		// Status.Key: the code of the key pressed on the console, 0 when none
		public static int Key(bool Wait) {
			if (Console.IsInputRedirected) {
				// Console.KeyAvailable throws when input is redirected, so without Wait this
				// returns 0; the -1 of end of input also becomes 0.
				int C = Wait ? Console.Read() : -1;
				return Math.Max(0, C);
			}
			return Wait || Console.KeyAvailable ? Console.ReadKey(true).KeyChar : 0;
		}

		// Status.AttachThread: the engine's state is shared by all threads, so a thread has nothing of its own to create or free
		public static void AttachThread() { }
		// Status.ReleaseThread
		public static void ReleaseThread() { }

		// Status.EnterSection
		public static void EnterSection() => Monitor.Enter(Section);
		// Status.LeaveSection
		public static void LeaveSection() => Monitor.Exit(Section);

		// Keeps a copy of a string in unmanaged memory, in place of the previous one
		static sbyte* AsciiCopy(ref IntPtr Slot, string Text) {
			// Freeing a zero slot does nothing. Each pointer returned stays valid only until the
			// next call that uses the same slot.
			Marshal.FreeHGlobal(Slot);
			Slot = Marshal.StringToHGlobalAnsi(Text);
			return (sbyte*)Slot;
		}

		static char* UnicodeCopy(ref IntPtr Slot, string Text) {
			Marshal.FreeHGlobal(Slot);
			Slot = Marshal.StringToHGlobalUni(Text);
			return (char*)Slot;
		}
		#endregion

		#region Quad
		// Quad.Handle
		public static miriRex.DraggingHandles DraggedHandle;
		// Quad.HandleOctant
		public static int HandleOctant;

		static double QuadDragX, QuadDragY;                                       // the image point last dragged

		// Quad.Set
		public static void Set(miriRex.Quad* This, int XLeft, int YTop, int Width, int Height) =>
			SetOrigin(This, XLeft, YTop, Width, Height, 0, 0);

		// Quad.SetOrigin: the upper left corner, where the top side begins
		public static void SetOrigin(miriRex.Quad* This, double Xo, double Yo, double Width, double Height, double Angle, double Bend) {
			Place(This, Xo, Yo, Width, Height, Angle * AngleUnit, Bend * AngleUnit);
			if (This->B != 0) {
				double Phi = StartPolar(This), Rt = TopRadius(This);
				// Place stored the given point as the center of curvature; move the center so the
				// top side begins at Xo, Yo instead.
				This->X = Xo - Rt * Math.Cos(Phi);
				This->Y = Yo - Rt * Math.Sin(Phi);
			}
		}

		// Quad.SetMiddle: the meeting point of the medians
		public static void SetMiddle(miriRex.Quad* This, double Xm, double Ym, double Width, double Height, double Angle, double Bend) {
			// The zone is placed at 0, 0 and then translated, because a shift of X, Y moves every
			// point of the zone alike.
			Place(This, 0, 0, Width, Height, Angle * AngleUnit, Bend * AngleUnit);
			var M = QuadPoint(This, Width / 2, Height / 2);
			This->X = Xm - M.X;
			This->Y = Ym - M.Y;
		}

		// Quad.SetCenter: the center of curvature; a straight zone is centered on its middle
		public static void SetCenter(miriRex.Quad* This, double Xc, double Yc, double Width, double Height, double Angle, double Bend) {
			if (Bend == 0) SetMiddle(This, Xc, Yc, Width, Height, Angle, Bend);
			else Place(This, Xc, Yc, Width, Height, Angle * AngleUnit, Bend * AngleUnit);
		}

		// A thin full circle of the given radius, starting at the given angle
		public static void SetCenter(miriRex.Quad* This, double Xc, double Yc, double Radius, double Angle) =>
			Place(This, Xc, Yc, 2 * Math.PI * Radius, 0, Angle * AngleUnit + Math.PI / 2, 2 * Math.PI);

		// Quad.SetWedge
		public static void SetWedge(miriRex.Quad* This, double Xc, double Yc, double InnerRadius, double OuterRadius, double BegAngle, double EndAngle) {
			double Bend = (EndAngle - BegAngle) * AngleUnit, Sign = Math.Sign(Bend);
			// The length is the arc at the mean radius, and the sign-dependent quarter turn makes
			// StartPolar equal BegAngle. With radii 10 and 30 over 90° this gives W ≈ 31.4, H = 20
			// and a top radius of 30, so the top is the outer side.
			Place(This, Xc, Yc, (InnerRadius + OuterRadius) / 2 * Math.Abs(Bend), OuterRadius - InnerRadius, BegAngle * AngleUnit + Sign * Math.PI / 2, Bend);
		}

		// Stores the geometry and sets the flags that follow from it; Middle is the caller's
		static void Place(miriRex.Quad* This, double X, double Y, double W, double H, double A, double B) {
			// C# % keeps the sign of the dividend, so a negative angle needs one more turn: -π/2
			// becomes 3π/2.
			A %= 2 * Math.PI;
			if (A < 0) A += 2 * Math.PI;
			This->X = X; This->Y = Y; This->W = W; This->H = H; This->A = A; This->B = B;
			// Only bit 32 carries over from before; every other flag is recomputed from the new
			// geometry.
			int Flags = This->Flags & 32;
			if (A == 0 && B == 0) Flags |= 1;
			if (H == 0) Flags |= 2;
			if (B != 0) Flags |= 4;
			// The tolerance lets a full turn computed from degrees still count as closed.
			if (Math.Abs(B) >= 2 * Math.PI - 1e-9) Flags |= 8;
			// Flag 16 marks a curved zone whose inner side has shrunk to the center: for B > 0 the
			// inner side is the bottom, at radius TopRadius - H; for B < 0 it is the top. For
			// example W = 10, B = 1, H = 20 gives a top radius of 20 and a bottom radius of 0, so
			// the flag is set.
			if (B != 0 && (B > 0 ? TopRadius(This) - H : TopRadius(This)) <= 1e-9) Flags |= 16;
			This->Flags = (byte)Flags;
		}

		// A curved zone: the top side has radius TopRadius and starts at the polar angle StartPolar
		static double TopRadius(miriRex.Quad* Q) => Q->W / Math.Abs(Q->B) + Math.Sign(Q->B) * Q->H / 2;
		/// <summary>
		/// In a curved zone X, Y hold the center of curvature, not a corner. A is the direction the
		/// top side leaves its start, as in the straight case, so the start lies a quarter turn
		/// from A, on the side opposite the turn.
		/// </summary>
		static double StartPolar(miriRex.Quad* Q) => Q->A - Math.Sign(Q->B) * Math.PI / 2;

		// The image point at U along the top side and V down from it
		static PointD QuadPoint(miriRex.Quad* Q, double U, double V) {
			if (Q->B == 0) {
				double C = Math.Cos(Q->A), S = Math.Sin(Q->A);
				return new PointD(Q->X + U * C - V * S, Q->Y + U * S + V * C);
			}
			// The angle grows by B over the full length W, so U is arc length on the middle line
			// and V moves toward the center when B > 0.
			double Phi = StartPolar(Q) + Q->B * U / Q->W, R = TopRadius(Q) - Math.Sign(Q->B) * V;
			return new PointD(Q->X + R * Math.Cos(Phi), Q->Y + R * Math.Sin(Phi));
		}

		// The reverse of QuadPoint
		static PointD QuadCoordinates(miriRex.Quad* Q, double X, double Y) {
			if (Q->B == 0) {
				double C = Math.Cos(Q->A), S = Math.Sin(Q->A), Dx = X - Q->X, Dy = Y - Q->Y;
				return new PointD(Dx * C + Dy * S, -Dx * S + Dy * C);
			}
			double Phi = Math.Atan2(Y - Q->Y, X - Q->X) - StartPolar(Q), Turn = 2 * Math.PI;
			// The polar offset is brought into [0, 2π) for B > 0 and into (-2π, 0] for B < 0, so
			// that dividing by B gives a nonnegative U. For example B < 0 and a raw offset of 0.5
			// give about -5.78.
			Phi = Q->B > 0 ? (Phi % Turn + Turn) % Turn : -((-Phi % Turn + Turn) % Turn);
			double R = Math.Sqrt((X - Q->X) * (X - Q->X) + (Y - Q->Y) * (Y - Q->Y));
			return new PointD(Phi / Q->B * Q->W, (TopRadius(Q) - R) * Math.Sign(Q->B));
		}

		struct PointD {
			public double X, Y;
			public PointD(double X, double Y) { this.X = X; this.Y = Y; }
		}

		// Quad.Sample: Dst gets one pixel per unit along and across the zone
		public static void Sample(miriRex.Quad* This, miriRex.Image* Src, miriRex.Image* Dst, bool Interpolate) {
			// Sizes are rounded and kept at 1 or more.
			int W = Math.Max(1, (int)Math.Round(This->W)), H = Math.Max(1, (int)Math.Round(This->H));
			afr(Dst, W, H, (miriRex.PixelTypes)Src->Type, null, 0, 0);
			for (int V = 0; V < H; V++)
				for (int U = 0; U < W; U++) {
					// A thin zone is sampled along its top side.
					var P = QuadPoint(This, U + 0.5, This->H == 0 ? 0 : V + 0.5);
					if (IsColor(Src->Type)) {
						// Color pixels are taken from the nearest pixel, and those falling outside
						// Src are left unwritten.
						int X = (int)Math.Floor(P.X), Y = (int)Math.Floor(P.Y);
						if (X >= 0 && Y >= 0 && X < Src->Width && Y < Src->Height) {
							GetColor(Src, X, Y, out int B, out int G, out int R, out int A);
							SetColor(Dst, U, V, B, G, R, A);
						}
					} else
						SetGray(Dst, U, V, Interpolate ? Bilinear(Src, P.X - 0.5, P.Y - 0.5) : Nearest(Src, P.X, P.Y));
				}
		}

		static double Nearest(miriRex.Image* I, double X, double Y) {
			int Xi = (int)Math.Floor(X), Yi = (int)Math.Floor(Y);
			return Xi >= 0 && Yi >= 0 && Xi < I->Width && Yi < I->Height ? GetGray(I, Xi, Yi) : 0;
		}

		// Bilinear interpolation between pixel centers, clamped at the borders
		internal static double Bilinear(miriRex.Image* I, double X, double Y) {
			// Points more than half a pixel outside give 0; those within the border half pixel are
			// clamped to the edge.
			if (X < -0.5 || Y < -0.5 || X > I->Width - 0.5 || Y > I->Height - 0.5) return 0;
			X = Math.Max(0, Math.Min(I->Width - 1, X));
			Y = Math.Max(0, Math.Min(I->Height - 1, Y));
			// X1 and Y1 are clamped so the last column and row do not read past the image.
			int X0 = (int)X, Y0 = (int)Y, X1 = Math.Min(X0 + 1, I->Width - 1), Y1 = Math.Min(Y0 + 1, I->Height - 1);
			double Fx = X - X0, Fy = Y - Y0;
			return (GetGray(I, X0, Y0) * (1 - Fx) + GetGray(I, X1, Y0) * Fx) * (1 - Fy) + (GetGray(I, X0, Y1) * (1 - Fx) + GetGray(I, X1, Y1) * Fx) * Fy;
		}

		// Quad.Draw
		public static void Draw(miriRex.Quad* This, bool Anchors, bool Handles) {
			// A curved outline gets 16 segments per radian, at least 8; a straight one needs one
			// per side.
			int N = This->B == 0 ? 1 : Math.Max(8, (int)(Math.Abs(This->B) * 16));
			var Outline = new List<PointF>();
			for (int i = 0; i <= N; i++) Outline.Add(ToDevice(QuadPoint(This, This->W * i / N, 0)));
			// The bottom side runs backward so the outline does not cross itself.
			for (int i = N; i >= 0; i--) Outline.Add(ToDevice(QuadPoint(This, This->W * i / N, This->H)));
			Polyline(Outline.ToArray(), true, 0);
			foreach (var H in QuadHandles(This, Anchors))
				if (Anchors) Cross(H.Item2.X, H.Item2.Y, HandleSize);
				else if (Handles) Handle(H.Item2.X, H.Item2.Y, H.Item1 == miriRex.DraggingHandles.AllHandle, HandleSize);
		}

		static PointF ToDevice(PointD P) => Device(P.X, P.Y);

		// The handles (or the nine anchors) of a zone, at its corners, the middles of its sides and its middle
		static List<Tuple<miriRex.DraggingHandles, PointD>> QuadHandles(miriRex.Quad* Q, bool Anchors) {
			var List = new List<Tuple<miriRex.DraggingHandles, PointD>>();
			miriRex.DraggingHandles[] Names = Anchors
				? new[] { miriRex.DraggingHandles.NWAnchor, miriRex.DraggingHandles.NMAnchor, miriRex.DraggingHandles.NEAnchor, miriRex.DraggingHandles.MWAnchor,
					miriRex.DraggingHandles.MMAnchor, miriRex.DraggingHandles.MEAnchor, miriRex.DraggingHandles.SWAnchor, miriRex.DraggingHandles.SMAnchor, miriRex.DraggingHandles.SEAnchor }
				: new[] { miriRex.DraggingHandles.NWHandle, miriRex.DraggingHandles.NHandle, miriRex.DraggingHandles.NEHandle, miriRex.DraggingHandles.WHandle,
					miriRex.DraggingHandles.AllHandle, miriRex.DraggingHandles.EHandle, miriRex.DraggingHandles.SWHandle, miriRex.DraggingHandles.SHandle, miriRex.DraggingHandles.SEHandle };
			for (int i = 0; i < 9; i++)
				List.Add(Tuple.Create(Names[i], QuadPoint(Q, Q->W * (i % 3) / 2, Q->H * (i / 3) / 2)));
			return List;
		}

		// Quad.HitHandle: the handle within reach of the cursor, given in device coordinates
		public static miriRex.DraggingHandles HitHandle(miriRex.Quad* This, double XCursor, double YCursor, bool Anchors) {
			// The reach is HandleSize device pixels turned into image units and measured as the
			// larger of the x and y distances.
			double X = ToImageX(XCursor), Y = ToImageY(YCursor), Nearest = HandleSize / Zoom;
			DraggedHandle = miriRex.DraggingHandles.NoHandle;
			var Middle = QuadPoint(This, This->W / 2, This->H / 2);
			foreach (var H in QuadHandles(This, Anchors)) {
				double Distance = Math.Max(Math.Abs(H.Item2.X - X), Math.Abs(H.Item2.Y - Y));
				// With <=, a later handle at the same distance takes over.
				if (Distance <= Nearest) {
					Nearest = Distance;
					DraggedHandle = H.Item1;
					// The direction from the middle to the handle, in eighths of a turn; adding 8
					// before % 8 keeps the result in 0..7. A handle straight right of the middle
					// gives 0, one below it gives 2.
					HandleOctant = (int)Math.Round(Math.Atan2(H.Item2.Y - Middle.Y, H.Item2.X - Middle.X) / (Math.PI / 4) + 8) % 8;
				}
			}
			var L = QuadCoordinates(This, X, Y);
			// A press inside the zone grabs the whole zone, but only when handles, not anchors,
			// are in use.
			if (DraggedHandle == miriRex.DraggingHandles.NoHandle && !Anchors && L.X >= 0 && L.X <= This->W && L.Y >= 0 && L.Y <= This->H)
				DraggedHandle = miriRex.DraggingHandles.AllHandle;
			// The press point becomes the base of the first Drag step.
			QuadDragX = X;
			QuadDragY = Y;
			return DraggedHandle;
		}

		// Quad.Drag: within the image bounds
		public static void Drag(miriRex.Quad* This, double XCursor, double YCursor, miriRex.Image* Src) =>
			Drag(This, XCursor, YCursor, Src->Width, Src->Height);

		public static void Drag(miriRex.Quad* This, double XCursor, double YCursor, int Width, int Height) {
			// The cursor is clamped to the image, so nothing can be dragged past its edges.
			double X = Math.Max(0, Math.Min(Width, ToImageX(XCursor))), Y = Math.Max(0, Math.Min(Height, ToImageY(YCursor)));
			var Handle = DraggedHandle;
			if (Handle == miriRex.DraggingHandles.NoHandle) return;
			// Every value from NWAnchor onward counts as an anchor.
			if (Handle == miriRex.DraggingHandles.AllHandle || Handle >= miriRex.DraggingHandles.NWAnchor) {
				This->X += X - QuadDragX;                                             // an anchor or the whole zone moves with the cursor
				This->Y += Y - QuadDragY;
			} else {
				var L = QuadCoordinates(This, X, Y);
				double U0 = 0, V0 = 0, U1 = This->W, V1 = This->H;
				// The side to move comes from the handle's name. N and S prefixes move the top or
				// bottom, and names ending in WHandle or EHandle move the left or right. NoHandle
				// and AllHandle have already been dealt with.
				string Name = Handle.ToString();
				// The Min and Max keep opposite sides from crossing; at worst the zone collapses
				// to zero size.
				if (Name.StartsWith("N")) V0 = Math.Min(L.Y, V1);
				if (Name.StartsWith("S")) V1 = Math.Max(L.Y, V0);
				if (Name.EndsWith("WHandle")) U0 = Math.Min(L.X, U1);
				if (Name.EndsWith("EHandle")) U1 = Math.Max(L.X, U0);
				// A thin zone keeps a height of zero.
				if ((This->Flags & 2) != 0) V0 = V1 = 0;                            // a thin zone keeps no height
				// The bend shrinks in proportion to the length that remains.
				double Bend = This->B == 0 ? 0 : This->B * (U1 - U0) / This->W;
				var Origin = QuadPoint(This, U0, V0);
				// The new start lies further along the arc, so its direction has turned by B * U0
				// / W.
				double Angle = This->A + (This->B == 0 ? 0 : This->B * U0 / This->W);
				double Radius = This->B == 0 ? 0 : TopRadius(This) - Math.Sign(This->B) * V0;
				// Place derives the top radius from W, so W is taken at the new middle radius to
				// make that top radius come out as Radius.
				Place(This, Origin.X, Origin.Y, Bend == 0 ? U1 - U0 : (Radius - Math.Sign(Bend) * (V1 - V0) / 2) * Math.Abs(Bend), V1 - V0, Angle, Bend);
				// Place has stored the new top start as the center of curvature; shift it back so
				// the top side starts at Origin.
				if (This->B != 0) {
					double Phi = StartPolar(This);
					This->X = Origin.X - Radius * Math.Cos(Phi);
					This->Y = Origin.Y - Radius * Math.Sin(Phi);
				}
			}
			QuadDragX = X;
			QuadDragY = Y;
		}
		#endregion
	}
}
