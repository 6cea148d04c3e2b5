// Stands in for UnityEngine's Time, Input, Screen, Application, QualitySettings, PlayerPrefs, Debug and script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { None = 0, E = 101 }

	public static class Input
	{
		public static bool GetMouseButton(int button) => Engine.mouseButtons.Contains(button);

		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0f;

		/// <summary>
		/// Gives the same value as GetAxis, and neither is smoothed here; in Unity, GetAxis applies
		/// input smoothing that GetAxisRaw skips.
		/// </summary>
		public static float GetAxisRaw(string axisName) => GetAxis(axisName);

		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;

		public static int height { get; set; } = 1080;
	}

	public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

		public static int loadedLevel => Engine.activeScene;

		public static int levelCount => Engine.SceneCount;

		public static SystemLanguage systemLanguage
		{
			get
			{
				// Any culture other than these three gives English; Unity reports many more
				// languages and Unknown.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ru": return SystemLanguage.Russian;
					case "be": return SystemLanguage.Belarusian;
					case "uk": return SystemLanguage.Ukrainian;
					default: return SystemLanguage.English;
				}
			}
		}

		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

		public static void Quit() => Engine.Quit();
	}

	public static class QualitySettings
	{
		internal static int level;

		public static int GetQualityLevel() => level;

		public static void SetQualityLevel(int index) => level = index;
	}

	/// <summary>Kept in a plain text file in the working folder: read at first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FileName))
					foreach (var line in File.ReadAllLines(FileName))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

		public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

		public static void SetString(string key, string value) => Values[key] = value;

		public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));

		/// <summary>A fresh install: nothing saved.</summary>
		internal static void Clear() => values = new Dictionary<string, string>();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;

		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>AddComponent adds the required component first when it is missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
