/*
 * Wraps a native point-cloud inspector so managed code can set matching options, locate templates
 * in a source cloud, compare them, and read or write clouds and inspection contexts. Every member
 * works through the native pointer This. The option properties read and write fixed byte offsets
 * inside the native object, and each operation passes This, plus the source cloud's own pointer
 * where one is given, to a Module1 function. Ownership is settled at construction: the
 * parameterless constructor allocates the native object and later frees it, while the pointer
 * constructor only borrows one. Dispose releases the native object before handing on to the base
 * PointCloud cleanup.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using miriRexNET;
using miriRex;

namespace miriRexNET
{
[Description("Comparison of a point cloud to a template")]
public class CloudInspector : PointCloud
	{
	/// <summary>
	/// Native object that every member acts on; dtor sets it to null.
	/// </summary>
	public unsafe miriRex.CloudInspector* This;
	/// <summary>
	/// True only for an object made by the parameterless constructor. dtor frees the native object
	/// only in that case, so a borrowed pointer is left to its owner.
	/// </summary>
	public bool Allocated;

	[Description("Finalizer")]
	unsafe void dtor()
		{
		// Destruct runs before delete, and This is cleared afterwards in every case, so a second
		// call finds a null pointer and frees nothing.
		if (Allocated)
			{
			miriRex.CloudInspector* T=This;
			if (T != null)
				{
				Module1.CloudInspector_Destruct(T);
				Module1.delete(T);
				}
			}

		This=null;
		}

	[Description("Creates a void CloudInspector object")]
	public unsafe CloudInspector()
		{
		// Stays false if allocation or native construction throws, and the finally block then
		// disposes the base part before the exception leaves.
		bool Constructed=false;
		try {
		Allocated=true;

		miriRex.CloudInspector* T=(miriRex.CloudInspector*)Module1.@new(872);

		try {
		This=T != null ? Module1.CloudInspector_Construct(T) : null;
		}
		catch(Exception)			{ Module1.delete(T);
			throw; }

		GC.KeepAlive(this);
		Constructed=true;
		}
		finally	{
			if (!Constructed) base.Dispose(true); }
		}

	[Description("Initializing constructor (reserved)")]
	public unsafe CloudInspector(miriRex.CloudInspector* This)
		{
		// Borrowed pointer: dtor will neither destruct nor delete it.
		Allocated=false;
		this.This=This;
		}

	void finalizer()
		{
		dtor();
		}

	/// <summary>
	/// The options sit back to back in the native object: this double takes bytes 384 to 391,
	/// MaxIterations is the int at 392, the two flags are one byte each at 396 and 397, and then
	/// come MaxLocations at 400 and NumLocations at 404.
	/// </summary>
	[Description("Proportion of the points considered inliers for robust matching; by default 1 (100%) means all (no outliers)")]
	public unsafe double Inliers
		{
		get { return *(double*)((nint)This+ 384); }
		set { *(double*)((nint)This+ 384)=value; }
		}

	[Description("Maximum number of iterations in the fine search")]
	public unsafe int MaxIterations
		{
		get { return *(int*)((nint)This+ 392); }
		set { *(int*)((nint)This+ 392)=value; }
		}

	[Description("When true, as by default, the early iterations are made with less points to accelerate the processing")]
	public unsafe bool Progressive
		{
		// Any non-zero byte reads as true; the setter stores the one-byte C# bool.
		get { return *(byte*)((nint)This+ 396) != 0; }
		set { *(bool*)((nint)This+ 396)=value; }
		}

	[Description("When true, as by default, normals are computed at every vertex of the cloud; this gives a better accuracy for smooth surfaces")]
	public unsafe bool UseNormals
		{
		get { return *(byte*)((nint)This+ 397) != 0; }
		set { *(bool*)((nint)This+ 397)=value; }
		}

	[Description(" Locate a template over the source from a close position")]
	public unsafe void Match(PointCloud Src)
		{
		// Src must be non-null, because its own native pointer is read and passed along with This.
		Module1.CloudInspector_Match(This, Src.This);
		// Keeps the wrapper reachable until the native call has returned, so the garbage collector
		// cannot reclaim it during the call.
		GC.KeepAlive(this);
		}

	[Description("Maximum number of instances to look for")]
	public unsafe int MaxLocations
		{
		get { return *(int*)((nint)This+ 400); }
		set { *(int*)((nint)This+ 400)=value; }
		}

	[Description("Locate one or more templates over the source")]
	public unsafe void Find(PointCloud Src, SearchingPolicy Policy)
		{
		// The policy is handed to native code by its numeric value.
		Module1.CloudInspector_Find(This, Src.This, (miriRex.SearchingPolicy)Policy);
		GC.KeepAlive(this);
		}

	[Description("Number of instances found")]
	public unsafe int NumLocations
		{
		// There is no setter, so this count cannot be changed through the wrapper.
		get { return *(int*)((nint)This+ 404); }
		}

	[Description("Evaluates the distances between all points of the template and the source cloud and reports statistics on them")]
	public unsafe void Compare(PointCloud Src, double Tolerance, int LocationIndex, bool MeshDeviations, bool TemplateDeviations)
		{
		Module1.CloudInspector_Compare(This, Src.This, Tolerance, LocationIndex, MeshDeviations, TemplateDeviations);
		GC.KeepAlive(this);
		}

	[Description("Read the point cloud from a 3D file; currently the STL format is supported")]
	public unsafe void ReadCloud(string PathName, bool PointsOnly)
		{
		// Copies the path into unmanaged memory as a null-terminated UTF-16 string. The finally
		// block frees that copy even when the native call throws.
		char* PathName_=(char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
		try {
		Module1.CloudInspector_ReadCloud(This, PathName_, PointsOnly);
		}
		finally	{
			Marshal.FreeHGlobal((nint)PathName_); }

		GC.KeepAlive(this);
		}
	[Description("Read the point cloud from a 3D file; currently the STL format is supported")]
	public unsafe void ReadCloud(sbyte* PathName, bool PointsOnly)
		{
		Module1.CloudInspector_ReadCloud(This, PathName, PointsOnly);
		GC.KeepAlive(this);
		}

	[Description("Write the point cloud to a file; currently the STL format is supported; only possible for a mesh")]
	public unsafe void WriteCloud(string PathName, bool AsciiFormat)
		{
		// Same marshalling and release pattern as the string overload of ReadCloud.
		char* PathName_=(char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
		try {
		Module1.CloudInspector_WriteCloud(This, PathName_, AsciiFormat);
		}
		finally	{
			Marshal.FreeHGlobal((nint)PathName_); }

		GC.KeepAlive(this);
		}
	[Description("Write the point cloud to a file; currently the STL format is supported; only possible for a mesh")]
	public unsafe void WriteCloud(sbyte* PathName, bool AsciiFormat)
		{
		Module1.CloudInspector_WriteCloud(This, PathName, AsciiFormat);
		GC.KeepAlive(this);
		}

	[Description("Read a 3D inspection context from a file; that includes the object template")]
	public unsafe void Read(string PathName)
		{
		// Same marshalling and release pattern as the string overload of ReadCloud.
		char* PathName_=(char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
		try {
		Module1.CloudInspector_Read(This, PathName_);
		}
		finally	{
			Marshal.FreeHGlobal((nint)PathName_); }

		GC.KeepAlive(this);
		}
	[Description("Read a 3D inspection context from a file; that includes the object template")]
	public unsafe void Read(sbyte* PathName)
		{
		Module1.CloudInspector_Read(This, PathName);
		GC.KeepAlive(this);
		}

	[Description("Write a 3D inspection context to a file; that includes the object template")]
	public unsafe void Write(string PathName)
		{
		// Same marshalling and release pattern as the string overload of ReadCloud.
		char* PathName_=(char*)Marshal.StringToHGlobalUni(PathName).ToPointer();
		try {
		Module1.CloudInspector_Write(This, PathName_);
		}
		finally	{
			Marshal.FreeHGlobal((nint)PathName_); }

		GC.KeepAlive(this);
		}
	[Description("Write a 3D inspection context to a file; that includes the object template")]
	public unsafe void Write(sbyte* PathName)
		{
		Module1.CloudInspector_Write(This, PathName);
		GC.KeepAlive(this);
		}
	
	protected override void Dispose(bool disposing)
		{
		// Both paths run dtor first and then pass the same flag to the base Dispose inside
		// finally, so the base cleanup still happens if dtor throws.
		if (!disposing) try { dtor(); }
		finally { base.Dispose(false); }
		else try { dtor(); }
		finally { base.Dispose(true); }
		}
	}
}
