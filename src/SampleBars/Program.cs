/*
 * The search bar's start. The configuration is initialised first, as Configuration requires; the
 * bar then registers its hotkey and stays hidden until the hotkey shows it, so the message loop
 * runs without a main form.
 */
using System;
using System.Windows.Forms;

namespace SampleBars
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Configuration.initializeConfig();
			HotkeyForm hotkeyForm = new HotkeyForm();
			Application.Run();
		}
	}
}
