/*
 * Holds the shared string constants for registry value names, defaults, search index types and
 * edition names. It also builds a search URL from the stored configuration and hands it to
 * Process.Start, which opens it in the default browser.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SampleBars
{
	/// <summary>
	/// This class only contains static final variables.
	/// </summary>
	class Constants
	{
		/// <summary>
		/// Written to the registry on every start by Configuration.initializeConfig, which
		/// overwrites the stored versionnr.
		/// </summary>
		public const string VERSION_NUMBER = "2.6";

		public const string DEFAULT_HOST = "localhost";
		public const string DEFAULT_PORT = "8888";
		public const string DEFAULT_HOTKEY = "keyAlt1";

		/// <summary>
		/// Value names under the deskbar registry key; Configuration reads and writes settings by
		/// exactly these strings.
		/// </summary>
		public const string REGKEY_INDEX_TYPE = "indextype";
		public const string REGKEY_HOST = "host";
		public const string REGKEY_ALWAYSONTOP = "alwaysontop";
		public const string REGKEY_AUTOCLOSE = "autoclose";
		public const string REGKEY_AUTOCLOSE2 = "autoclose2";
		public const string REGKEY_HOTKEY = "hotkey";
		public const string REGKEY_HTTP = "http";
		public const string REGKEY_LANGUAGE = "language";
		public const string REGKEY_PORT = "port";
		public const string REGKEY_VERSION_NUMBER = "versionnr";
		public const string REGKEY_VERSION_TYPE = "versiontype";
		public const string REGKEY_TRANSPARENCY = "transparency";
		public const string REGKEY_FADER = "fader";
		public const string REGKEY_NULL0 = "0";

		/// <summary>
		/// Index types sent as the type parameter of the search URL; ALL_TYPE is the default stored
		/// by Configuration.
		/// </summary>
		public const string XFRIEND_TYPE = "xfriend";
		public const string FILE_TYPE = "file";
		public const string EMAIL_TYPE = "mail";
		public const string WEB_TYPE = "web";
		public const string INTRANET_TYPE = "website";
		public const string PRODUCT_TYPE = "products";
		public const string APPOINTMENT_TYPE = "appointment";
		public const string TASK_TYPE = "task";
		public const string NOTE_TYPE = "note";
		public const string NEWS_TYPE = "news";
		public const string CONTACT_TYPE = "contact";
		public const string ALL_TYPE = "all";

		/// <summary>
		/// Compared against the stored versiontype by the Configuration edition checks;
		/// PERSONAL_VERSION is the default.
		/// </summary>
		public const string FREE_VERSION = "free"; 
		public const string PERSONAL_VERSION = "personal"; 
		public const string BUSINESSCLIENT_VERSION = "businessclient"; 
		public const string SERVER_VERSION = "server"; 
	}

	class Utility
	{
		#region PublicMethods
		/// <summary>
		/// Start the query by creating the uri with the search parameters and 
		/// starting the browser with the uri query.
		/// </summary>
		/// <param name="indextype">index type to search in, i.e. to only display
		/// the xfriend items</param>
		/// <param name="text">search text</param>
		public static void startSearchQuery(string indextype, string text)
		{
			// A failure to start the browser is shown in a message box.
			try 
			{
				// Create uri for browser start and response page representation.
				string protocol = "http://";
				if ( Configuration.useHttps() )
				{
					protocol = "https://";
				}

				// Start browser
				Process.Start(protocol + Configuration.getHost() + ":" +
					Configuration.getPort() + "/search?type=" + indextype + 
					"&text=" + Uri.EscapeDataString(text ?? ""));
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion 
	}
}
