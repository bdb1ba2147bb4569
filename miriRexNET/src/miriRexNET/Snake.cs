/*
 * Wraps a native snake shape through the pointer This, with the same ownership scheme as
 * Comparator. The parameterless constructor allocates and owns a 52-byte native object, while the
 * pointer constructor borrows one. Editing, registration and drawing calls pass This to Module1
 * routines. Handle, HitIndex, Length and Closed read fields of the native object directly.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace miriRexNET;

[Description("Free form shape that can describe the axis of a SnakeGauge")]
public unsafe partial class Snake : IDisposable
{
	public miriRex.Snake* This;
	public bool Allocated;

	[Description("Creates a void Snake object")]
	public Snake()
	{
		Allocated = true;
		// On null allocation This stays null; if the native constructor throws, the finally block
		// frees the block.
		miriRex.Snake* ptr = (miriRex.Snake*)Module1.@new(52u);
		bool Constructed = false;
		miriRex.Snake* result;
		try
		{
			if (ptr != null)
			{
				result = Module1.miriRex_Snake__ctor(ptr);
				Constructed = true;
			}
			else
			{
				result = null;
				Constructed = true;
			}
		}
		finally
		{
			if (!Constructed)
			{
				Module1.delete(ptr);
			}
		}

		This = result;
		GC.KeepAlive(this);
	}

	[Description("Initializing constructor (reserved)")]
	public Snake(miriRex.Snake* This)
	{
		// Borrowed pointer, so disposal does not destroy it.
		Allocated = false;
		this.This = This;
	}

	[Description("Empties the snake geometry")]
	public void Clear()
	{
		Module1.miriRex_Snake__Clear(This);
		GC.KeepAlive(this);
	}

	[Description("Make the Snake closed by joining the last vertex to the first")]
	public void Close([MarshalAs(UnmanagedType.U1)] bool Enable)
	{
		Module1.Close(This, Enable);
		GC.KeepAlive(this);
	}

	[Description("Removes the current point, if possible")]
	public void Delete()
	{
		Module1.miriRex_Snake__Delete(This);
		GC.KeepAlive(this);
	}

	[Description("Change the type of the current vertex")]
	[return: MarshalAs(UnmanagedType.U1)]
	public bool Retype(SectionType Type, [MarshalAs(UnmanagedType.U1)] bool CheckOnly)
	{
		bool result = Module1.Retype(This, (miriRex.SectionType)Type, CheckOnly);
		GC.KeepAlive(this);
		return result;
	}

	[Description("Type of the currently selected curve")]
	public SectionType HitType
	{
		get
		{
			miriRex.SectionType result = Module1.HitType(This);
			GC.KeepAlive(this);
			return (SectionType)result;
		}
	}

	[Description("Restore the snake in its original location")]
	public void Register()
	{
		Module1.Register(This);
		GC.KeepAlive(this);
	}

	[Description("Realign the snake to the image, using a Geometry tool")]
	public void Register(Geometry Transform)
	{
		// The three Register overloads either restore the stored location or realign using a
		// Geometry or a Locator instance chosen by Index.
		Module1.Register(This, Transform.This);
		GC.KeepAlive(this);
	}

	[Description("Realign the snake to the image, using a Locator tool")]
	public void Register(Locator Search, int Index)
	{
		Module1.Register(This, Search.This, Index);
		GC.KeepAlive(this);
	}

	[Description("Draws the snake geometry")]
	public void Draw([MarshalAs(UnmanagedType.U1)] bool Handles)
	{
		Module1.miriRex_Snake__Draw(This, Handles);
		GC.KeepAlive(this);
	}

	[Description("Draws a simplified snake representation (lines only)")]
	public void DrawPolyline([MarshalAs(UnmanagedType.U1)] bool Vertices)
	{
		Module1.miriRex_Snake__DrawPolyline(This, Vertices);
		GC.KeepAlive(this);
	}

	[Description("If true, dragging handles are draws as well")]
	public DraggingHandles Handle
	{
		get
		{
			// Int at offset 0, cast to DraggingHandles.
			int result = *(int*)This;
			GC.KeepAlive(this);
			return (DraggingHandles)result;
		}
	}

	[Description("Index of the last vertex of curve found near the cursor")]
	public int HitIndex => ((int*)this.This)[1];

	[Description("Number of pixels or samples")]
	public int Length => ((int*)this.This)[2];

	[Description("When true, the last vertex of a snake is joined to the first one")]
	public bool Closed
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Closed is read-only here and changes only through Close. It is a one-byte Constructed at
			// offset 12.
			return *(byte*) ((nint) This + 12) != 0;
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool Disposing)
	{
		// Both branches run Release.
		if (Disposing)
		{
			Release();
			return;
		}

		Release();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
