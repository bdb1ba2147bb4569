using System;
using System.Runtime.InteropServices;

/// <summary>
/// Size 40 is four 8-byte fields plus two 4-byte fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct  _IMAGE_TLS_DIRECTORY64
{
   public UInt64 StartAddressOfRawData;
    public UInt64 EndAddressOfRawData;

   public UInt64	AddressOfIndex;
  


   public UInt64 AddressOfCallBacks;
    public uint   SizeOfZeroFill;
    public uint   Characteristics;


}
