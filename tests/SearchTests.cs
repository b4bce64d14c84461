/*
 * Exercises the search bar's key and mouse handlers by invoking them by name, then checks which
 * URL was opened, what went into the search history and whether the bar stayed visible. Each
 * expected URL is handed to Bar.Browser before the action, and the returned value is checked with
 * Bar.Opened afterwards. The type list is checked against the language, edition and host settings.
 * These are changed in the registry and picked up when the hotkey shows the bar again, or when the
 * language strings are set.
 */
using System;
using System.Windows.Forms;
using SampleBars;
using Xunit;

public class SearchTests
{
	/// <summary>
	/// Calls the named key handler with a null sender, as if the key had gone to that control.
	/// </summary>
	static void Key(HotkeyForm bar, string handler, Keys key)
	{
		Bar.Call(bar, handler, null, new KeyEventArgs(key));
	}

	static string SelectedType(HotkeyForm bar)
	{
		return ((ComboBoxItem)Bar.Get<ComboBox>(bar, "comboBox_SearchIn").SelectedItem).getId();
	}

	/// <summary>
	/// Selects the item whose id matches. With no match the selection stays as it was, and with
	/// duplicate ids the last one wins.
	/// </summary>
	static void Select(HotkeyForm bar, string id)
	{
		ComboBox list = Bar.Get<ComboBox>(bar, "comboBox_SearchIn");
		foreach (ComboBoxItem item in list.Items)
			if (item.getId() == id)
				list.SelectedItem = item;
	}

	[Fact]
	public void SearchSavesTheQueryOnceHidesTheBarAndOpensTheUrl()
	{
		Bar.ResetRegistry();
		using (HotkeyForm bar = Bar.Start())
		{
			Bar.PressHotkey(bar);
			// Straight after the hotkey the bar is still fading in; after Pump(1500) it must be
			// fully opaque.
			Assert.True(bar.Opacity < 1);
			Bar.Pump(1500);
			Assert.Equal(1, bar.Opacity);

			TextBox query = Bar.Get<TextBox>(bar, "textBox_Search");
			// The query is URL-encoded: each space becomes %20 and the ampersand %26, so "foo &
			// bar" is sent as foo%20%26%20bar and cannot split the query string.
			string opened = Bar.Browser("http://localhost:8888/search?type=all&text=foo%20%26%20bar");
			query.Text = "foo & bar";
			Key(bar, "textBox_Search_KeyDown", Keys.Enter);
			Assert.True(Bar.Opened(opened));
			Assert.False(bar.Visible);
			// The history keeps the raw text, not the encoded form.
			Assert.Equal(new[] { "foo & bar" }, Configuration.loadHistoryItems());

			// The same query from the type list: opened again, saved no second time.
			Select(bar, "file");
			opened = Bar.Browser("http://localhost:8888/search?type=file&text=foo%20%26%20bar");
			Key(bar, "comboBox_SearchIn_KeyDown", Keys.Enter);
			Assert.True(Bar.Opened(opened));
			Assert.Single(Configuration.loadHistoryItems());

			// Setting the "http" key to True switches the scheme to https, and setting autoclose
			// to False keeps the bar shown after a search.
			Configuration.saveRegKey("http", "True");
			Configuration.saveRegKey("autoclose", "False");
			Bar.PressHotkey(bar);
			opened = Bar.Browser("https://localhost:8888/search?type=file&text=foo%20%26%20bar");
			Bar.Call(bar, "pictureBox_SearchButtonClicked", null, EventArgs.Empty);
			Assert.True(Bar.Opened(opened));
			Assert.True(bar.Visible);

			// An empty query shows the hint and searches nothing.
			opened = Bar.Browser("https://localhost:8888/search?type=file&text=");
			query.Text = "";
			Key(bar, "textBox_Search_KeyDown", Keys.Enter);
			// No URL is opened and the history is unchanged, and the hint comes out in the default
			// German.
			Assert.False(Bar.Opened(opened));
			Assert.Single(Configuration.loadHistoryItems());
			Assert.Equal("Bitte geben Sie einen Suchbegriff ein.", Bar.Get<string>(bar, "emptyQueryHint"));
		}
	}

	[Fact]
	public void TypeListFollowsLanguageEditionAndHost()
	{
		Bar.ResetRegistry();
		using (HotkeyForm bar = Bar.Start())
		{
			ComboBox list = Bar.Get<ComboBox>(bar, "comboBox_SearchIn");
			// Under the defaults the list is German and holds Contacts but not Intranet.
			Assert.Equal("Allen Indexen", list.Items[0].ToString());
			Assert.Contains("Kontakte", Texts(list));
			Assert.DoesNotContain("Intranet", Texts(list));

			PictureBox icon = Bar.Get<PictureBox>(bar, "pictureBox_IndexType");
			System.Drawing.Image before = icon.Image;
			Select(bar, "mail");
			Assert.NotSame(before, icon.Image);

			Configuration.saveRegKey("language", "en");
			Configuration.saveRegKey("versiontype", "server");
			// The hotkey rebuilds the list from the changed registry: in English with the server
			// edition, Intranet appears and Contacts disappears.
			Bar.PressHotkey(bar);
			Assert.Equal("All indexes", list.Items[0].ToString());
			Assert.Contains("Intranet", Texts(list));
			Assert.DoesNotContain("Contacts", Texts(list));

			Configuration.saveRegKey("versiontype", "businessclient");
			Configuration.saveRegKey("host", "server1");
			// Calling setLanguageStrings directly also rebuilds the list, and with the
			// businessclient edition and a host other than localhost, Contacts stays out.
			bar.setLanguageStrings("en");
			Assert.DoesNotContain("Contacts", Texts(list));
		}

		// A stored type that the list does not hold falls back to the first entry.
		Configuration.saveRegKey("indextype", "contact");
		// The registry still holds English, businessclient and server1 from above, and under those
		// settings the list lacks Contacts, so "contact" cannot be matched.
		using (HotkeyForm bar = Bar.Start())
			Assert.Equal("all", SelectedType(bar));
	}

	/// <summary>
	/// Reads each item's display text in list order; an empty list gives an empty array.
	/// </summary>
	static string[] Texts(ComboBox list)
	{
		string[] texts = new string[list.Items.Count];
		for (int i = 0; i < texts.Length; i++)
			texts[i] = list.Items[i].ToString();
		return texts;
	}

	[Fact]
	public void EscapeAndCloseButtonHideTheBarAndOnlyTheCloseButtonKeepsTheType()
	{
		Bar.ResetRegistry();
		using (HotkeyForm bar = Bar.Start())
		{
			Bar.PressHotkey(bar);
			Select(bar, "mail");
			// The close button hides the bar but keeps mail as the chosen type.
			Bar.Call(bar, "pictureBox_CloseButtonClicked", null, EventArgs.Empty);
			Assert.False(bar.Visible);

			Bar.PressHotkey(bar);
			Assert.Equal("mail", SelectedType(bar));
			Select(bar, "news");
			// Escape from the type list drops the change to news, so showing the bar again brings
			// back mail, the type last kept by the close button.
			Key(bar, "comboBox_SearchIn_KeyDown", Keys.Escape);
			Assert.False(bar.Visible);

			Bar.PressHotkey(bar);
			Assert.Equal("mail", SelectedType(bar));
			// Escape in the search box hides the bar too.
			Key(bar, "textBox_Search_KeyDown", Keys.Escape);
			Assert.False(bar.Visible);
		}
	}
}
