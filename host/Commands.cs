// Host command interpreter: turns typed lines into the player's taps, keys, tilts and waiting.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Commands
{
	public static bool Quitted;

	public static void Run(string line)
	{
		// Everything from the first '#' on is dropped, so a line holding only "# note" ends up
		// blank and returns below without output.
		int h = line.IndexOf('#');
		if (h >= 0) line = line.Substring(0, h);
		// A null separator array splits on any whitespace, and RemoveEmptyEntries collapses runs
		// of spaces or tabs, so "click  Ok" still yields two words.
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		try
		{
			switch (a[0])
			{
				// The optional third word is a zero-based index among active buttons of that name,
				// e.g. "click Ok 1" skips the first match.
				case "click": Click(a[1], a.Length > 2 ? int.Parse(a[2]) : 0); break;
				// The value is the rest of the comment-stripped line after two words, so inner
				// spaces survive: "pick LanguageList Two Words" sets "Two Words".
				case "pick": Pick(a[1], Rest(line, 2)); break;
				case "axis": EngineHost.SetAxis(a[1], F(a[2])); break;
				case "tilt": EngineHost.SetAcceleration(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
				case "wait": EngineHost.Run(F(a[1])); break;
				case "show": Console.Write(Show()); break;
				case "quit": EngineHost.Quit(); Quitted = true; break;
				default: Console.WriteLine("unknown command: " + a[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is OverflowException)
		{
			Console.WriteLine("bad arguments: " + line.Trim());
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on any machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string Rest(string line, int words)
	{
		string s = line.Trim();
		// Each pass cuts at the first space or tab and trims the gap. When no separator is left,
		// IndexOfAny gives -1 and Substring throws an ArgumentException.
		for (int i = 0; i < words; i++) s = s.Substring(s.IndexOfAny(new[] { ' ', '\t' })).TrimStart();
		return s.TrimEnd();
	}

	public static void Click(string name, int n = 0)
	{
		foreach (GameObject g in Active())
		{
			UIButton b = g.name == name ? g.GetComponent<UIButton>() : null;
			// n counts down only on matching buttons. With n = 1, the first match tests 1 > 0 and
			// is skipped, and the second tests 0 > 0 and is clicked.
			if (b == null || n-- > 0) continue;
			Do(() => EventDelegate.Execute(b.onClick));
			EngineHost.Frame();
			return;
		}
		Console.WriteLine("no active button: " + name);
	}

	public static void Pick(string name, string value)
	{
		foreach (GameObject g in Active())
		{
			UIPopupList l = g.name == name ? g.GetComponent<UIPopupList>() : null;
			// Unlike Click, Pick takes no index and sets the first active list with that name. It
			// also does not call EngineHost.Frame afterwards.
			if (l == null) continue;
			Do(() => l.value = value);
			return;
		}
		Console.WriteLine("no active list: " + name);
	}

	static void Do(Action a)
	{
		// Exceptions thrown by game handlers go to EngineHost.Report, not to Run's catch, so a
		// failing handler never prints "bad arguments".
		try { a(); } catch (Exception e) { EngineHost.Report(e); }
	}

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject g in Active())
			foreach (UILabel l in g.GetComponents<UILabel>())
				sb.Append(Path(g.transform)).Append(": ").Append(l.text).Append('\n');
		return sb.ToString();
	}

	public static string Path(Transform t)
	{
		// The path is built recursively from the scene root down, e.g. "MainMenu/Shop/Price".
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	public static List<GameObject> Active()
	{
		List<GameObject> list = new List<GameObject>();
		// Order is depth-first, with each parent before its children, taken root by root in the
		// order of the copied Roots list.
		foreach (GameObject r in new List<GameObject>(EngineHost.Roots)) Walk(r.transform, list);
		return list;
	}

	static void Walk(Transform t, List<GameObject> list)
	{
		// Returning here skips the whole subtree, so a child whose own activeSelf is true is still
		// left out when an ancestor is inactive.
		if (!t.gameObject.activeSelf) return;
		list.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), list);
	}
}
