// Stand-in for the maker's store of user interface settings (the library can't be had): only the members
// cadUIDotNet uses. Values are kept per section in the ini file utilUIDotNet/UIConfig.ini of the user's
// application-data folder; changes are written when the UtConfig is disposed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace utilUIDotNet.Config
{
	public class UtConfig : IDisposable
	{
		private static readonly object fileLock = new object();
		private readonly string section;
		private readonly Dictionary<string, string> values;
		private readonly Dictionary<string, string> changes = new Dictionary<string, string>();

		private static string FileName => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "utilUIDotNet", "UIConfig.ini");

		public UtConfig(string section)
		{
			this.section = section;
			lock (fileLock)
				values = Read().TryGetValue(section, out Dictionary<string, string> found) ? found : new Dictionary<string, string>();
		}

		/// <summary>0 when the key is stored (value is set to it), else 1 and value stays.</summary>
		public int GetBool(string key, ref bool value)
		{
			if (!values.TryGetValue(key, out string text))
				return 1;
			value = text == "1";
			return 0;
		}

		public void ChgBool(string key, bool value)
		{
			Change(key, value ? "1" : "0");
		}

		/// <summary>0 when the key holds a number (value is set to it), else 1 and value stays.</summary>
		public int GetInt(string key, ref int value)
		{
			if (!values.TryGetValue(key, out string text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number))
				return 1;
			value = number;
			return 0;
		}

		public void ChgInt(string key, int value)
		{
			Change(key, value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>Writes the changed keys into the file (re-read first, so other sections' changes stay).</summary>
		public void Dispose()
		{
			if (changes.Count == 0)
				return;
			lock (fileLock)
			{
				Dictionary<string, Dictionary<string, string>> sections = Read();
				if (!sections.TryGetValue(section, out Dictionary<string, string> stored))
					sections[section] = stored = new Dictionary<string, string>();
				foreach (KeyValuePair<string, string> change in changes)
					stored[change.Key] = change.Value;
				Directory.CreateDirectory(Path.GetDirectoryName(FileName));
				using (var writer = new StreamWriter(FileName))
					foreach (KeyValuePair<string, Dictionary<string, string>> entry in sections)
					{
						writer.WriteLine("[" + entry.Key + "]");
						foreach (KeyValuePair<string, string> value in entry.Value)
							writer.WriteLine(value.Key + "=" + value.Value);
						writer.WriteLine();
					}
			}
			changes.Clear();
		}

		private void Change(string key, string value)
		{
			values[key] = value;
			changes[key] = value;
		}

		private static Dictionary<string, Dictionary<string, string>> Read()
		{
			var sections = new Dictionary<string, Dictionary<string, string>>();
			if (!File.Exists(FileName))
				return sections;
			Dictionary<string, string> current = null;
			foreach (string line in File.ReadAllLines(FileName))
			{
				string text = line.Trim();
				if (text.StartsWith("[") && text.EndsWith("]"))
				{
					string name = text.Substring(1, text.Length - 2);
					if (!sections.TryGetValue(name, out current))
						sections[name] = current = new Dictionary<string, string>();
				}
				else if (current != null && text.IndexOf('=') > 0)
					current[text.Substring(0, text.IndexOf('='))] = text.Substring(text.IndexOf('=') + 1);
			}
			return sections;
		}
	}
}
