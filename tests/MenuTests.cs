/*
 * Drives the bar's menu through its dialogs. Each test clears the registry, starts a bar, opens a
 * dialog through a menu item and presses its buttons, then checks the stored settings and how the
 * bar reacts. Open and Click follow every action with a message pump, so the windows involved have
 * had time to respond before anything is asserted. German is the default language, which is why
 * untouched dialogs show German titles.
 */
using System;
using System.Windows.Forms;
using SampleBars;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Clicks the named menu item, pumps with Pump(100) and returns the open form of type T found
	/// by Bar.OpenForm. The click only starts the dialog, so looking the form up without pumping
	/// could find nothing.
	/// </summary>
	static T Open<T>(HotkeyForm bar, string menuItem) where T : Form
	{
		Bar.Get<ToolStripMenuItem>(bar, menuItem).PerformClick();
		Bar.Pump(100);
		return Bar.OpenForm<T>();
	}

	static void Click(Form form, string button)
	{
		Bar.Get<Button>(form, button).PerformClick();
		Bar.Pump(50);
	}

	[Fact]
	public void ConfigurationSavesTheSettingsAndAppliesThemToTheBar()
	{
		Bar.ResetRegistry();
		using (HotkeyForm bar = Bar.Start())
		{
			// The hotkey shows the bar first, so the assertion below can see that opening the
			// dialog hid it again.
			Bar.PressHotkey(bar);
			ConfigurationForm form = Open<ConfigurationForm>(bar, "menuItem_Configuration");
			Assert.False(bar.Visible);
			Assert.Equal("Konfiguration", form.Text);
			Assert.Equal("localhost", Bar.Get<TextBox>(form, "textBox_Host").Text);
			Assert.Equal("keyAlt1", ((ComboBoxItem)Bar.Get<ComboBox>(form, "comboBox_Hotkey").SelectedItem).getId());

			Bar.Get<TextBox>(form, "textBox_Host").Text = "server1";
			Bar.Get<CheckBox>(form, "checkBox_Https").Checked = true;
			Bar.Get<CheckBox>(form, "checkBox_AutoClose").Checked = false;
			// 12 + 15 + 10 = 37 is expected to be Ctrl+A, which the checks on getHotKey and on the
			// registered shortcut confirm below.
			Bar.Get<ComboBox>(form, "comboBox_Hotkey").SelectedIndex = 12 + 15 + 10; // after F1-F12, the Alt keys, Ctrl+0-9
			Bar.Get<ComboBox>(form, "comboBox_Language").SelectedIndex = 1;
			Click(form, "button_OK");

			Assert.True(form.IsDisposed);
			Assert.Equal("server1", Configuration.getHost());
			// The HTTPS check box is stored under getHttp, and these flags come back as the
			// strings "True" and "False", not as bools.
			Assert.Equal("True", Configuration.getHttp());
			Assert.Equal("False", Configuration.getAutoClose());
			Assert.Equal("keyCtrlA", Configuration.getHotKey());
			Assert.Equal("en", Configuration.getLanguage());
			// Always-on-top was not touched in the dialog, so it must keep its default of True
			// after OK.
			Assert.Equal("True", Configuration.getAlwaysOnTop());
			// The bar's hotkey object must now hold Ctrl+A and be registered again under the new
			// key.
			object hotkey = Bar.Get<object>(bar, "systemHotkey1");
			Assert.Equal(Shortcut.CtrlA, ((CodeProject.SystemHotkey.SystemHotkey)hotkey).Shortcut);
			Assert.True(Bar.Get<bool>(hotkey, "registered"));
			// Alt+1 was given back when the hotkey changed.
			Assert.True(CodeProject.Win32.User32.RegisterHotKey(IntPtr.Zero, 1, 1, (int)Keys.D1));
			// Alt+1 is released at once, so this probe does not keep the combination from later
			// tests.
			CodeProject.Win32.User32.UnregisterHotKey(IntPtr.Zero, 1);
			// Language index 1 switches the bar's own label to English without a restart.
			Assert.Equal("Search in", Bar.Get<Label>(bar, "label_SearchIn").Text);
		}
	}

	[Fact]
	public void DeleteHistoryEmptiesTheStoredHistoryAndTheCompletionsAndCancelSavesNothing()
	{
		Bar.ResetRegistry();
		// Settings are initialised and one history entry is stored before Start, so the bar begins
		// with a history to clear.
		Configuration.initializeConfig();
		Configuration.saveHistoryItem("1", "earlier query");
		using (HotkeyForm bar = Bar.Start())
		{
			ConfigurationForm form = Open<ConfigurationForm>(bar, "menuItem_Configuration");
			Click(form, "button_DeleteHistory");
			Assert.Empty(Configuration.loadHistoryItems());
			// The search box's completion list is emptied as well, not only the stored history.
			Assert.Empty(Bar.Get<TextBox>(bar, "textBox_Search").AutoCompleteCustomSource);

			Bar.Get<TextBox>(form, "textBox_Host").Text = "server1";
			Click(form, "button_Cancel");
			Assert.True(form.IsDisposed);
			// Cancel discards the edited host, even though Delete History took effect at once, so
			// the host stays at its default.
			Assert.Equal("localhost", Configuration.getHost());
		}
	}

	[Fact]
	public void InfoAndHelpOpenInTheLanguage()
	{
		Bar.ResetRegistry();
		Configuration.initializeConfig();
		// The edition is written to the registry before Start, and the info dialog shows it in its
		// edition line.
		Configuration.saveRegKey("versiontype", "server");
		using (HotkeyForm bar = Bar.Start())
		{
			InfoForm info = Open<InfoForm>(bar, "menuItem_Info");
			Assert.Equal("Versionsnummer: 2.6", Bar.Get<Label>(info, "label_Version").Text);
			Assert.Equal("Ausgabe: server", Bar.Get<Label>(info, "label_Edition").Text);
			info.Close();
			Assert.Equal("Hilfe", Open<HelpForm>(bar, "menuItem_Help").Text);
		}
		// Forms built directly with a language code ignore the stored language: "en" gives English
		// labels while the edition still comes from the registry, and "fr" yields the English
		// title.
		using (InfoForm info = new InfoForm("en"))
			Assert.Equal("Edition: server", Bar.Get<Label>(info, "label_Edition").Text);
		using (HelpForm help = new HelpForm("fr"))
			Assert.Equal("Help", help.Text);
	}
}
