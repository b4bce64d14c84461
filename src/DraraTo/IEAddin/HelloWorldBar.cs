using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using mshtml;
using BandObjectLib;

namespace DraraTo.IEAddin
{
	// Annotate the class so that REGASM extensions know how to display the info
	// about this band object. In this case, we define an Explorer toolbar
	[GuidAttribute("AE07101B-46D4-4a98-AF68-0333EA26E113")]
	[BandObjectAttribute("Vocabulary Bar", BandObjectStyle.ExplorerToolbar, HelpText="Shows drarato vocabulary bar.")]
	public class HelloWorldBar : BandObjectLib.BandObject
	{
		private IHTMLDocument2 _doc = null;
		private IHTMLElement _activeHTMLElement = null;
		private PV.UI.VocabularyExplorer _vocabularyExplorer = null;
		private bool _licenseKey = true;
		private bool _noTermInsertedBack = false;
		private string _beforeTerm = "";

		#region Constructor/Destructor
		public HelloWorldBar()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			// The picker is released whether or not disposing is true.
			if (_vocabularyExplorer != null)
				_vocabularyExplorer.Dispose();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region WinForm Designer
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;

		#region Initialization
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelloWorldBar));
			this.button1 = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.Control;
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
			this.button1.Location = new System.Drawing.Point(0, 0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(25, 23);
			this.button1.TabIndex = 0;
			this.button1.Tag = "";
			this.toolTip1.SetToolTip(this.button1, "Vocabulary");
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// HelloWorldBar
			// 
			this.Controls.Add(this.button1);
			this.Name = "HelloWorldBar";
			this.Size = new System.Drawing.Size(32, 24);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region EventHandler
		private void button1_Click(object sender, System.EventArgs e)
		{
			PV.Util.WCLicenseKey licenseKey = PV.Util.WCLicenseKey.FetchLicenseKey();
			if (licenseKey == null)
			{
				// Without a licence key, or with function 64 off, the click does nothing and shows
				// no message.
				_licenseKey = false;
				return;
			}
			bool vocabularyEnabled = false;
			vocabularyEnabled = licenseKey.FunctionEnabled(64u);
			if (!vocabularyEnabled)
			{
				_licenseKey = false;
				return;
			}
			try
			{
				_beforeTerm = _getBeforeTerm();

				// The picker is created once and reused across clicks. It is disposed only with
				// the bar.
				if (_vocabularyExplorer == null)
					InitializeVocabularyExplorer();
				_vocabularyExplorer.BeforeTerm = _beforeTerm;
				// This stays true until the first insertion while the dialog is open. Later
				// insertions in the same session are then prefixed with the separator.
				_noTermInsertedBack = true;
				_vocabularyExplorer.ShowDialog();
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message);
			}
		}

		private void InitializeVocabularyExplorer()
		{
			try
			{
				_vocabularyExplorer = new PV.UI.VocabularyExplorer();
				_vocabularyExplorer.StartPosition = FormStartPosition.CenterScreen;
				_vocabularyExplorer.TermSelect += new PV.UI.TermSelectEventHandler(vocabularyExplorer_TermSelect);
			}
			catch (Exception e)
			{
				// A partly built form is disposed and cleared, so the next click tries to
				// construct it again.
				if (_vocabularyExplorer != null)
				{
					_vocabularyExplorer.Dispose();
					_vocabularyExplorer = null;
				}
				throw e;
			}
		}

		private void vocabularyExplorer_TermSelect(Object obj, PV.UI.TermSelectEventArgs eventArgs)
		{
			try
			{
				// The picker reports a line break as the text "new line". Here it becomes CRLF for
				// the field.
				if (eventArgs.TermSeparator.ToLower().Equals("new line"))
					eventArgs.TermSeparator = "\r\n";
				string terms = _getTerms(eventArgs);
				// Only MSHTML pages are handled. Other document types are ignored without a
				// message.
				if (Explorer.Document.GetType().ToString() != "mshtml.HTMLDocumentClass")
					return;
				IHTMLDocument2 doc = (IHTMLDocument2)Explorer.Document;
				IHTMLElement activeHTMLElement = doc.activeElement;
				_setSubDocument(doc, activeHTMLElement);
				string tag = activeHTMLElement.tagName.ToUpper();
				// For a frame, the document and element saved by _setSubDocument are used in place
				// of the top-level ones.
				if (tag == "FRAME" || tag == "IFRAME")
				{
					doc = _doc;
					activeHTMLElement = _activeHTMLElement;
				}
				tag = activeHTMLElement.tagName.ToUpper();
				// Terms are inserted only into TEXTAREA or INPUT elements. Any other focused
				// element gets nothing.
				if (tag != "TEXTAREA" && tag != "INPUT")
					return;
				IHTMLTxtRange txtRange = (IHTMLTxtRange)doc.selection.createRange();
				if (txtRange != null)
				{
					// Collapsing to the start keeps any selected text and inserts at the caret
					// instead of replacing the selection.
					txtRange.collapse(true);
					txtRange.select();
					txtRange.text = terms;
				}
				_noTermInsertedBack = false;
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message);
			}
		}

		private string _getTerms(PV.UI.TermSelectEventArgs eventArgs)
		{
			string space = " ";
			string[] terms = eventArgs.Terms;
			if (terms == null)
				return "";
			string ret = "";
			for (int i = 0; i < terms.Length; ++i)
				ret += (ret.Length == 0 ? "" : eventArgs.TermSeparator + space) + terms[i];
			// if no term was previously selected, one space preceding terms inserted back
			// if there is term is previously selected, term separator and space preceding terms inserted back
			if (_noTermInsertedBack)
			{
				if (_beforeTerm.Length > 0)
					ret = space + ret;
			}
			else
				ret = eventArgs.TermSeparator + space + ret;
			return ret;
		}

		private string _getBeforeTerm()
		{
			const int MAX_CHARS_BEFORE_CARET = 40;
			string ret = "";
			try
			{
				if (Explorer.Document.GetType().ToString() != "mshtml.HTMLDocumentClass")
					return "";
				IHTMLDocument2 doc = (IHTMLDocument2)Explorer.Document;
				IHTMLElement activeHTMLElement = doc.activeElement;

				_setSubDocument(doc, activeHTMLElement);
				string tag = activeHTMLElement.tagName.ToUpper();
				if (tag == "FRAME" || tag == "IFRAME")
				{
					doc = _doc;
					activeHTMLElement = _activeHTMLElement;
				}
				int printableCharCount = MAX_CHARS_BEFORE_CARET;
				if (activeHTMLElement != null)
				{
					tag = activeHTMLElement.tagName.ToUpper();
					if (tag == "TEXTAREA" || tag == "INPUT")
					{
						int textLen = 0;
						if (tag == "TEXTAREA")
							textLen = activeHTMLElement.innerText.Length;
						else
						{
							// Only TYPE=TEXT inputs give a seed word. Other input types return an
							// empty string.
							string strType = ((string)activeHTMLElement.getAttribute("TYPE", 0)).ToUpper();
							if (strType == "TEXT")
								textLen = activeHTMLElement.getAttribute("value", 0).ToString().Length;
							else
								return "";
						}
						IHTMLTxtRange txtRange = (IHTMLTxtRange)doc.selection.createRange();
						if (txtRange == null)
							return "";
						if (printableCharCount > textLen)
							printableCharCount = textLen;
						// A negative count moves the range start back from the caret. It is
						// clamped to the field length so it stays inside the field: with "hello"
						// and a limit of 40, it moves back 5.
						txtRange.moveStart("character", -printableCharCount);
						string txt = txtRange.text;
						if (txt != null)
						{
							int txtLen = txtRange.text.Length;
							// This scans backwards from the caret until a space, CR or LF, so it
							// collects only the last word. For "foo bar|" the result is "bar".
							for (int i = txtLen - 1; i >= Math.Max(0, txtLen - printableCharCount); --i)
							{
								char c = txt[i];
								if (c == ' ' || c == '\r' || c == '\n')
									break;
								ret = c + ret;
							}
						}
					}
				}
			}
			catch (Exception) {}
			return ret;
		}
		#endregion

		#region Utilities
		private void _setSubDocument(IHTMLDocument2 doc, IHTMLElement activeHTMLElement)
		{
			string tag = activeHTMLElement.tagName.ToUpper();
			if (tag == "FRAME" || tag == "IFRAME")
			{
				try
				{
					IHTMLFrameBase2 element = (IHTMLFrameBase2)activeHTMLElement;
					_doc = element.contentWindow.document;
					_activeHTMLElement = doc.activeElement;
					tag = activeHTMLElement.tagName.ToUpper();
					if (tag == "FRAME" || tag == "IFRAME")
						_setSubDocument(_doc, _activeHTMLElement);
					else
						return;
				}
				catch (Exception exp)
				{
					MessageBox.Show(exp.Message);
				}
			}
		}
		#endregion
	}
}
