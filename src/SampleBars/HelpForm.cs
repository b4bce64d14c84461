/*
 * Tells how the bar is used: the hotkey, searching, the keys between the query and the type list,
 * hiding the bar and the context menu. "de" gives German, anything else English, as in
 * HotkeyForm.setLanguageStrings.
 */
using System;
using System.Windows.Forms;

namespace SampleBars
{
	/// <summary>
	/// Help window opened from the bar's context menu; it fades in as it is shown.
	/// </summary>
	public class HelpForm : HideBaseForm
	{
		private Label label_Help;

		public HelpForm(string language)
		{
			InitializeComponent();
			if (language != null && language.Equals("de"))
			{
				this.Text = "Hilfe";
				label_Help.Text =
					"Die Tastenkombination aus der Konfiguration (anfangs Alt+1) zeigt die Suchleiste.\n\n" +
					"Geben Sie einen Suchbegriff ein und drücken Sie Enter oder klicken Sie auf die " +
					"Suchen-Schaltfläche. Die Ergebnisse erscheinen im Browser.\n\n" +
					"Pfeil nach unten wechselt in die Liste \"Suche in\", Pfeil nach oben am ersten " +
					"Eintrag zurück zum Suchbegriff. Tab wechselt zwischen beiden.\n\n" +
					"Escape oder die Schließen-Schaltfläche blenden die Suchleiste aus.\n\n" +
					"Die rechte Maustaste öffnet das Menü mit Konfiguration, Info und Hilfe.";
			}
			else
			{
				this.Text = "Help";
				label_Help.Text =
					"The hotkey from the configuration (at first Alt+1) shows the search bar.\n\n" +
					"Type a query and press Enter or click the search button. The results open " +
					"in the browser.\n\n" +
					"Down moves to the \"Search in\" list, Up at its first entry goes back to the " +
					"query. Tab moves between the two.\n\n" +
					"Escape or the close button hide the search bar.\n\n" +
					"The right mouse button opens the menu with Configuration, Info and Help.";
			}
		}

		private void InitializeComponent()
		{
			this.label_Help = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// label_Help
			this.label_Help.Location = new System.Drawing.Point(12, 12);
			this.label_Help.Name = "label_Help";
			this.label_Help.Size = new System.Drawing.Size(376, 236);
			// HelpForm
			this.ClientSize = new System.Drawing.Size(400, 260);
			this.Controls.Add(this.label_Help);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HelpForm";
			this.ResumeLayout(false);
		}
	}
}
