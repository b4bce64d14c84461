/*
 * Pairs an id with display text; ToString returns the text, so a combo box shows it rather than
 * the id.
 */
namespace SampleBars
{
	class ComboBoxItem
	{
		private string text = "";
		private string id   = ""; 

		public ComboBoxItem(string id, string text)
		{
			this.text = text;
			this.id   = id;
		}

		public string getText()
		{
			return text;
		}

		public string getId() 
		{
			return id;
		}

		public override string ToString()
		{
			return getText();
		}
	}
}
