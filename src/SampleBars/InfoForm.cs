/*
 * Shows the program's version number and edition as Configuration stores them (versionnr,
 * versiontype). "de" gives German, anything else English, as in HotkeyForm.setLanguageStrings.
 */
using System;
using System.Windows.Forms;

namespace SampleBars
{
	/// <summary>
	/// Info window opened from the bar's context menu; it fades in as it is shown.
	/// </summary>
	public class InfoForm : HideBaseForm
	{
		private Label label_Version;
		private Label label_Edition;

		public InfoForm(string language)
		{
			InitializeComponent();
			if (language != null && language.Equals("de"))
			{
				label_Version.Text = "Versionsnummer: " + Configuration.getVersionNumber();
				label_Edition.Text = "Ausgabe: " + Configuration.getVersionType();
			}
			else
			{
				label_Version.Text = "Version number: " + Configuration.getVersionNumber();
				label_Edition.Text = "Edition: " + Configuration.getVersionType();
			}
		}

		private void InitializeComponent()
		{
			this.label_Version = new System.Windows.Forms.Label();
			this.label_Edition = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// label_Version
			this.label_Version.Location = new System.Drawing.Point(12, 15);
			this.label_Version.Name = "label_Version";
			this.label_Version.Size = new System.Drawing.Size(240, 20);
			// label_Edition
			this.label_Edition.Location = new System.Drawing.Point(12, 40);
			this.label_Edition.Name = "label_Edition";
			this.label_Edition.Size = new System.Drawing.Size(240, 20);
			// InfoForm
			this.ClientSize = new System.Drawing.Size(264, 75);
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.label_Edition);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InfoForm";
			this.Text = "Info";
			this.ResumeLayout(false);
		}
	}
}
