// Stand-in for NLibCs's NDataReader, the patch vendor's reader of its version files (written from the
// game's call): "[Section]" lines open a section, "key = value" lines fill it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace NLibCs
{
	public class NDataReader
	{
		readonly Dictionary<string, Section> sections = new Dictionary<string, Section>();

		public bool Load(string path)
		{
			if (!File.Exists(path))
				return false;
			sections.Clear();
			Section current = null;
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					current = new Section();
					sections[line.Substring(1, line.Length - 2).Trim()] = current;
				}
				else if (current != null && line.Contains("="))
				{
					int eq = line.IndexOf('=');
					current.values[line.Substring(0, eq).Trim()] = new Value(line.Substring(eq + 1).Trim());
				}
			}
			return true;
		}

		// A missing section throws, as reading a key the file doesn't hold does.
		public Section this[string name]
		{
			get { return sections[name]; }
		}

		public class Section
		{
			internal readonly Dictionary<string, Value> values = new Dictionary<string, Value>();

			public Value this[string key]
			{
				get { return values[key]; }
			}
		}

		public struct Value
		{
			readonly string text;

			public Value(string text)
			{
				this.text = text;
			}

			public static explicit operator float(Value value)
			{
				return float.Parse(value.text, CultureInfo.InvariantCulture);
			}
		}
	}
}
