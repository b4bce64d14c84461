/*
 * Tests the browser toolbar's term-picking logic against HTML element and document objects. Each
 * toolbar gets a browser whose document reports a chosen focused element, and its private members
 * are read, set or invoked by name. _getBeforeTerm finds the word before the caret in a focused
 * text field. vocabularyExplorer_TermSelect writes picked terms back into that field, and both
 * follow the focus into an inline frame.
 */
using System.Windows.Forms;
using BandObjectLib;
using DraraTo.IEAddin;
using mshtml;
using PV.UI;
using Xunit;

// The bar's button stops at the refused licence, so these begin behind it, in the bar's own code.
public class ToolbarTests
{
	/// <summary>
	/// Builds a bare element with the given tag, TYPE attribute and text; a null type is passed
	/// through for elements such as TEXTAREA.
	/// </summary>
	static HTMLElementClass Field(string tag, string type, string text)
	{
		HTMLElementClass field = new HTMLElementClass(tag);
		field.setAttribute("TYPE", type, 0);
		field.innerText = text;
		return field;
	}

	/// <summary>
	/// Only activeElement is set on the document, so the toolbar has nothing but the focused
	/// element to work from.
	/// </summary>
	static HelloWorldBar Toolbar(IHTMLElement focused)
	{
		HTMLDocumentClass document = new HTMLDocumentClass();
		document.activeElement = focused;
		HelloWorldBar toolbar = new HelloWorldBar();
		toolbar.Explorer = new WebBrowserClass();
		toolbar.Explorer.Document = document;
		return toolbar;
	}

	[Fact]
	public void BeforeTermIsTheWordBeforeTheCaretInTheFocusedTextField()
	{
		Assert.Equal("bar", Bar.Call(Toolbar(Field("input", "text", "foo bar")), "_getBeforeTerm"));
		// An input that is not a text field gives an empty term, even though it holds text.
		Assert.Equal("", Bar.Call(Toolbar(Field("INPUT", "checkbox", "foo bar")), "_getBeforeTerm"));

		HTMLElementClass textArea = Field("TEXTAREA", null, "one\r\ntwo three");
		// Caret 8 counts the three letters of "one", then CR and LF, then the letters of "two", so
		// it sits right after "two", and that word is returned rather than "three".
		textArea.caret = 8;
		HTMLDocumentClass framed = new HTMLDocumentClass();
		framed.activeElement = textArea;
		Assert.Equal("two", Bar.Call(Toolbar(new HTMLIFrame(framed)), "_getBeforeTerm"));
	}

	[Fact]
	public void PickedTermsAreInsertedAtTheCaret()
	{
		HTMLElementClass field = Field("INPUT", "text", "foo bar");
		HelloWorldBar toolbar = Toolbar(field);
		Bar.Set(toolbar, "_beforeTerm", "bar");
		Bar.Set(toolbar, "_noTermInsertedBack", true);
		// With "bar" as the word before the caret, the terms are placed after a space and joined
		// by the separator plus a space, giving "barn; barrel".
		Bar.Call(toolbar, "vocabularyExplorer_TermSelect", null, new TermSelectEventArgs(new[] { "barn", "barrel" }, ";"));
		Assert.Equal("foo bar barn; barrel", field.innerText);

		// Later insertions in the same session begin with the separator; "new line" is CRLF.
		Bar.Call(toolbar, "vocabularyExplorer_TermSelect", null, new TermSelectEventArgs(new[] { "bark" }, "New Line"));
		Assert.Equal("foo bar barn; barrel\r\n bark", field.innerText);

		// An empty field gets the term with no leading space.
		field = Field("INPUT", "text", "");
		toolbar = Toolbar(field);
		Bar.Set(toolbar, "_noTermInsertedBack", true);
		Bar.Call(toolbar, "vocabularyExplorer_TermSelect", null, new TermSelectEventArgs(new[] { "word" }, ","));
		Assert.Equal("word", field.innerText);

		// A field inside an inline frame gets the terms too.
		field = Field("TEXTAREA", null, "foo");
		HTMLDocumentClass framed = new HTMLDocumentClass();
		framed.activeElement = field;
		toolbar = Toolbar(new HTMLIFrame(framed));
		Bar.Set(toolbar, "_beforeTerm", "foo");
		Bar.Set(toolbar, "_noTermInsertedBack", true);
		Bar.Call(toolbar, "vocabularyExplorer_TermSelect", null, new TermSelectEventArgs(new[] { "word" }, ","));
		Assert.Equal("foo word", field.innerText);

		// A DIV is not a text field, so its text stays unchanged.
		HTMLElementClass div = Field("DIV", null, "text");
		Bar.Call(Toolbar(div), "vocabularyExplorer_TermSelect", null, new TermSelectEventArgs(new[] { "word" }, ","));
		Assert.Equal("text", div.innerText);
	}

	[Fact]
	public void ClickWithTheRefusedLicenceCreatesNoPicker()
	{
		HelloWorldBar toolbar = Toolbar(Field("INPUT", "text", "foo bar"));
		using (Form browser = new Form())
		{
			browser.Controls.Add(toolbar);
			// The toolbar is hosted in a shown form, so its button click runs as it would in a
			// live window.
			browser.Show();
			Bar.Get<Button>(toolbar, "button1").PerformClick();
			// After the click there is still no picker, and the licence flag remains false.
			Assert.Null(Bar.Get<VocabularyExplorer>(toolbar, "_vocabularyExplorer"));
			Assert.False(Bar.Get<bool>(toolbar, "_licenseKey"));
		}
	}
}
