/*
 * Stores the deskbar settings and the search history as string values under a per-user registry
 * key. initializeConfig must run first: it either creates the key with defaults and an empty
 * history subkey, or only refreshes the stored version number. Getters read single values through
 * loadRegKey, which yields an empty string when the key or value is missing. The is methods turn
 * those strings into flags by exact, case-sensitive comparison. History values live in their own
 * subkey and are read or cleared as a whole.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SampleBars
{

	class Configuration
	{
		#region Registry Paths and Keys
		/// <summary>
		/// registry location path for the deskbar
		/// </summary>
		const string DESKBAR_REGPATH = "Software\\ixreren\\xfriendDeskbar";
		/// <summary>
		/// registry location path for the history entries.
		/// </summary>
		const string HISTORY_REGPATH = DESKBAR_REGPATH + "\\history";

		/// <summary>
		/// These are the pieces of DESKBAR_REGPATH and HISTORY_REGPATH, used to create the keys one
		/// level at a time when they are missing.
		/// </summary>
		const string IXREREN_KEY = "ixreren";
		const string DESKBAR_KEY = "xfriendDeskbar";
		const string HISTORY_KEY = "history";

		public static string getIndexType()
		{
			return loadRegKey(Constants.REGKEY_INDEX_TYPE);
		}

		public static string getHost()
		{
			return loadRegKey(Constants.REGKEY_HOST);
		}

		public static bool isLocalhost()
		{
			string host = getHost();
			return (host != null && (host.Equals("localhost") || 
				host.Equals("127.0.0.1")));
		}

		/// <summary>
		/// Only the exact string "True" gives true, so "true" or an empty value gives false. The
		/// same rule holds for isAutoClose, useHttps and isTransparency.
		/// </summary>
		public static bool isAlwaysOnTop()
		{
			string value = getAlwaysOnTop();
			return (value != null && value.Equals("True"));
		}

		public static string getAlwaysOnTop()
		{
			return loadRegKey(Constants.REGKEY_ALWAYSONTOP);
		}

		public static string getHotKey()
		{
			return loadRegKey(Constants.REGKEY_HOTKEY);
		}

		public static bool isAutoClose()
		{
			string value = getAutoClose();
			return (value != null && value.Equals("True"));
		}

		public static string getAutoClose()
		{
			return loadRegKey(Constants.REGKEY_AUTOCLOSE);
		}

		public static string getAutoClose2()
		{
			return loadRegKey(Constants.REGKEY_AUTOCLOSE2);
		}

		/// <summary>
		/// setDefaultValues writes "false" here, so https stays off until the value is changed to
		/// exactly "True".
		/// </summary>
		public static bool useHttps()
		{
			string value = getHttp();
			return (value != null && value.Equals("True"));
		}

		public static string getHttp()
		{
			return loadRegKey(Constants.REGKEY_HTTP);
		}

		public static string getLanguage()
		{
			return loadRegKey(Constants.REGKEY_LANGUAGE);
		}

		public static string getPort()
		{
			return loadRegKey(Constants.REGKEY_PORT);
		}

		public static string getVersionType()
		{
			return loadRegKey(Constants.REGKEY_VERSION_TYPE);
		}

		public static string getVersionNumber()
		{
			return loadRegKey(Constants.REGKEY_VERSION_NUMBER);
		}

		public static bool isPersonalVersion()
		{
			string value = getVersionType();
			return (value != null && value.Equals(Constants.PERSONAL_VERSION));
		}

		public static bool isFreeVersion()
		{
			string value = getVersionType();
			return (value != null && value.Equals(Constants.FREE_VERSION));
		}

		public static bool isBusinessClientVersion()
		{
			string value = getVersionType();
			return (value != null && value.Equals(Constants.BUSINESSCLIENT_VERSION));
		}

		public static bool isServerVersion()
		{
			string value = getVersionType();
			return (value != null && value.Equals(Constants.SERVER_VERSION));
		}

		public static bool isTransparency()
		{
			string value = getTransparency();
			return (value != null && value.Equals("True"));
		}

		public static string getTransparency()
		{
			return loadRegKey(Constants.REGKEY_TRANSPARENCY);
		}

		/// <summary>
		/// With the defaults, the personal edition on localhost, this is true; pointing host at
		/// another machine makes it false.
		/// </summary>
		public static bool isOutlookItemsAllowed() {
			return (isPersonalVersion() ||  isBusinessClientVersion()) && 
				isLocalhost();
		} 

		public static bool isIntranetItemAllowed() {
			return isServerVersion();
		}

		/// <summary>
		/// Writes every setting as a string value and flushes. The value named by REGKEY_NULL0 gets
		/// IXREREN_KEY.
		/// </summary>
		private static void setDefaultValues(RegistryKey regKey)
		{
			regKey.SetValue(Constants.REGKEY_INDEX_TYPE,	Constants.ALL_TYPE);
			regKey.SetValue(Constants.REGKEY_HOST,			Constants.DEFAULT_HOST);
			regKey.SetValue(Constants.REGKEY_ALWAYSONTOP,	"True");
			regKey.SetValue(Constants.REGKEY_AUTOCLOSE,		"True");
			regKey.SetValue(Constants.REGKEY_AUTOCLOSE2,	"True");
			regKey.SetValue(Constants.REGKEY_HOTKEY,		Constants.DEFAULT_HOTKEY);
			regKey.SetValue(Constants.REGKEY_HTTP,			"false");
			regKey.SetValue(Constants.REGKEY_LANGUAGE,		"de");
			regKey.SetValue(Constants.REGKEY_PORT,			Constants.DEFAULT_PORT);
			regKey.SetValue(Constants.REGKEY_VERSION_NUMBER,Constants.VERSION_NUMBER);
			regKey.SetValue(Constants.REGKEY_VERSION_TYPE,	Constants.PERSONAL_VERSION);
			regKey.SetValue(Constants.REGKEY_TRANSPARENCY,	"True");
			regKey.SetValue(Constants.REGKEY_FADER,			"True");
			regKey.SetValue(Constants.REGKEY_NULL0,			IXREREN_KEY);
			regKey.Flush();
		}

		public static void initializeConfig()
		{
			try 
			{
				RegistryKey regKey;

				// Opening the full path tells whether setup already ran. Only a missing key leads
				// to creation with defaults, so existing user settings are kept.
				if ( (regKey = Registry.CurrentUser.OpenSubKey(
					DESKBAR_REGPATH, true)) == null ) 
				{
					RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(
						"Software", true);
					if (softwareKey != null) 
					{
						// CreateSubKey opens a key that already exists, so an earlier partial
						// setup is completed rather than failing.
						RegistryKey ixrerenKey = softwareKey.CreateSubKey(IXREREN_KEY);
						if (ixrerenKey != null) 
						{
							RegistryKey deskbarKey = ixrerenKey.CreateSubKey(DESKBAR_KEY);  
							setDefaultValues(deskbarKey);
							// The history subkey must exist, because saveHistoryItem and
							// loadHistoryItems only open it and never create it.
							deskbarKey.CreateSubKey(HISTORY_KEY).Close();
							deskbarKey.Close();
							ixrerenKey.Close();
						}
						softwareKey.Close();
					}
				}
				else
				{	// Update version number
					// Existing installs only get versionnr refreshed; all other settings stay as
					// saved.
					saveRegKey(Constants.REGKEY_VERSION_NUMBER, 
						Constants.VERSION_NUMBER);
					regKey.Close();
				}
			} 
			catch (Exception ex) {
				MessageBox.Show("loadConfig.error: " + ex.ToString());
			}
		}

		public static void saveRegKey(string name, string value)
		{
			saveRegKeyInPath(name, value, DESKBAR_REGPATH);
		}

		/// <summary>
		/// OpenSubKey returns null for a missing key, and the resulting exception is swallowed, so
		/// a save before initializeConfig does nothing.
		/// </summary>
		private static void saveRegKeyInPath(string name, string value, string path)
		{
			try
			{
				RegistryKey regKey;
				regKey = Registry.CurrentUser.OpenSubKey(path, true);
				regKey.SetValue(name, value);
				regKey.Flush();
				regKey.Close();
			} 
			catch (Exception) {}
		}

		/// <summary>
		/// A missing key or value makes OpenSubKey or GetValue return null. The exception from
		/// calling through that null is caught and turned into an empty string.
		/// </summary>
		private static string loadRegKey(string name)
		{
			string valueStr;
			try
			{
				RegistryKey regKey;
				regKey = Registry.CurrentUser.OpenSubKey(DESKBAR_REGPATH, true);
				using (regKey)
					valueStr = regKey.GetValue(name).ToString();
			} 
			catch (Exception) 
			{
				valueStr = "";	
			}
			return valueStr;
		}

		public static void saveHistoryItem(string name, string value)
		{
			saveRegKeyInPath(name, value, HISTORY_REGPATH);
		}
		
		/// <summary>
		/// Overwrites the names array with the values in the same order, giving one entry per
		/// history value. If the key or any value cannot be read, it returns a one-element array
		/// holding XFRIEND_TYPE instead.
		/// </summary>
		public static string[] loadHistoryItems()
		{
			string[] valueArray;
			try
			{
				RegistryKey regKey;
				regKey = Registry.CurrentUser.OpenSubKey(HISTORY_REGPATH, true);
				valueArray = regKey.GetValueNames();
				int i = 0;
				foreach (string item in valueArray) {
					valueArray[i] = regKey.GetValue(item).ToString();
					i++;
				}
				regKey.Close();
				return valueArray;
			} 
			catch (Exception) {}
			return new String[] {Constants.XFRIEND_TYPE};
		}

		/// <summary>
		/// Deletes every value in the history subkey but keeps the key itself, so later saves still
		/// find it. Failures are ignored.
		/// </summary>
		public static void deleteHistoryItems()
		{
			try
			{
				RegistryKey regKey;
				regKey = Registry.CurrentUser.OpenSubKey(HISTORY_REGPATH, true);
				string [] valueArray = regKey.GetValueNames();
				foreach (string item in valueArray) {
					regKey.DeleteValue(item);
				}
				regKey.Close();
			} 
			catch (Exception) {}
		}
		#endregion
	}
}
