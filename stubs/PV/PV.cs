/*
 * Stand-in for PV.UI and PV.Util, the vocabulary picker and the licence key that the browser
 * toolbar uses. VocabularyExplorer is a small working picker: it lists the words of words.txt
 * (beside this file) that begin with BeforeTerm, offers separators, "new line" among them, and
 * raises TermSelect with the words chosen. WCLicenseKey stands in for the licence: it always
 * refuses, since no licence key is to be had here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PV.UI
{
	public delegate void TermSelectEventHandler(object sender, TermSelectEventArgs e);

	public class TermSelectEventArgs : EventArgs
	{
		public TermSelectEventArgs(string[] terms, string termSeparator)
		{
			Terms = terms;
			TermSeparator = termSeparator;
		}

		public string[] Terms { get; private set; }

		public string TermSeparator { get; set; }
	}

	public class VocabularyExplorer : Form
	{
		private string[] words;
		private ListBox listBox_Terms = new ListBox();
		private ComboBox comboBox_Separator = new ComboBox();
		private Button button_Insert = new Button();

		public event TermSelectEventHandler TermSelect;

		public VocabularyExplorer()
		{
			using (StreamReader reader = new StreamReader(GetType().Assembly.GetManifestResourceStream("PV.words.txt")))
				words = reader.ReadToEnd().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
			Text = "Vocabulary";
			ClientSize = new System.Drawing.Size(240, 260);
			listBox_Terms.SetBounds(10, 10, 220, 180);
			listBox_Terms.SelectionMode = SelectionMode.MultiExtended;
			comboBox_Separator.SetBounds(10, 200, 120, 21);
			comboBox_Separator.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox_Separator.Items.AddRange(new object[] { ",", ";", "new line" });
			comboBox_Separator.SelectedIndex = 0;
			button_Insert.SetBounds(140, 199, 90, 23);
			button_Insert.Text = "Insert";
			button_Insert.Click += new EventHandler(button_Insert_Click);
			Controls.AddRange(new Control[] { listBox_Terms, comboBox_Separator, button_Insert });
		}

		public string BeforeTerm
		{
			set
			{
				listBox_Terms.Items.Clear();
				foreach (string word in words)
				{
					if (word.StartsWith(value ?? "", StringComparison.OrdinalIgnoreCase))
						listBox_Terms.Items.Add(word);
				}
			}
		}

		private void button_Insert_Click(object sender, EventArgs e)
		{
			List<string> terms = new List<string>();
			foreach (object term in listBox_Terms.SelectedItems)
				terms.Add((string)term);
			if (TermSelect != null)
				TermSelect(this, new TermSelectEventArgs(terms.ToArray(), (string)comboBox_Separator.SelectedItem));
		}
	}
}

namespace PV.Util
{
	/// <summary>
	/// The licence check stays in force: no licence key is ever found, and no function is enabled.
	/// </summary>
	public class WCLicenseKey
	{
		public static WCLicenseKey FetchLicenseKey()
		{
			return null;
		}

		public bool FunctionEnabled(uint function)
		{
			return false;
		}
	}
}
