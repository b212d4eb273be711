// Stand-in for NGUI's Localization: texts read from a CSV (header KEY,English; then one key a row).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, string> texts = new Dictionary<string, string>();

	public static bool LoadCSV(TextAsset asset)
	{
		if (asset == null) return false;
		List<List<string>> rows = ReadCSV(asset.text.TrimStart('\uFEFF'));
		if (rows.Count == 0) return false;
		// Only the English column is kept, or the second column when there is none. NGUI's loader
		// keeps every language column so the language can be switched.
		int col = rows[0].IndexOf("English");
		if (col < 1) col = 1;
		for (int i = 1; i < rows.Count; i++)
			if (rows[i].Count > col && rows[i][0].Length > 0) texts[rows[i][0]] = rows[i][col].Replace("\\n", "\n");
		return true;
	}

	public static string Get(string key)
	{
		string s;
		return key != null && texts.TryGetValue(key, out s) ? s : key;
	}

	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder f = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= text.Length; i++)
		{
			char c = i < text.Length ? text[i] : '\n';
			if (quoted)
			{
				if (c != '"') f.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { f.Append(c); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',' || c == '\n')
			{
				row.Add(f.ToString());
				f.Length = 0;
				if (c == '\n')
				{
					rows.Add(row);
					row = new List<string>();
				}
			}
			else if (c != '\r') f.Append(c);
		}
		return rows;
	}
}
