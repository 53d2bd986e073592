using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace PokerLogger {
	/// <summary>
	/// Table of the texts of the current language, keyed by object name (MainForm.LangDefinition).
	/// </summary>
	public class ExtHashtable : Hashtable {

		/**
		 * Method GetValue:
		 *   Gets the text stored under a key. A marker $[name] in the text is replaced with the
		 *   text stored under name, e.g. "Go to $[miSettings]" gives "Go to Settings".
		 * 
		 * Parameters:
		 *   key - Object name of the text.
		 * 
		 * Return Value:
		 *  The text, or an empty string when the key has none.
		 */
		public string GetValue(string key) {
			object value = this[key];
			if(value == null)
				return "";
			return Regex.Replace(value.ToString(), @"\$\[(\w+)\]", delegate(Match marker) {
				object named = this[marker.Groups[1].Value];
				return named == null ? marker.Value : named.ToString();
			});
		}
	}
}
