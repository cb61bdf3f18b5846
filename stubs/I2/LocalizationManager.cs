// Stands in for I2 Localization's I2.Loc.LocalizationManager: translates terms from the game's terms table
// (Data/I2Languages.tsv beside the game: "Term<TAB>English (United States)<TAB>Spanish (Spain)", one row per term), read
// once on first use. Languages are the table's columns, named as the game names them; the first one is current at start.
// A term the table lacks reads as null, as I2 gives for a term it does not have.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		public delegate void OnLocalizeCallback();
		public static event OnLocalizeCallback OnLocalizeEvent;

		private static List<string> _languages;
		private static Dictionary<string, string[]> _terms;
		private static int _current;

		public static string CurrentLanguage
		{
			get { Load(); return _languages[_current]; }
			set
			{
				Load();
				int index = FindLanguage(value);
				if (index < 0 || index == _current)
				{
					return;
				}
				_current = index;
				if (OnLocalizeEvent != null)
				{
					OnLocalizeEvent();
				}
			}
		}

		public static string GetTermTranslation(string Term)
		{
			Load();
			string[] texts;
			if (string.IsNullOrEmpty(Term) || !_terms.TryGetValue(Term, out texts))
			{
				return null;
			}
			return texts[_current];
		}

		// A name matches a language by its full name or, failing that, by the part before a region in brackets,
		// so "Spanish (Spain)" finds "Spanish".
		private static int FindLanguage(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return -1;
			}
			int index = _languages.FindIndex(l => string.Equals(l, name, StringComparison.OrdinalIgnoreCase));
			return index >= 0 ? index : _languages.FindIndex(l => string.Equals(BaseName(l), BaseName(name), StringComparison.OrdinalIgnoreCase));
		}

		private static string BaseName(string language)
		{
			int bracket = language.IndexOf('(');
			return (bracket < 0 ? language : language.Substring(0, bracket)).Trim();
		}

		private static void Load()
		{
			if (_terms != null)
			{
				return;
			}
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", "I2Languages.tsv"));
			string[] header = lines[0].Split('\t');
			var languages = new List<string>();
			for (int i = 1; i < header.Length; i++)
			{
				languages.Add(header[i]);
			}
			var terms = new Dictionary<string, string[]>();
			for (int l = 1; l < lines.Length; l++)
			{
				if (lines[l].Length == 0)
				{
					continue;
				}
				string[] cells = lines[l].Split('\t');
				string[] texts = new string[languages.Count];
				for (int i = 0; i < texts.Length; i++)
				{
					texts[i] = i + 1 < cells.Length ? cells[i + 1] : string.Empty;
				}
				terms[cells[0]] = texts;
			}
			_languages = languages;
			_terms = terms;
		}
	}
}
