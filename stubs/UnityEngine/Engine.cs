/*
 * Stand-in for Unity's engine services: Time, Input, Application, PlayerPrefs, Resources, Debug,
 * Screen and an orthographic Camera. Time and input come from Host, never from the machine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	/// <summary>
	/// Every value is advanced by Host, and realtimeSinceStartup is the host's unscaled clock.
	/// Unity reads it from the machine.
	/// </summary>
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape, Return, Space }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static int touchCount { get { return Host.touches.Count; } }
		public static Touch GetTouch(int index) {
			if(index < 0 || index >= Host.touches.Count) throw new ArgumentException("Index out of bounds.");
			return Host.touches[index];
		}
		/// <summary>
		/// Only button 0 is ever reported. Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Host.mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 480 by 800 unless the host changes it, whatever the window.
		/// </summary>
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 800;
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		public static SystemLanguage systemLanguage { get { return Host.systemLanguage; } }

		/* Loads at the end of the frame; an index past the registered scenes throws at once. */
		public static void LoadLevel(string name) { Host.pendingScene = name; }
		public static void LoadLevel(int index) {
			if(index < 0 || index >= Host.sceneNames.Count)
				throw new ArgumentException("Level index " + index + " is not among the " + Host.sceneNames.Count + " scenes.");
			Host.pendingScene = Host.sceneNames[index];
		}
		public static void Quit() {
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Host.quit = true;
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		internal static SystemLanguage MachineLanguage() {
			string language = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
			SystemLanguage found;
			return Enum.TryParse(language, out found) && found != SystemLanguage.Unknown ? found : SystemLanguage.English;
		}
	}

	/* Kept in memory; read from Host.prefsPath at first use and written back on Save. */
	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if(values == null) {
					values = new Dictionary<string, int>();
					if(Host.prefsPath != null && File.Exists(Host.prefsPath))
						foreach(string line in File.ReadAllLines(Host.prefsPath)) {
							int tab = line.LastIndexOf('\t');
							if(tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() {
			// With no Host.prefsPath, Save writes nothing and values last only for this run. Unity
			// always keeps them on the device.
			if(Host.prefsPath == null) return;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(Host.prefsPath, lines);
		}
		internal static void Forget() { values = null; }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/* The file Resources/<path> beside the program, its extension optional. */
		public static Object Load(string path) {
			// A path that ends in its extension still finds the file here. Unity's Resources.Load
			// wants the path without one and returns null otherwise.
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if(!File.Exists(full)) {
				string dir = Path.GetDirectoryName(full);
				full = null;
				if(Directory.Exists(dir))
					foreach(string f in Directory.GetFiles(dir))
						if(Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) full = f;
			}
			return full == null ? null : new TextAsset { name = Path.GetFileNameWithoutExtension(full), text = File.ReadAllText(full) };
		}
	}

	public static class Debug {
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
		public static void LogException(Exception e) { Host.Print("Exception: " + (e.InnerException ?? e)); }
	}

	public sealed class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach(Behaviour b in Host.behaviours)
					if(b is Camera c && c.live && c.gameObjectField.tag == "MainCamera") return c;
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2, ((p.y - c.y) / orthographicSize + 1) / 2, p.z - c.z);
		}
	}
}
