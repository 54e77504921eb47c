using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The labels' texts per language, from the Localization table in Resources. The current language
/// is the code saved in prefs under "language", else the table's first.
/// </summary>
public class LocalizationManager
{
	private static LocalizationManager _instance;
	public static LocalizationManager Instance
	{
		get { return _instance ?? (_instance = new LocalizationManager()); }
	}

	/// <summary>The codes of the languages the table holds, in its column order.</summary>
	public List<string> languages;
	private readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>();

	public bool IsInited { get; private set; }

	private LocalizationManager()
	{
		// Tab-separated: the first row is KEY and the language codes, every other row a key and
		// its texts in those languages.
		string[] rows = Resources.Load<TextAsset>("Localization").text.Split('\n');
		languages = rows[0].Trim().Split('\t').Skip(1).ToList();
		foreach (string row in rows.Skip(1))
		{
			string[] cells = row.TrimEnd('\r').Split('\t');
			if (cells.Length > 1)
				texts[cells[0]] = cells.Skip(1).ToArray();
		}
		IsInited = true;
	}

	public Languages language
	{
		get
		{
			string code = PlayerPrefs.GetString("language", languages[0]);
			return (Languages)Enum.Parse(typeof(Languages), languages.Contains(code) ? code : languages[0]);
		}
	}

	/// <summary>
	/// "" when the key or its text in the current language is missing. Every caller asks for
	/// variant 0: the table holds one text per key and language.
	/// </summary>
	public string GetText(string key, int variant)
	{
		string[] row;
		int column = languages.IndexOf(language.ToString());
		if (key == null || !texts.TryGetValue(key, out row) || column >= row.Length)
			return "";
		return row[column];
	}

	/// <summary>The language code spoken in the flag's country.</summary>
	public string CountryToCode(Countries country)
	{
		switch (country)
		{
		case Countries.Russia:
			return "RU";
		case Countries.SaudiArabia:
			return "AR";
		case Countries.Germany:
			return "DE";
		default:
			return "EN";
		}
	}
}

/// <summary>The table's language codes.</summary>
public enum Languages
{
	EN,
	RU,
	AR
}
