/*
 * A component that holds one system-wide hotkey. An invisible DummyWindowWithEvent receives the
 * messages; setting Shortcut unregisters the previous hotkey and registers the new one, with the
 * modifier flags and the key both taken from the Shortcut value. The hotkey id is a global atom,
 * given back on Dispose. A WM_HOTKEY with that id raises Pressed. A registration that fails, such
 * as a key combination that another window holds, leaves the component unregistered.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CodeProject.Win32;

namespace CodeProject.SystemHotkey
{
	/// <summary>
	/// Raises Pressed when its Shortcut is pressed anywhere in the system.
	/// </summary>
	public class SystemHotkey : Component
	{
		const int WM_HOTKEY = 0x0312;
		const int MOD_ALT = 1;
		const int MOD_CONTROL = 2;
		const int MOD_SHIFT = 4;

		private DummyWindowWithEvent window = new DummyWindowWithEvent();
		private Shortcut shortcut = Shortcut.None;
		private bool registered = false;
		private int id;

		public event EventHandler Pressed;

		public SystemHotkey(IContainer container)
		{
			container.Add(this);
			id = Kernel32.GlobalAddAtom(GetType().FullName + window.Handle);
			window.ProcessMessage += new MessageEventHandler(window_ProcessMessage);
		}

		public Shortcut Shortcut
		{
			get { return shortcut; }
			set
			{
				if (registered)
					User32.UnregisterHotKey(window.Handle, id);
				shortcut = value;
				Keys keys = (Keys)value;
				int modifiers = 0;
				if ((keys & Keys.Alt) == Keys.Alt) modifiers |= MOD_ALT;
				if ((keys & Keys.Control) == Keys.Control) modifiers |= MOD_CONTROL;
				if ((keys & Keys.Shift) == Keys.Shift) modifiers |= MOD_SHIFT;
				registered = value != Shortcut.None &&
					User32.RegisterHotKey(window.Handle, id, modifiers, (int)(keys & Keys.KeyCode));
			}
		}

		private void window_ProcessMessage(object sender, ref Message msg, ref bool Handled)
		{
			if (msg.Msg == WM_HOTKEY && (int)msg.WParam == id)
			{
				Handled = true;
				if (Pressed != null)
					Pressed(this, EventArgs.Empty);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && window.Handle != IntPtr.Zero)
			{
				if (registered)
					User32.UnregisterHotKey(window.Handle, id);
				registered = false;
				Kernel32.GlobalDeleteAtom(id);
				try
				{
					window.Dispose();
				}
				catch (InvalidCastException)
				{
					// Mono's X11 driver destroys only the windows of controls; this one is let go.
					window.ReleaseHandle();
				}
			}
			base.Dispose(disposing);
		}
	}
}
