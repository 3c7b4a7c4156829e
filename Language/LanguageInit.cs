/*
 * Looks up display text by key in the embedded "Language.LanguageTxt" resources, returning an
 * empty string when the lookup throws.
 */
using System;
using System.Resources;
using System.Reflection;
using System.IO;

namespace Language
{
	public class LanguageInit
	{
		private static string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinFrm_Gloss.LanguageTxt");
		private static System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Language.LanguageTxt", System.Reflection.Assembly.GetExecutingAssembly());
		public static string GetNameFromKey(string strID)
		{
			string result = "";
			try
			{
				// Uses the current UI culture; a missing key returns null, not the empty string.
				result = rm.GetString(strID);
			}
			catch
			{
				result = "";
			}
			return result;
		}
	}
}
