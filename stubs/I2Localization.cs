// Stand-in for the I2 Localization library: the current language and the languages the game
// holds, read from the plain list Resources/I2Languages.txt that ships with the game.
using System;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static string[] languages;
		static string current;

		static string[] Languages
		{
			get
			{
				if (languages == null)
				{
					TextAsset list = Resources.Load("I2Languages") as TextAsset;
					languages = list == null ? new string[0] : list.text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
				}
				return languages;
			}
		}

		/// <summary>Starts as the system language where the list has it, else the first of the list.</summary>
		public static string CurrentLanguage
		{
			get
			{
				if (current == null)
				{
					string system = SystemName(Application.systemLanguage);
					current = HasLanguage(system) ? system : Languages.FirstOrDefault();
				}
				return current;
			}
			set { current = value; }
		}

		public static bool HasLanguage(string language)
		{
			return Languages.Contains(language);
		}

		static string SystemName(SystemLanguage language)
		{
			switch (language)
			{
				case SystemLanguage.ChineseTraditional: return "Chinese (Traditional)";
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.Chinese: return "Chinese (Simplified)";
				default: return language.ToString();
			}
		}

		/// <summary>For the engine stand-in's reset: the list and the language are read again.</summary>
		internal static void Reset()
		{
			languages = null;
			current = null;
		}
	}
}
