using System;
using System.Runtime.InteropServices;

namespace CodeProject.Win32
{
	/// <summary>
	/// Win32 Api class for kernel32.dll.
	/// </summary>
	public class Kernel32
	{
		//--- GlobalAddAtom 
		// to add a new value (string)

		[DllImport("kernel32.dll")]
		public static extern int GlobalAddAtom(string Name);

		//--- GlobalDeleteAtom 
		// to delete a value (index in atom table)

		[DllImport("kernel32.dll")]
		public static extern int GlobalDeleteAtom(int atom);

		//--- GlobalLock 
		// to lock a global memory object

		[DllImport("kernel32.dll")]
		public static extern IntPtr GlobalLock(IntPtr hMem);

		//--- GlobalUnlock 
		// to unlock a global memory object

		[DllImport("kernel32.dll")]
		public static extern bool GlobalUnlock(IntPtr hMem);
	}
}
