using System.Runtime.InteropServices;

namespace Sage.Data.Pervasive
{
	// Access to the C runtime and Win32 string routines used by the filters.
	internal static unsafe class NativeMethods
	{
		/// <summary>
		/// Counts bytes up to the terminating zero, so every buffer passed here must be
		/// null-terminated.
		/// </summary>
		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint strlen(sbyte* str);

		[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		internal static extern sbyte* strstr(sbyte* str, sbyte* strSearch);

		/// <summary>
		/// Returns 1, 2 or 3 for less, equal or greater, and 0 on failure.
		/// </summary>
		[DllImport("kernel32.dll")]
		internal static extern int CompareStringA(uint locale, uint cmpFlags, sbyte* string1, int count1, sbyte* string2, int count2);
	}
}
