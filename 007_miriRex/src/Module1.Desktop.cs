using System;

namespace miriRexNET {
	static unsafe partial class Module1 {
		// Graph.AlphaRendering
		public static miriRex.AlphaModes AlphaRendering;
		// Status.AngleUnit
		public static double AngleUnit;
		// Graph.Arc
		public static void Arc(double p0, double p1, double p2, double p3, double p4, bool p5, int p6) => throw new NotImplementedException("Arc");
		// Status.AssertError
		public static void* AssertError() => throw new NotImplementedException("AssertError");
		// Status.AttachThread
		public static void AttachThread() => throw new NotImplementedException("AttachThread");
		// Graph.AutoColor
		public static bool AutoColor;
		// Graph.Box
		public static void Box(double p0, double p1, double p2, double p3) => throw new NotImplementedException("Box");
		// Graph.Circle
		public static void Circle(double p0, double p1, double p2) => throw new NotImplementedException("Circle");
		// Graph.Cross
		public static void Cross(double p0, double p1, int p2) => throw new NotImplementedException("Cross");
		// Graph.Dot
		public static void Dot(double p0, double p1, int p2) => throw new NotImplementedException("Dot");
		// Graph.DotColor
		public static miriRex.PredefinedColors DotColor;
		// Quad.Drag
		public static void Drag(miriRex.Quad* p0, double p1, double p2, miriRex.Image* p3) => throw new NotImplementedException("Drag");
		public static void Drag(miriRex.Quad* p0, double p1, double p2, int p3, int p4) => throw new NotImplementedException("Drag");
		// Quad.Handle
		public static miriRex.DraggingHandles DraggedHandle;
		// Quad.Draw
		public static void Draw(miriRex.Quad* p0, bool p1, bool p2) => throw new NotImplementedException("Draw");
		// Graph.UseGraphics, Graph.ReleaseGraphics, Graph.DrawTo
		public static void** DrawTo() => throw new NotImplementedException("DrawTo");
		// Graph.DrawToDefault
		public static void* DrawToDefault;
		// Graph.DrawToImage
		public static void DrawToImage(miriRex.Image* p0) => throw new NotImplementedException("DrawToImage");
		// Graph.Ellipse
		public static void Ellipse(double p0, double p1, double p2, double p3, double p4) => throw new NotImplementedException("Ellipse");
		// Graph.EllipseArc
		public static void EllipseArc(double p0, double p1, double p2, double p3, double p4, double p5, double p6, bool p7, bool p8, int p9) => throw new NotImplementedException("EllipseArc");
		// Status.EnterSection
		public static void EnterSection() => throw new NotImplementedException("EnterSection");
		// Graph.EraseWindow
		public static void EraseWindow(miriRex.PredefinedColors p0) => throw new NotImplementedException("EraseWindow");
		// Status.ErrorBehavior
		public static void ErrorBehavior(miriRex.PredefinedBehaviors p0) => throw new NotImplementedException("ErrorBehavior");
		// Status.ErrorCallback
		public static void* ErrorCallback() => throw new NotImplementedException("ErrorCallback");
		// Status.ErrorContext
		public static void* ErrorContext;
		// Status.Expired
		public static bool Expired(int p0) => throw new NotImplementedException("Expired");
		// Graph.FillColor
		public static miriRex.PredefinedColors FillColor;
		// Status.FromDegrees
		public static double FromDegrees() => throw new NotImplementedException("FromDegrees");
		// Status.FromRadians
		public static double FromRadians() => throw new NotImplementedException("FromRadians");
		// Status.AsciiError
		public static sbyte* GetAsciiError() => throw new NotImplementedException("GetAsciiError");
		// Status.AsciiFunction
		public static sbyte* GetAsciiFunction() => throw new NotImplementedException("GetAsciiFunction");
		// Status.AsciiVersion
		public static sbyte* GetAsciiVersion() => throw new NotImplementedException("GetAsciiVersion");
		// Status.Error
		public static void* GetError() => throw new NotImplementedException("GetError");
		// Graph.GetTextFont
		public static sbyte* GetTextFont() => throw new NotImplementedException("GetTextFont");
		// Status.UnicodeError
		public static sbyte* GetUnicodeError() => throw new NotImplementedException("GetUnicodeError");
		// Status.UnicodeFunction
		public static sbyte* GetUnicodeFunction() => throw new NotImplementedException("GetUnicodeFunction");
		// Status.UnicodeVersion
		public static sbyte* GetUnicodeVersion() => throw new NotImplementedException("GetUnicodeVersion");
		// Graph.Handle
		public static void Handle(double p0, double p1, bool p2, int p3) => throw new NotImplementedException("Handle");
		// Quad.HandleOctant
		public static int HandleOctant;
		// Quad.HitHandle
		public static miriRex.DraggingHandles HitHandle(miriRex.Quad* p0, double p1, double p2, bool p3) => throw new NotImplementedException("HitHandle");
		// Status.IgnoreError
		public static void* IgnoreError() => throw new NotImplementedException("IgnoreError");
		// Status.JpegQuality
		public static int JpegQuality;
		// Status.Key
		public static int Key(bool p0) => throw new NotImplementedException("Key");
		// Status.LeaveSection
		public static void LeaveSection() => throw new NotImplementedException("LeaveSection");
		// Graph.Line
		public static void Line(double p0, double p1, double p2, double p3, int p4) => throw new NotImplementedException("Line");
		// Graph.LineColor
		public static miriRex.PredefinedColors LineColor;
		// Graph.LineThickness
		public static int LineThickness;
		// Graph.Offset
		public static void Offset() => throw new NotImplementedException("Offset");
		public static void Offset(int p0, int p1) => throw new NotImplementedException("Offset");
		// Status.PrintError
		public static void* PrintError() => throw new NotImplementedException("PrintError");
		// Status.Raise
		public static bool Raise(miriRex.ErrorCodes p0, sbyte* p1) => throw new NotImplementedException("Raise");
		// Status.ReadWatch
		public static int ReadWatch(int p0, bool p1) => throw new NotImplementedException("ReadWatch");
		// Graph.Rectangle
		public static void Rectangle(double p0, double p1, double p2, double p3, double p4) => throw new NotImplementedException("Rectangle");
		// Graph.ReleaseImage
		public static void ReleaseImage(miriRex.Image* p0) => throw new NotImplementedException("ReleaseImage");
		// Status.ReleaseThread
		public static void ReleaseThread() => throw new NotImplementedException("ReleaseThread");
		// Graph.Resolution
		public static double Resolution;
		// Status.RgbLumaDefault
		public static miriRex.ColorComponents RgbLumaDefault;
		// Quad.Sample
		public static void Sample(miriRex.Quad* p0, miriRex.Image* p1, miriRex.Image* p2, bool p3) => throw new NotImplementedException("Sample");
		// Quad.Set
		public static void Set(miriRex.Quad* p0, int p1, int p2, int p3, int p4) => throw new NotImplementedException("Set");
		// Quad.SetCenter
		public static void SetCenter(miriRex.Quad* p0, double p1, double p2, double p3, double p4) => throw new NotImplementedException("SetCenter");
		public static void SetCenter(miriRex.Quad* p0, double p1, double p2, double p3, double p4, double p5, double p6) => throw new NotImplementedException("SetCenter");
		// Quad.SetMiddle
		public static void SetMiddle(miriRex.Quad* p0, double p1, double p2, double p3, double p4, double p5, double p6) => throw new NotImplementedException("SetMiddle");
		// Quad.SetOrigin
		public static void SetOrigin(miriRex.Quad* p0, double p1, double p2, double p3, double p4, double p5, double p6) => throw new NotImplementedException("SetOrigin");
		// Quad.SetWedge
		public static void SetWedge(miriRex.Quad* p0, double p1, double p2, double p3, double p4, double p5, double p6) => throw new NotImplementedException("SetWedge");
		// Status.Shallow
		public static bool Shallow;
		// Status.ShowError
		public static void* ShowError() => throw new NotImplementedException("ShowError");
		// Status.SIMDLevel
		public static miriRex.SIMDLevels SIMDLevel;
		// Graph.SmoothZoom
		public static bool SmoothZoom;
		// Status.StartWatch
		public static void StartWatch(int p0, bool p1) => throw new NotImplementedException("StartWatch");
		// Graph.Text
		public static void Text(double p0, double p1, char* p2) => throw new NotImplementedException("Text");
		public static void Text(double p0, double p1, sbyte* p2) => throw new NotImplementedException("Text");
		// Graph.TextColor
		public static miriRex.PredefinedColors TextColor;
		// Graph.TextOrigin
		public static void TextOrigin(int p0, int p1) => throw new NotImplementedException("TextOrigin");
		// Graph.TextSize
		public static int TextSize;
		// Status.ThrowError
		public static void* ThrowError() => throw new NotImplementedException("ThrowError");
		// Status.Timeout
		public static void Timeout(int p0, int p1) => throw new NotImplementedException("Timeout");
		// Status.ToDegrees
		public static double ToDegrees() => throw new NotImplementedException("ToDegrees");
		// Status.ToRadians
		public static double ToRadians() => throw new NotImplementedException("ToRadians");
		// Status.UnitAngle
		public static double UnitAngle;
		// Status.Wait
		public static void Wait(double p0) => throw new NotImplementedException("Wait");
		// Graph.WaitClose
		public static void WaitClose() => throw new NotImplementedException("WaitClose");
		// Graph.Zoom
		public static double Zoom;
	}
}
