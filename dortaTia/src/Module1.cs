using System.Runtime.InteropServices;
using miriRexNET;

namespace dortaTia
{
	/// <summary>
	/// The program's globals and the C runtime calls it makes.
	/// </summary>
	public static unsafe class Module1
	{
		// The version shown in the title: the library's
		public static char* Version = (char*) Marshal.StringToHGlobalUni (Status.UnicodeVersion);

		// iswprint: a printable wide character
		public static int iswprint (ushort C)
		{
			return C >= ' ' && !char.IsControl ((char) C) ? 1 : 0;
		}

		// isdigit, islower, isupper, in the C locale
		public static int isdigit (int C)
		{
			return C >= '0' && C <= '9' ? 1 : 0;
		}

		public static int islower (int C)
		{
			return C >= 'a' && C <= 'z' ? 1 : 0;
		}

		public static int isupper (int C)
		{
			return C >= 'A' && C <= 'Z' ? 1 : 0;
		}
	}
}
