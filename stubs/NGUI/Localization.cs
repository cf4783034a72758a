// Stand-in for the NGUI library (Tasharen Entertainment): Localization, the key -> text table of the
// current language that Localization.Get reads.
// The table is either handed over with Set(language, dictionary) or read, on first use, from the
// "Localization" text in Resources (comma-separated: a "KEY,<language>,<language>..." header, then a row a key).
// Own code written from the game's calls; only the members the game uses.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	// key -> one text per language column; the "KEY" row holds the language names.
	static Dictionary<string, string[]> _dictionary = new Dictionary<string, string[]>();
	// Texts of the current language handed over by Set.
	static Dictionary<string, string> _languageTexts;
	static string[] _languages = new string[0];
	static string _language;
	static int _column = -1;
	static bool _loaded = false;

	public static Dictionary<string, string[]> dictionary
	{
		get
		{
			EnsureLoaded();
			return _dictionary;
		}
		private set
		{
			_loaded = true;
			_dictionary = value ?? new Dictionary<string, string[]>();
			string[] header;
			_languages = _dictionary.TryGetValue("KEY", out header) ? header : new string[0];
			if (_language == null && _languages.Length > 0)
			{
				_language = _languages[0];
			}
			_column = System.Array.IndexOf(_languages, _language);
			UILocalize.LocalizeAll();
		}
	}

	// The current language; switching it localizes the UILocalize labels again.
	public static string language
	{
		get
		{
			EnsureLoaded();
			return _language;
		}
		set
		{
			EnsureLoaded();
			if (_language == value)
			{
				return;
			}
			_language = value;
			_languageTexts = null;
			_column = System.Array.IndexOf(_languages, _language);
			UILocalize.LocalizeAll();
		}
	}

	// Makes languageName the current language with these texts.
	public static void Set(string languageName, Dictionary<string, string> dictionary)
	{
		EnsureLoaded();
		_language = languageName;
		_languageTexts = dictionary;
		_column = System.Array.IndexOf(_languages, _language);
		UILocalize.LocalizeAll();
	}

	// The text of the key in the current language, or the key itself when there is none.
	public static string Get(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return key;
		}
		EnsureLoaded();

		string text;
		if (_languageTexts != null && _languageTexts.TryGetValue(key, out text))
		{
			return text;
		}
		string[] texts;
		if (_column >= 0 && _dictionary.TryGetValue(key, out texts) && _column < texts.Length && !string.IsNullOrEmpty(texts[_column]))
		{
			return texts[_column];
		}
		return key;
	}

	static void EnsureLoaded()
	{
		if (_loaded)
		{
			return;
		}
		_loaded = true;

		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset == null || string.IsNullOrEmpty(asset.text))
		{
			return;
		}

		List<List<string>> rows = ReadCSV(asset.text);
		if (rows.Count == 0 || rows[0].Count < 2)
		{
			return;
		}
		Dictionary<string, string[]> table = new Dictionary<string, string[]>();
		foreach (List<string> row in rows)
		{
			if (row.Count < 2 || string.IsNullOrEmpty(row[0]))
			{
				continue;
			}
			table[row[0]] = row.GetRange(1, row.Count - 1).ToArray();
		}
		dictionary = table;
	}

	// Rows of comma-separated fields; a field in double quotes may hold commas, line breaks and "" for a quote.
	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;

		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						++i;
					}
					else
					{
						quoted = false;
					}
				}
				else
				{
					field.Append(c);
				}
			}
			else if (c == '"' && field.Length == 0)
			{
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(field.ToString());
				field.Length = 0;
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					++i;
				}
				row.Add(field.ToString());
				field.Length = 0;
				rows.Add(row);
				row = new List<string>();
			}
			else
			{
				field.Append(c);
			}
		}
		if (field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
