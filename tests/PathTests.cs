using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using miriRexNET;
using Xunit;

public class PathTests
{
	static miriRexNET.Path Polygon(bool Closed, params int[] XY)
	{
		var P = new miriRexNET.Path();
		for (int i = 0; i < XY.Length; i += 2) P.Append(XY[i], XY[i + 1]);
		P.Closed = Closed;
		return P;
	}

	// The sites as (X, Y) pairs, read through Buffer
	static Tuple<int, int>[] Sites(miriRexNET.Path P) =>
		Enumerable.Range(0, P.Length).Select(i => Tuple.Create((int)Marshal.ReadInt16(P.Buffer, 4 * i), (int)Marshal.ReadInt16(P.Buffer, 4 * i + 2))).ToArray();

	/// <summary>
	/// Sorting makes the comparison independent of start vertex and direction.
	/// </summary>
	static Tuple<int, int>[] Sorted(params int[] XY) =>
		Enumerable.Range(0, XY.Length / 2).Select(i => Tuple.Create(XY[2 * i], XY[2 * i + 1])).OrderBy(S => S).ToArray();

	[Fact]
	public void ConcavePolygonMeasuresAndHull()
	{
		using (var P = Polygon(true, 0, 0, 5, 0, 10, 0, 10, 10, 5, 5, 0, 10))
		using (var H = new miriRexNET.Path())
		{
			// This is the 10 x 10 square less the notch triangle (10, 10), (5, 5), (0, 10): 100 −
			// 25 = 75.
			Assert.Equal(75, P.Area());
			Assert.Equal(30 + 2 * Math.Sqrt(50), P.Perimeter(true), 9);
			// Sides measured by the larger of |dX| and |dY|: 10 + 10 + 5 + 5 + 10 = 40.
			Assert.Equal(40, P.Perimeter(false), 9);
			// With true, the collinear (5, 0) is dropped, leaving the four corners.
			P.ConvexHull(H, true);
			Assert.Equal(Sorted(0, 0, 10, 0, 10, 10, 0, 10), Sites(H).OrderBy(S => S).ToArray());
			Assert.Equal(100, H.Area());
			P.ConvexHull(H, false);                                             // keeps (5, 0) on the bottom side
			Assert.Equal(5, H.Length);
		}
	}

	[Fact]
	public void PolygonToRasterGivesAnEightConnectedLoop()
	{
		using (var P = Polygon(true, 0, 0, 10, 3, 4, 9))
		using (var R = new miriRexNET.Path())
		{
			P.PolygonToRaster(R);
			var S = Sites(R);
			// Each side takes as many steps as the larger of |dX| and |dY|: 10 + 6 + 9 = 25.
			Assert.Equal(25, S.Length);
			Assert.True(R.Closed);
			for (int i = 0; i < S.Length; i++)
			{
				var Next = S[(i + 1) % S.Length];
				// Consecutive sites, last to first included, differ by exactly one step.
				Assert.Equal(1, Math.Max(Math.Abs(Next.Item1 - S[i].Item1), Math.Abs(Next.Item2 - S[i].Item2)));
			}
			Assert.Contains(Tuple.Create(10, 3), S);
			Assert.Contains(Tuple.Create(4, 9), S);
		}
	}

	[Fact]
	public void SmoothDropsSmallDeviationsAndKeepsTheCorners()
	{
		using (var P = Polygon(true, 0, 0, 5, 1, 10, 0, 11, 5, 10, 10, 0, 10))
		using (var S = new miriRexNET.Path())
		{
			// (5, 1) and (11, 5) lie 1 pixel off the square's sides, within the tolerance of 2.
			P.Smooth(S, 2);
			Assert.Equal(Sorted(0, 0, 10, 0, 10, 10, 0, 10), Sites(S).OrderBy(X => X).ToArray());
		}
	}

	[Fact]
	public void VectorizedRasterSquareGivesItsCorners()
	{
		using (var P = Polygon(true, 7, 2, 12, 2, 12, 12, 2, 12, 2, 2))       // the chain starts in the middle of a side
		using (var Chain = new miriRexNET.Path())
		using (var V = new miriRexNET.Path())
		using (var A = new ArcPath())
		{
			P.PolygonToRaster(Chain);
			Chain.Vectorize(V, 1);
			Assert.Equal(Sorted(2, 2, 12, 2, 12, 12, 2, 12), Sites(V).OrderBy(S => S).ToArray());
			Assert.True(V.Closed);
			Chain.Vectorize(A, 1);
			Assert.Equal(4, A.Length);
			Assert.True(A.Closed);
		}
	}

	[Fact]
	public void VertexIsHitDraggedInsertedAndDeletedAtTheZoom()
	{
		using (var P = Polygon(false, 10, 10, 30, 10, 30, 30))
		{
			Graph.Zoom = 2;
			Graph.Offset();
			// At zoom 2 the vertex (30, 10) shows at (60, 20), and (61, 19) is one screen pixel
			// off.
			Assert.Equal(DraggingHandles.AllHandle, P.HitHandle(61, 19));
			Assert.Equal(1, P.HitIndex);
			// Screen (80, 40) is image (40, 20).
			P.Drag(80, 40);
			Assert.Equal(Tuple.Create(40, 20), Sites(P)[1]);
			// Screen (100, 40) becomes image (50, 20), inserted after the hit vertex.
			P.Insert(100, 40, false);
			Assert.Equal(Tuple.Create(50, 20), Sites(P)[2]);
			Assert.Equal(2, P.HitIndex);
			// Screen (24, 16) is image (12, 8), nearest to vertex 0.
			Assert.Equal(0, P.ClosestHandle(24, 16));
			// Removes vertex 0, the one ClosestHandle just chose.
			P.Delete();
			Assert.Equal(new[] { Tuple.Create(40, 20), Tuple.Create(50, 20), Tuple.Create(30, 30) }, Sites(P));
			Assert.Equal(DraggingHandles.NoHandle, P.HitHandle(20, 20));
			Assert.Equal(-1, P.HitIndex);
			// Graph is static, so the zoom is set back for the other tests.
			Graph.Zoom = 1;
		}
	}

	[Fact]
	public void PolygonsOverlapWhenSidesCrossOrOneHoldsTheOther()
	{
		using (var Square = Polygon(true, 0, 0, 10, 0, 10, 10, 0, 10))
		using (var Crossing = Polygon(true, 5, 5, 20, 5, 20, 20))
		using (var Inner = Polygon(true, 3, 3, 6, 3, 6, 6))
		using (var Far = Polygon(true, 20, 0, 30, 0, 30, 10))
		{
			Assert.True(Square.Overlapping(Crossing));
			// Inner crosses no side of Square but lies wholly inside it, in either order.
			Assert.True(Square.Overlapping(Inner));
			Assert.True(Inner.Overlapping(Square));
			Assert.False(Square.Overlapping(Far));
		}
	}

	[Fact]
	public void PathWrittenAndReadBackIsTheSame()
	{
		string File = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".path");
		// A negative X and one above 255 test the stored range.
		using (var P = Polygon(true, 1, 2, -3, 40, 500, 6))
		using (var Q = new miriRexNET.Path())
		{
			P.Write(File);
			Q.Read(File);
			Assert.Equal(Sites(P), Sites(Q));
			Assert.True(Q.Closed);
			System.IO.File.Delete(File);
			Status.ErrorBehavior(PredefinedBehaviors.IgnoreIt);
			Q.Read(File);
			Assert.Equal(ErrorCodes.CannotOpen, Status.Error);
			// Status also names the function that failed.
			Assert.Equal("Path::Read", Status.UnicodeFunction);
		}
	}

	[Fact]
	public void ArcPathIsDrawnAlongItsArc()
	{
		using (var A = new ArcPath())
		using (var B = new Bitmap(40, 50))
		{
			A.Append(10, 30, 10);                                               // a half circle over the chord to (30, 30)
			A.Append(30, 30, 0);
			Graph.Zoom = 1;
			Graph.Offset();
			Graph.LineColor = PredefinedColors.White;
			using (var G = Graphics.FromImage(B))
			{
				G.Clear(Color.Black);
				Graph.UseGraphics(G);
				A.Draw(0, false);
				Graph.ReleaseGraphics(G);
			}
			// The arc has center (20, 30) and radius 10, so (20, 20) is its top and (13, 23) lies
			// about 9.9 from the center. The center and the point below it stay black.
			Assert.NotEqual(Color.Black.ToArgb(), B.GetPixel(20, 20).ToArgb());
			Assert.NotEqual(Color.Black.ToArgb(), B.GetPixel(13, 23).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), B.GetPixel(20, 30).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), B.GetPixel(20, 40).ToArgb());
		}
	}

	[Fact]
	public void ArcPathVertexIsHitAndDragged()
	{
		using (var A = new ArcPath())
		{
			A.Append(10, 10, 0);
			A.Append(30, 20, 5);
			Graph.Zoom = 2;
			Graph.Offset();
			// At zoom 2 the vertex (30, 20) shows at (60, 40), and (58, 42) is near enough to hit.
			Assert.Equal(DraggingHandles.AllHandle, A.HitHandle(58, 42));
			Assert.Equal(1, A.HitIndex);
			A.Drag(80, 80);
			Assert.Equal(DraggingHandles.NoHandle, A.HitHandle(60, 40));
			Assert.Equal(DraggingHandles.AllHandle, A.HitHandle(80, 80));
			Assert.Equal(1, A.ClosestHandle(70, 70));
			Graph.Zoom = 1;
		}
	}

	// Set when the collector has run a wrapper's Dispose(false) and its native object is gone
	static bool Released;
	/// <summary>
	/// This is null once the base Dispose has freed the native object. Released holds only if that
	/// happened from the finalizer.
	/// </summary>
	unsafe class DroppedPath : miriRexNET.Path { protected override void Dispose(bool Disposing) { base.Dispose(Disposing); Released = !Disposing && This == null; } }
	unsafe class DroppedPoly : Poly { protected override void Dispose(bool Disposing) { base.Dispose(Disposing); Released = !Disposing && This == null; } }
	unsafe class DroppedMorpho : Morpho { protected override void Dispose(bool Disposing) { base.Dispose(Disposing); Released = !Disposing && This == null; } }

	[Fact]
	public void UndisposedPathPolyAndMorphoAreReleasedByTheCollector()
	{
		foreach (Action Make in new Action[] { () => new DroppedPath(), () => new DroppedPoly(), () => new DroppedMorpho() })
		{
			Released = false;
			var T = new Thread(() => Make());                                   // no reference is left on this thread's stack
			T.Start();
			T.Join();
			GC.Collect();
			// Runs the pending finalizers before the check.
			GC.WaitForPendingFinalizers();
			Assert.True(Released);
		}
	}
}
