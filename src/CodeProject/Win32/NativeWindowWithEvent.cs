/*
 * Lets callers handle a native window's messages through an event instead of a subclass. WndProc
 * hands each message to ProcessMessage and runs default processing unless a subscriber sets
 * Handled.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CodeProject.Win32
{
	/// <summary>
	/// Procedure responsible for receiving window messages.
	/// </summary>
	public delegate void MessageEventHandler(object sender,ref Message msg,ref bool Handled);

	/// <summary>
	/// Native window that raises an event for each message it receives.
	/// </summary>
	public class NativeWindowWithEvent : NativeWindow
	{
		private MessageEventHandler _ProcessMessage;
		
		public event MessageEventHandler ProcessMessage
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _ProcessMessage += value; }
			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove  { _ProcessMessage -= value; } 
		}
		
		protected override void WndProc(ref Message m)
		{
			// Event oder Handling WndProc
			if ( _ProcessMessage != null )
			{	// Send delegate-Event
				bool Handled = false;
				// Every subscriber receives the same Handled variable, so any one of them can
				// suppress the base processing.
				_ProcessMessage(this,ref m,ref Handled);
				if ( !Handled ) base.WndProc (ref m);
			}
			else
			{	// Send normal message
				base.WndProc (ref m);
			}
		}
	}
}
