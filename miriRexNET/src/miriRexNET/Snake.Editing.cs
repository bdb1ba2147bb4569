using System;
using System.ComponentModel;

namespace miriRexNET;

public unsafe partial class Snake
{
	// Destroys the native snake when this wrapper owns it; a borrowed pointer is only forgotten.
	private void Release()
	{
		// Both tests must hold. A borrowed or already released snake skips the native destructor,
		// and nulling This makes a repeated Release harmless.
		if (Allocated && This != null)
		{
			Module1.miriRex_Snake__dtor(This);
			Module1.delete(This);
		}
		This = null;
	}

	[Description("Finds the vertex near the cursor, otherwise the curve near it (HitIndex is then the vertex before it); returns the handle of the vertex")]
	public DraggingHandles HitHandle(int CursorX, int CursorY)
	{
		miriRex.DraggingHandles result = Module1.miriRex_Snake__HitHandle(This, CursorX, CursorY);
		GC.KeepAlive(this);
		return (DraggingHandles)result;
	}

	[Description("Moves the vertex found by HitHandle along with the cursor")]
	public void Drag(int CursorX, int CursorY)
	{
		// Acts on the vertex picked by the last HitHandle call, so HitHandle has to run first.
		Module1.miriRex_Snake__Drag(This, CursorX, CursorY);
		GC.KeepAlive(this);
	}

	[Description("Inserts a vertex at the cursor, into the curve found by HitHandle, otherwise after the last vertex; it becomes the current vertex")]
	public void Insert(int CursorX, int CursorY)
	{
		Module1.miriRex_Snake__Insert(This, CursorX, CursorY);
		GC.KeepAlive(this);
	}

	[Description("Edges of the last inspection of a SnakeGauge: the minimum step and slope and the maximum span met by the given percentage of them, and the numbers of raising and falling edges")]
	public void Assess(double Fraction, out int Step, out int Slope, out int Span, out int Raising, out int Falling)
	{
		Module1.miriRex_Snake__Assess(This, Fraction, out Step, out Slope, out Span, out Raising, out Falling);
		GC.KeepAlive(this);
	}

	[Description("Minimum length of the intrusions and protrusions of a SnakeGauge, in pixels along the axis")]
	public int AnomaliesLength
	{
		// Seventh int of the native snake, at byte offset 6 × 4 = 24. It is read and written
		// directly, with no native call.
		get => ((int*)this.This)[6];
		set => ((int*)this.This)[6] = value;
	}
}
