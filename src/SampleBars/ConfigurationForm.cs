/*
 * Edits the settings that the bar reads, through Configuration and under the Constants.REGKEY_*
 * names, as the strings that setDefaultValues writes ("True" for on). OK saves them, applies the
 * hotkey and the language to the bar that opened the form and closes; Cancel closes without
 * saving. The history button deletes the stored history and the bar's completions at once. "de"
 * gives German, anything else English, as in HotkeyForm.setLanguageStrings.
 */
using System;
using System.Windows.Forms;

namespace SampleBars
{
	/// <summary>
	/// Configuration window opened from the bar's context menu; it fades in as it is shown.
	/// </summary>
	public class ConfigurationForm : HideBaseForm
	{
		/// <summary>
		/// The bar that opened this form. OK applies the hotkey and the language to it, and the
		/// history button reloads its completions.
		/// </summary>
		private HotkeyForm hotkeyForm;

		private Label label_Host;
		private TextBox textBox_Host;
		private Label label_Port;
		private TextBox textBox_Port;
		private CheckBox checkBox_Https;
		private Label label_Hotkey;
		private ComboBox comboBox_Hotkey;
		private Label label_Language;
		private ComboBox comboBox_Language;
		private CheckBox checkBox_AlwaysOnTop;
		private CheckBox checkBox_AutoClose;
		private CheckBox checkBox_Transparency;
		private Button button_DeleteHistory;
		private Button button_OK;
		private Button button_Cancel;

		/// <summary>
		/// InitializeComponent must run first because it creates the controls that
		/// setLanguageStrings labels. The items must also be added before the selectItem calls,
		/// which can only pick existing entries.
		/// </summary>
		public ConfigurationForm(string language, HotkeyForm hotkeyForm)
		{
			this.hotkeyForm = hotkeyForm;
			InitializeComponent();
			setLanguageStrings(language);

			// The names that HotkeyForm.setHotkey knows.
			for (int i = 1; i <= 12; i++)
				comboBox_Hotkey.Items.Add(new ComboBoxItem("keyF" + i, "F" + i));
			// Adds 15 Alt entries: ten digits, Bksp and four arrows, with ids such as
			// "keyAltBksp". With the 12 F keys this puts the first Ctrl entry at index 27.
			foreach (string key in "0 1 2 3 4 5 6 7 8 9 Bksp DownArrow LeftArrow RightArrow UpArrow".Split(' '))
				comboBox_Hotkey.Items.Add(new ComboBoxItem("keyAlt" + key, "Alt+" + key));
			// Adds 36 Ctrl entries, so the list holds 12 + 15 + 36 = 63 hotkeys in all.
			foreach (char key in "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ")
				comboBox_Hotkey.Items.Add(new ComboBoxItem("keyCtrl" + key, "Ctrl+" + key));
			comboBox_Language.Items.Add(new ComboBoxItem("de", "Deutsch"));
			comboBox_Language.Items.Add(new ComboBoxItem("en", "English"));

			textBox_Host.Text = Configuration.getHost();
			textBox_Port.Text = Configuration.getPort();
			checkBox_Https.Checked = Configuration.useHttps();
			// An unknown stored hotkey leaves the bar on Alt+1, and any language but "de" is English.
			selectItem(comboBox_Hotkey, Constants.DEFAULT_HOTKEY);
			selectItem(comboBox_Hotkey, Configuration.getHotKey());
			selectItem(comboBox_Language, "en");
			selectItem(comboBox_Language, Configuration.getLanguage());
			checkBox_AlwaysOnTop.Checked = Configuration.isAlwaysOnTop();
			checkBox_AutoClose.Checked = Configuration.isAutoClose();
			checkBox_Transparency.Checked = Configuration.isTransparency();
		}

		/// <summary>
		/// Walks every item and selects any whose id equals the given one. If nothing matches, the
		/// earlier selection stays, which is why each list gets a default before the stored value.
		/// </summary>
		private static void selectItem(ComboBox comboBox, string id)
		{
			foreach (ComboBoxItem item in comboBox.Items)
			{
				if (item.getId().Equals(id))
					comboBox.SelectedItem = item;
			}
		}

		/// <summary>
		/// Only "de" gives German, and null is treated like any other language. The Port label and
		/// the OK text are set once in InitializeComponent and stay the same in both languages.
		/// </summary>
		private void setLanguageStrings(string language)
		{
			if (language != null && language.Equals("de"))
			{
				this.Text = "Konfiguration";
				label_Host.Text = "Server";
				checkBox_Https.Text = "HTTPS verwenden";
				label_Hotkey.Text = "Tastenkombination";
				label_Language.Text = "Sprache";
				checkBox_AlwaysOnTop.Text = "Immer im Vordergrund";
				checkBox_AutoClose.Text = "Nach der Suche ausblenden";
				checkBox_Transparency.Text = "Transparenz";
				button_DeleteHistory.Text = "Suchverlauf löschen";
				button_Cancel.Text = "Abbrechen";
			}
			else
			{
				this.Text = "Configuration";
				label_Host.Text = "Host";
				checkBox_Https.Text = "Use HTTPS";
				label_Hotkey.Text = "Hotkey";
				label_Language.Text = "Language";
				checkBox_AlwaysOnTop.Text = "Always on top";
				checkBox_AutoClose.Text = "Hide after searching";
				checkBox_Transparency.Text = "Transparency";
				button_DeleteHistory.Text = "Delete history";
				button_Cancel.Text = "Cancel";
			}
		}

		/// <summary>
		/// The casts rely on the constructor having left both lists with a selection. As
		/// DropDownList boxes, they can then hold only ids from the lists. Checkbox states are
		/// stored through bool.ToString as "True" or "False".
		/// </summary>
		private void button_OK_Click(object sender, EventArgs e)
		{
			string hotkey = ((ComboBoxItem)comboBox_Hotkey.SelectedItem).getId();
			string language = ((ComboBoxItem)comboBox_Language.SelectedItem).getId();
			Configuration.saveRegKey(Constants.REGKEY_HOST, textBox_Host.Text);
			Configuration.saveRegKey(Constants.REGKEY_PORT, textBox_Port.Text);
			Configuration.saveRegKey(Constants.REGKEY_HTTP, checkBox_Https.Checked.ToString());
			Configuration.saveRegKey(Constants.REGKEY_HOTKEY, hotkey);
			Configuration.saveRegKey(Constants.REGKEY_LANGUAGE, language);
			Configuration.saveRegKey(Constants.REGKEY_ALWAYSONTOP, checkBox_AlwaysOnTop.Checked.ToString());
			Configuration.saveRegKey(Constants.REGKEY_AUTOCLOSE, checkBox_AutoClose.Checked.ToString());
			Configuration.saveRegKey(Constants.REGKEY_TRANSPARENCY, checkBox_Transparency.Checked.ToString());
			// Runs only after every key is saved, so the bar's new hotkey and language match what
			// is stored.
			hotkeyForm.setHotkey(hotkey);
			hotkeyForm.setLanguageStrings(language);
			Close();
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Takes effect at once and leaves the form open, so a later Cancel does not bring the
		/// history back.
		/// </summary>
		private void button_DeleteHistory_Click(object sender, EventArgs e)
		{
			Configuration.deleteHistoryItems();
			hotkeyForm.reloadHistory();
		}

		/// <summary>
		/// AcceptButton and CancelButton tie Enter to OK and Escape to Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.label_Host = new System.Windows.Forms.Label();
			this.textBox_Host = new System.Windows.Forms.TextBox();
			this.label_Port = new System.Windows.Forms.Label();
			this.textBox_Port = new System.Windows.Forms.TextBox();
			this.checkBox_Https = new System.Windows.Forms.CheckBox();
			this.label_Hotkey = new System.Windows.Forms.Label();
			this.comboBox_Hotkey = new System.Windows.Forms.ComboBox();
			this.label_Language = new System.Windows.Forms.Label();
			this.comboBox_Language = new System.Windows.Forms.ComboBox();
			this.checkBox_AlwaysOnTop = new System.Windows.Forms.CheckBox();
			this.checkBox_AutoClose = new System.Windows.Forms.CheckBox();
			this.checkBox_Transparency = new System.Windows.Forms.CheckBox();
			this.button_DeleteHistory = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// label_Host
			this.label_Host.Location = new System.Drawing.Point(12, 15);
			this.label_Host.Name = "label_Host";
			this.label_Host.Size = new System.Drawing.Size(120, 20);
			// textBox_Host
			this.textBox_Host.Location = new System.Drawing.Point(140, 12);
			this.textBox_Host.Name = "textBox_Host";
			this.textBox_Host.Size = new System.Drawing.Size(180, 20);
			this.textBox_Host.TabIndex = 0;
			// label_Port
			this.label_Port.Location = new System.Drawing.Point(12, 43);
			this.label_Port.Name = "label_Port";
			this.label_Port.Size = new System.Drawing.Size(120, 20);
			this.label_Port.Text = "Port";
			// textBox_Port
			this.textBox_Port.Location = new System.Drawing.Point(140, 40);
			this.textBox_Port.Name = "textBox_Port";
			this.textBox_Port.Size = new System.Drawing.Size(180, 20);
			this.textBox_Port.TabIndex = 1;
			// checkBox_Https
			this.checkBox_Https.Location = new System.Drawing.Point(140, 66);
			this.checkBox_Https.Name = "checkBox_Https";
			this.checkBox_Https.Size = new System.Drawing.Size(180, 22);
			this.checkBox_Https.TabIndex = 2;
			// label_Hotkey
			this.label_Hotkey.Location = new System.Drawing.Point(12, 97);
			this.label_Hotkey.Name = "label_Hotkey";
			this.label_Hotkey.Size = new System.Drawing.Size(120, 20);
			// comboBox_Hotkey
			this.comboBox_Hotkey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Hotkey.Location = new System.Drawing.Point(140, 94);
			this.comboBox_Hotkey.Name = "comboBox_Hotkey";
			this.comboBox_Hotkey.Size = new System.Drawing.Size(180, 21);
			this.comboBox_Hotkey.TabIndex = 3;
			// label_Language
			this.label_Language.Location = new System.Drawing.Point(12, 125);
			this.label_Language.Name = "label_Language";
			this.label_Language.Size = new System.Drawing.Size(120, 20);
			// comboBox_Language
			this.comboBox_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_Language.Location = new System.Drawing.Point(140, 122);
			this.comboBox_Language.Name = "comboBox_Language";
			this.comboBox_Language.Size = new System.Drawing.Size(180, 21);
			this.comboBox_Language.TabIndex = 4;
			// checkBox_AlwaysOnTop
			this.checkBox_AlwaysOnTop.Location = new System.Drawing.Point(140, 150);
			this.checkBox_AlwaysOnTop.Name = "checkBox_AlwaysOnTop";
			this.checkBox_AlwaysOnTop.Size = new System.Drawing.Size(180, 22);
			this.checkBox_AlwaysOnTop.TabIndex = 5;
			// checkBox_AutoClose
			this.checkBox_AutoClose.Location = new System.Drawing.Point(140, 175);
			this.checkBox_AutoClose.Name = "checkBox_AutoClose";
			this.checkBox_AutoClose.Size = new System.Drawing.Size(180, 22);
			this.checkBox_AutoClose.TabIndex = 6;
			// checkBox_Transparency
			this.checkBox_Transparency.Location = new System.Drawing.Point(140, 200);
			this.checkBox_Transparency.Name = "checkBox_Transparency";
			this.checkBox_Transparency.Size = new System.Drawing.Size(180, 22);
			this.checkBox_Transparency.TabIndex = 7;
			// button_DeleteHistory
			this.button_DeleteHistory.Location = new System.Drawing.Point(140, 230);
			this.button_DeleteHistory.Name = "button_DeleteHistory";
			this.button_DeleteHistory.Size = new System.Drawing.Size(180, 23);
			this.button_DeleteHistory.TabIndex = 8;
			this.button_DeleteHistory.Click += new System.EventHandler(this.button_DeleteHistory_Click);
			// button_OK
			this.button_OK.Location = new System.Drawing.Point(164, 270);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 9;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// button_Cancel
			this.button_Cancel.Location = new System.Drawing.Point(245, 270);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 10;
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// ConfigurationForm
			this.AcceptButton = this.button_OK;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(334, 305);
			this.Controls.Add(this.label_Host);
			this.Controls.Add(this.textBox_Host);
			this.Controls.Add(this.label_Port);
			this.Controls.Add(this.textBox_Port);
			this.Controls.Add(this.checkBox_Https);
			this.Controls.Add(this.label_Hotkey);
			this.Controls.Add(this.comboBox_Hotkey);
			this.Controls.Add(this.label_Language);
			this.Controls.Add(this.comboBox_Language);
			this.Controls.Add(this.checkBox_AlwaysOnTop);
			this.Controls.Add(this.checkBox_AutoClose);
			this.Controls.Add(this.checkBox_Transparency);
			this.Controls.Add(this.button_DeleteHistory);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigurationForm";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
