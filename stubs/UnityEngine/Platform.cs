// Stand-in for the Unity engine's platform services: Debug, Application, PlayerPrefs (a JSON file
// under persistentDataPath, written on each change), Random (seedable), Input, Screen (a fixed
// landscape size), WWW, WWWForm, Social, and AndroidJavaClass / AndroidJavaObject, which stand in
// for an Android device: each call prints "java Class.method(args)".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	public enum RuntimePlatform { Android, OSXEditor, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// This always reports Android, unlike Unity, which reports the platform the player runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.Scenes[Engine.loadedLevel].Key; } }
		public static string persistentDataPath { get { return Engine.dataPath; } }

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.Scenes.Count)
				Engine.RequestLevel(index);
			else
				Engine.Print("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		public static void LoadLevel(string name)
		{
			int index = Engine.Scenes.FindIndex(s => s.Key == name);
			if (index >= 0)
				Engine.RequestLevel(index);
			else
				Engine.Print("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>
		/// Only the URL is printed, while Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }

		public static void Quit()
		{
			Engine.Print("Application.Quit");
			Engine.quit = true;
		}

		/// <summary>Writes a blank PNG of the screen's size under persistentDataPath.</summary>
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			string path = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
			Engine.Print("CaptureScreenshot " + path);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Load(string folder)
		{
			file = Path.Combine(folder, "PlayerPrefs.json");
			values = new Dictionary<string, object>();
			if (File.Exists(file))
				foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
					values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32() : pair.Value.GetString();
		}

		static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Save();
		}
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		/// <summary>min inclusive, max exclusive; min itself when the range is empty.</summary>
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		/// <summary>Both ends inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public enum KeyCode { None, Escape }

	/// <summary>Mouse position in screen pixels; buttons and keys are down or up for one frame.</summary>
	public static class Input
	{
		internal static bool buttonDown, buttonUp;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 ever reads as pressed, while Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

		internal static void Clear()
		{
			buttonDown = buttonUp = false;
			keys.Clear();
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static ScreenOrientation orientation { get; set; }
		public static bool showCursor { get; set; }
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public class WWWForm
	{
		internal readonly List<string> parts = new List<string>();
		public void AddField(string fieldName, string value) { parts.Add(fieldName + "=" + value); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			// The form keeps only a text line with the field, file name and size, not the bytes
			// that Unity's form uploads.
			parts.Add(fieldName + "=" + fileName + " (" + contents.Length + " bytes" + (contents.Length > 8 && contents[1] == 'P' && contents[2] == 'N' && contents[3] == 'G' ? ", PNG)" : ")"));
		}
	}

	public static class Social
	{
		/// <summary>The platform that answers; GooglePlayGames.PlayGamesPlatform.Activate sets it.</summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}

	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Engine.Print("java " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Call(methodName, args);
			// A new object of the same class name comes back for AndroidJavaObject and the default
			// value for any other type, while Unity returns what the Java method returns.
			return typeof(ReturnType) == typeof(AndroidJavaObject) ? (ReturnType)(object)new AndroidJavaObject(className) : default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Engine.Print("java " + className + "." + fieldName);
			return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(className) : default(FieldType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowLeaderboardUI();
	}
}
