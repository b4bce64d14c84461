/*
 * Example: does the web browser's part for the toolbar band and no more. A window hosts the band
 * and gives it a document whose focused element is a text field holding some text. With the
 * licence refused (stubs/PV), a click on the band's button does nothing.
 */
using System;
using System.Windows.Forms;
using BandObjectLib;
using DraraTo.IEAddin;
using mshtml;

static class Program
{
	[STAThread]
	static void Main()
	{
		HTMLElementClass field = new HTMLElementClass("INPUT");
		field.setAttribute("TYPE", "text", 0);
		field.setAttribute("value", "search for foo bar", 0);
		HTMLDocumentClass document = new HTMLDocumentClass();
		document.activeElement = field;

		HelloWorldBar bar = new HelloWorldBar();
		bar.Explorer = new WebBrowserClass();
		bar.Explorer.Document = document;
		Label page = new Label();
		page.SetBounds(10, 40, 300, 20);
		page.Text = "Focused text field: " + field.innerText;
		Form browser = new Form();
		browser.Text = "Toolbar host";
		browser.Controls.Add(bar);
		browser.Controls.Add(page);
		Application.Run(browser);
	}
}
