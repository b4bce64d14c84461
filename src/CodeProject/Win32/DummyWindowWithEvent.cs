/*
 * Creates a real but invisible window handle at construction, using default CreateParams with no
 * style, caption or parent, so its messages reach the inherited ProcessMessage event. Dispose
 * destroys that handle, and a second call does nothing because Handle is then zero.
 */
using System;

namespace CodeProject.Win32
{
	/// <summary>
	/// This class is responsible for processing Windows messages inside of a dummy
	/// invisible window. This is not necessary when deriving from the Form class, but
	/// for demonstration purpose, we will create a real HWND and handle certain 
	/// messages in the WndProc function.
	/// </summary>
	public class DummyWindowWithEvent : NativeWindowWithEvent, IDisposable
	{
		/// <summary>
		/// Create empty window
		/// </summary>
		public DummyWindowWithEvent()
		{
			System.Windows.Forms.CreateParams cp = new System.Windows.Forms.CreateParams();
			cp.Caption = "";
			CreateHandle( cp );
		}

		/// <summary>
		/// Destroy Window
		/// </summary>
		public void Dispose()
		{
			if ( Handle != IntPtr.Zero )
				DestroyHandle();
		}
	}
}
