// Stand-in for the Unity engine's small services: time, log, application, saved settings, math,
// random numbers and colour.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s in this stub, unlike Unity, where it is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum SystemLanguage
	{
		Arabic, Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Portuguese,
		Russian, Spanish, Thai, Unknown
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "persistentData"); } }

		/// <summary>
		/// The current UI culture's language by its English name, Unknown when none fits.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get {
				CultureInfo culture = CultureInfo.CurrentUICulture;
				string language = culture.IsNeutralCulture || culture.Parent == CultureInfo.InvariantCulture ? culture.EnglishName : culture.Parent.EnglishName;
				return Enum.TryParse(language, out SystemLanguage result) ? result : SystemLanguage.Unknown;
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only and are lost when the process ends, unlike Unity's
		/// PlayerPrefs, which persists them between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// max is exclusive.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
