// Stand-in for NGUI's localization: the key table read from Resources/Localization.csv and the UILocalize label component.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] mLanguages;
	static Dictionary<string, string[]> mTable;
	static string mLanguage;

	static Localization()
	{
		EngineHost.OnReset += () => { mLanguages = null; mTable = null; mLanguage = null; };
	}

	public static string[] knownLanguages
	{
		get { Load(); return mLanguages; }
	}

	public static string language
	{
		get
		{
			if (mLanguage == null)
			{
				string saved = PlayerPrefs.HasKey("Language") ? PlayerPrefs.GetString("Language") : null;
				mLanguage = Array.IndexOf(knownLanguages, saved) >= 0 ? saved : knownLanguages[0];
			}
			return mLanguage;
		}
		set
		{
			if (value == language || Array.IndexOf(knownLanguages, value) < 0) return;
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			EngineHost.SendToAll("OnLocalize");
		}
	}

	public static string Get(string key)
	{
		string[] row;
		int i = Array.IndexOf(knownLanguages, language);
		if (key != null && mTable.TryGetValue(key, out row) && i < row.Length && row[i] != "") return row[i];
		return key;
	}

	static void Load()
	{
		if (mTable != null) return;
		mTable = new Dictionary<string, string[]>();
		mLanguages = new[] { "English" };
		// Reads the CSV from disk under the program's folder, while NGUI loads it as a text asset
		// through Resources.Load; with no file, English is the only language and Get returns the
		// key.
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv");
		if (!File.Exists(path)) return;
		string[] lines = File.ReadAllLines(path);
		for (int n = 0; n < lines.Length; n++)
		{
			List<string> cells = Split(lines[n]);
			if (cells.Count < 2 || cells[0] == "") continue;
			string[] rest = cells.GetRange(1, cells.Count - 1).ToArray();
			if (n == 0) mLanguages = rest;
			else mTable[cells[0]] = rest;
		}
	}

	static List<string> Split(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted)
			{
				if (c != '"') sb.Append(c);
				else if (i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { cells.Add(sb.ToString()); sb.Clear(); }
			else sb.Append(c);
		}
		cells.Add(sb.ToString());
		return cells;
	}
}

public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable() { OnLocalize(); }

	public void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}
}
