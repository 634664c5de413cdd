// Stand-in for Unity's platform layer: Application (data folder and system language from this
// machine's settings), Screen, PlayerPrefs (a plain file under persistentDataPath) and Resources
// (text files from a resources folder; blank placeholder art and sound named after their path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese,
		English,
		Japanese,
		Korean,
		ChineseSimplified,
		ChineseTraditional,
		Unknown,
	}

	public static class Application
	{
		/// <summary>The PERSISTENT_DATA_PATH environment variable, else a folder in the user's local data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path)
					? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-data")
					: path;
			}
		}

		/// <summary>From the machine's LANG, such as ja_JP.UTF-8 or zh_TW.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('.')[0].Replace('-', '_');
				switch (lang.Split('_')[0])
				{
					case "ja": return SystemLanguage.Japanese;
					case "en": return SystemLanguage.English;
					case "ko": return SystemLanguage.Korean;
					case "zh":
						if (lang == "zh") { return SystemLanguage.Chinese; }
						return lang == "zh_TW" || lang == "zh_HK" || lang == "zh_Hant" ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		/// <summary>Read again whenever persistentDataPath points at another folder.</summary>
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom)
						? File.ReadAllLines(loadedFrom).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		/// <summary>For the engine stand-in's reset: the next read comes from the file, as in a new run.</summary>
		internal static void Reload()
		{
			values = null;
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>The RESOURCES_PATH environment variable, else Resources/ beside the program, else in the current folder.</summary>
		static string Folder
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("RESOURCES_PATH");
				if (!string.IsNullOrEmpty(path))
				{
					return path;
				}
				string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
				return Directory.Exists(beside) ? beside : Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}

		/// <summary>A text file of that path with any extension, as a TextAsset, or null.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}

		/// <summary>Art, fonts and sounds are blank placeholders named after their path.</summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return typeof(T) == typeof(TextAsset) ? Load(path) as T : new T { name = path };
		}
	}
}
