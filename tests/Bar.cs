// Helpers: a clean registry, the bar as the program's Main builds it, the part of a key press and
// of the browser that Windows plays, and access to the forms' private parts.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SampleBars;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Bar
{
	public static void ResetRegistry()
	{
		Registry.CurrentUser.DeleteSubKeyTree(@"Software\ixreren", false);
	}

	// Program.Main without its message loop.
	public static HotkeyForm Start()
	{
		Configuration.initializeConfig();
		return new HotkeyForm();
	}

	public static T Get<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	public static void Set(object o, string name, object value)
	{
		o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
	}

	public static object Call(object o, string name, params object[] args)
	{
		return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
	}

	public static void Pump(int ms)
	{
		Stopwatch watch = Stopwatch.StartNew();
		do
		{
			Application.DoEvents();
			Thread.Sleep(5);
		} while (watch.ElapsedMilliseconds < ms);
	}

	// Windows' part of a key press: WM_HOTKEY with the component's id, posted to its window.
	public static void PressHotkey(HotkeyForm bar)
	{
		object hotkey = Get<object>(bar, "systemHotkey1");
		NativeWindow window = Get<NativeWindow>(hotkey, "window");
		Type xplatUI = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI");
		Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
		xplatUI.GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null,
			new Type[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
			.Invoke(null, new object[] { window.Handle, Enum.ToObject(msg, 0x0312), (IntPtr)Get<int>(hotkey, "id"), IntPtr.Zero });
		Stopwatch watch = Stopwatch.StartNew();
		while (!bar.Visible && watch.ElapsedMilliseconds < 2000)
			Application.DoEvents();
	}

	public static T OpenForm<T>() where T : Form
	{
		foreach (Form form in Application.OpenForms)
			if (form is T)
				return (T)form;
		return null;
	}

	// Mono's Process.Start first runs the URL as a path under the working directory (with "//"
	// read as "/"): an executable there records that the browser got that URL.
	public static string Browser(string url)
	{
		string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		string path = Path.Combine(dir, url.Replace("//", "/"));
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, "#!/bin/sh\ntouch '" + path + ".opened'\n");
		Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
		Directory.SetCurrentDirectory(dir);
		return path + ".opened";
	}

	public static bool Opened(string record)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!File.Exists(record) && watch.ElapsedMilliseconds < 3000)
			Thread.Sleep(20);
		bool opened = File.Exists(record);
		File.Delete(record);
		return opened;
	}
}
