/*
 * Checks how Configuration sets up the registry on the first run and on later runs, and how
 * HotkeyForm starts hidden and holds its global hotkey. Settings written while the bar is hidden
 * take effect when the hotkey shows it.
 */
using System.Windows.Forms;
using CodeProject.Win32;
using Microsoft.Win32;
using SampleBars;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartWritesDefaultsAndLaterStartRewritesOnlyTheVersion()
	{
		Bar.ResetRegistry();
		// On an empty registry this writes the defaults: an Alt+1 hotkey, German, version 2.6 and
		// an empty history key.
		Configuration.initializeConfig();
		Assert.Equal("keyAlt1", Configuration.getHotKey());
		Assert.Equal("de", Configuration.getLanguage());
		Assert.Equal("2.6", Configuration.getVersionNumber());
		Assert.Empty(Registry.CurrentUser.OpenSubKey(@"Software\ixreren\xfriendDeskbar\history").GetValueNames());

		Configuration.saveRegKey("host", "server1");
		Configuration.saveRegKey("versionnr", "1.0");
		// A second run keeps the stored host but writes the version number again.
		Configuration.initializeConfig();
		Assert.Equal("server1", Configuration.getHost());
		Assert.Equal("2.6", Configuration.getVersionNumber());
	}

	[Fact]
	public void HotkeyShowsTheBarWithReloadedSettings()
	{
		Bar.ResetRegistry();
		using (HotkeyForm bar = Bar.Start())
		{
			Assert.False(bar.Visible);
			// Reads the private registered flag of each hotkey component through Bar.
			Assert.True(Bar.Get<bool>(Bar.Get<object>(bar, "systemHotkey1"), "registered"));
			// The designer gives the second component the Alt+1 that the first one holds.
			Assert.False(Bar.Get<bool>(Bar.Get<object>(bar, "systemHotkey2"), "registered"));
			// A direct Win32 registration of modifier 1 (Alt) with the 1 key fails, because the
			// bar already holds that combination.
			Assert.False(User32.RegisterHotKey(System.IntPtr.Zero, 1, 1, (int)Keys.D1));

			Configuration.saveRegKey("language", "en");
			Configuration.saveRegKey("alwaysontop", "False");
			Configuration.saveHistoryItem("1", "earlier query");
			// The language, topmost flag and history saved above reach the form only through this
			// press.
			Bar.PressHotkey(bar);
			Assert.True(bar.Visible);
			Assert.Equal("Search in", Bar.Get<Label>(bar, "label_SearchIn").Text);
			Assert.False(bar.TopMost);
			Assert.True(Bar.Get<TextBox>(bar, "textBox_Search").AutoCompleteCustomSource.Contains("earlier query"));
		}
	}
}
