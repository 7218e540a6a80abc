// Stand-in for NGUI's Localization: key -> text, read from the text asset Resources/Localization
// ("KEY,Text" CSV rows as NGUI's own file, or "KEY = Text" lines); a missing key returns itself.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> mDictionary;

	// Replaces the loaded texts (as NGUI's Localization.Set does for a language loaded elsewhere).
	public static void Set(string languageName, Dictionary<string, string> dictionary)
	{
		mDictionary = dictionary;
	}

	public static string Get(string key)
	{
		if (key == null) return null;
		if (mDictionary == null) Load();
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}

	// The game's NGUI takes a flag beside the key; the stand-in looks the key up the same way.
	public static string Get(string key, bool flag)
	{
		return Get(key);
	}

	static void Load()
	{
		mDictionary = new Dictionary<string, string>();
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null || asset.text == null) return;
		bool header = true;
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			int comma = line.IndexOf(',');
			if (eq > 0 && (comma < 0 || eq < comma))
			{
				mDictionary[line.Substring(0, eq).Trim()] = Unescape(line.Substring(eq + 1).Trim());
				continue;
			}
			if (comma <= 0) continue;
			List<string> cols = ReadCSV(line);
			if (header && cols[0] == "KEY") { header = false; continue; }
			header = false;
			if (cols.Count > 1) mDictionary[cols[0]] = Unescape(cols[1]);
		}
	}

	static List<string> ReadCSV(string line)
	{
		List<string> cols = new List<string>();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; ++i)
		{
			char c = line[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); ++i; }
					else quoted = false;
				}
				else sb.Append(c);
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { cols.Add(sb.ToString()); sb.Length = 0; }
			else sb.Append(c);
		}
		cols.Add(sb.ToString());
		return cols;
	}

	static string Unescape(string s)
	{
		return s.Replace("\\n", "\n");
	}
}
