using System;
using System.IO;

namespace SelraBex.Shion.Extencibility
{
	/// <summary>
	/// Reads values from an INI file: "[section]" lines and "key=value" lines, names compared
	/// without case. A Windows path ("plugins\\network.ini") is read as a path of this system.
	/// </summary>
	public class IniFile
	{
		private string path;

		public IniFile(string INIPath)
		{
			path = INIPath.Replace('\\', Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// The value of a key in a section, or an empty string where the file, section or key is
		/// missing.
		/// </summary>
		public string IniReadValue(string Section, string Key)
		{
			if (!File.Exists(path))
				return string.Empty;
			string current = null;
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
					current = line.Substring(1, line.Length - 2).Trim();
				else if (string.Equals(current, Section, StringComparison.OrdinalIgnoreCase))
				{
					int equals = line.IndexOf('=');
					if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), Key, StringComparison.OrdinalIgnoreCase))
						return line.Substring(equals + 1).Trim();
				}
			}
			return string.Empty;
		}
	}
}
