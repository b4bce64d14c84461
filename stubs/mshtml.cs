/*
 * Stand-in for mshtml, the web browser's document model, with only what HelloWorldBar calls. It
 * does the real work on text fields: an element holds its text (the value of an INPUT, the inner
 * text of a TEXTAREA) and a caret; the document's selection gives a range at the caret of its
 * focused element, moveStart moves the range's start by characters, and setting the range's text
 * puts that text into the element's text in place of the range.
 */
using System;
using System.Collections;

namespace mshtml
{
	public interface IHTMLDocument2
	{
		IHTMLElement activeElement { get; }
		IHTMLSelectionObject selection { get; }
	}

	public interface IHTMLSelectionObject
	{
		object createRange();
	}

	public interface IHTMLElement
	{
		string tagName { get; }
		string innerText { get; set; }
		object getAttribute(string strAttributeName, int lFlags);
	}

	public interface IHTMLTxtRange
	{
		string text { get; set; }
		void collapse(bool Start);
		void select();
		int moveStart(string Unit, int Count);
	}

	public class HTMLDocumentClass : IHTMLDocument2, IHTMLSelectionObject
	{
		public IHTMLElement activeElement { get; set; }

		public IHTMLSelectionObject selection { get { return this; } }

		public object createRange()
		{
			return new HTMLTxtRange((HTMLElementClass)activeElement);
		}
	}

	/// <summary>
	/// An element. Its text is the inner text, which for an INPUT is its value attribute; setting
	/// the text puts the caret at its end.
	/// </summary>
	public class HTMLElementClass : IHTMLElement
	{
		private Hashtable attributes = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private string text = "";

		public HTMLElementClass(string tagName)
		{
			this.tagName = tagName;
		}

		public string tagName { get; private set; }

		public int caret { get; set; }

		public string innerText
		{
			get { return text; }
			set { text = value; caret = value.Length; }
		}

		public object getAttribute(string strAttributeName, int lFlags)
		{
			if (strAttributeName.Equals("value", StringComparison.OrdinalIgnoreCase))
				return text;
			return attributes[strAttributeName];
		}

		public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
		{
			if (strAttributeName.Equals("value", StringComparison.OrdinalIgnoreCase))
				innerText = (string)AttributeValue;
			else
				attributes[strAttributeName] = AttributeValue;
		}
	}

	public interface IHTMLFrameBase2
	{
		HTMLWindow2Class contentWindow { get; }
	}

	/// <summary>
	/// What a FRAME and an IFRAME share: the window that holds the framed document. An IFRAME is
	/// no HTMLFrameElement, so only IHTMLFrameBase2 reaches the window of both.
	/// </summary>
	public class HTMLFrameBase : HTMLElementClass, IHTMLFrameBase2
	{
		protected HTMLFrameBase(string tagName, IHTMLDocument2 document) : base(tagName)
		{
			contentWindow = new HTMLWindow2Class(document);
		}

		public HTMLWindow2Class contentWindow { get; private set; }
	}

	public class HTMLFrameElement : HTMLFrameBase
	{
		public HTMLFrameElement(IHTMLDocument2 document) : base("FRAME", document) {}
	}

	public class HTMLIFrame : HTMLFrameBase
	{
		public HTMLIFrame(IHTMLDocument2 document) : base("IFRAME", document) {}
	}

	public class HTMLWindow2Class
	{
		public HTMLWindow2Class(IHTMLDocument2 document)
		{
			this.document = document;
		}

		public IHTMLDocument2 document { get; private set; }
	}

	/// <summary>
	/// A range of an element's text, from start to end; it begins collapsed at the caret.
	/// </summary>
	class HTMLTxtRange : IHTMLTxtRange
	{
		private HTMLElementClass element;
		private int start;
		private int end;

		public HTMLTxtRange(HTMLElementClass element)
		{
			this.element = element;
			start = end = element.caret;
		}

		public string text
		{
			get { return element.innerText.Substring(start, end - start); }
			set
			{
				string old = element.innerText;
				element.innerText = old.Substring(0, start) + value + old.Substring(end);
				end = start + value.Length;
				element.caret = end;
			}
		}

		public void collapse(bool Start)
		{
			if (Start)
				end = start;
			else
				start = end;
		}

		public void select()
		{
			element.caret = end;
		}

		/// <summary>
		/// Moves the start by Count characters, within the text; returns how far it moved.
		/// </summary>
		public int moveStart(string Unit, int Count)
		{
			int old = start;
			start = Math.Max(0, Math.Min(element.innerText.Length, start + Count));
			end = Math.Max(start, end);
			return start - old;
		}
	}
}
