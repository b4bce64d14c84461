/*
 * Declares the user32.dll calls that register and unregister a system-wide hotkey for a given
 * window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace CodeProject.Win32
{
	/// <summary>
	/// Win32 Api class for user32.dll.
	/// </summary>
	public class User32
	{
		[DllImport("user32.dll")]
		public static extern bool RegisterHotKey(
			IntPtr hWnd, int id, int fsModifiers, int vlc); 
		
		[DllImport("user32.dll")]
		public static extern bool UnregisterHotKey(
			IntPtr hWnd, int id); 
	}
}
