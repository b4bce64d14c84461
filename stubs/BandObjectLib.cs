/*
 * Stand-in for BandObjectLib, the library through which the web browser hosts a toolbar band. The
 * browser does not run here: whoever hosts the band (the example, the tests) sets Explorer, the
 * browser window whose Document the band reads. Only what HelloWorldBar uses.
 */
using System;
using System.Windows.Forms;

namespace BandObjectLib
{
	/// <summary>
	/// The control that the browser hosts as a band.
	/// </summary>
	public class BandObject : UserControl
	{
		public WebBrowserClass Explorer { get; set; }
	}

	/// <summary>
	/// The browser window; Document is its document model (an mshtml.HTMLDocumentClass for a web page).
	/// </summary>
	public class WebBrowserClass
	{
		public object Document { get; set; }
	}

	public enum BandObjectStyle
	{
		ExplorerToolbar
	}

	/// <summary>
	/// Names the band and its kind for the browser's registration, which does not happen here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class BandObjectAttribute : Attribute
	{
		public BandObjectAttribute(string name, BandObjectStyle style)
		{
		}

		public string HelpText { get; set; }
	}
}
