// Stand-in for the Unity engine (not Unity itself): time, input set by the host, the application,
// PlayerPrefs kept in a file, scene loading, and renderers, animators, particles and audio that
// record their state (nothing is drawn or heard).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>The host holds mouse button 0 (with the Jump button and one touch) and presses keys.</summary>
	public static class Input
	{
		internal static bool held;
		private static bool wasHeld;
		private static KeyCode pressed;

		public static void Hold(bool down) { held = down; }
		public static void Press(KeyCode key) { pressed = key; }

		internal static void EndFrame()
		{
			wasHeld = held;
			pressed = KeyCode.None;
		}

		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
		public static bool GetButtonDown(string buttonName) { return GetMouseButtonDown(0); }
		public static bool GetButtonUp(string buttonName) { return GetMouseButtonUp(0); }
		public static bool GetKeyDown(KeyCode key) { return pressed == key; }
		public static int touchCount { get { return held ? 1 : 0; } }
		public static Touch GetTouch(int index) { return new Touch { phase = wasHeld ? TouchPhase.Stationary : TouchPhase.Began }; }
	}

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static string persistentDataPath = ".";
		public static bool isLoadingLevel;
		public static string loadedLevelName;

		public static void Quit() { Host.Quit(); }
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	/// <summary>Kept in a file under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] pair = line.Split('\t');
						values[pair[0]] = pair[1];
					}
				}
			}
			return values;
		}

		internal static void Save()
		{
			if (values != null)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> pair in values)
				{
					lines.Add(pair.Key + "\t" + pair.Value);
				}
				File.WriteAllLines(FilePath, lines);
			}
		}

		internal static void Forget() { values = null; }

		private static void Set(string key, string value)
		{
			Values()[key] = value;
			Save();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Values().TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values().TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>Orthographic size 5 and a 16:9 view: (0, 0) to (1, 1) across the screen.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (10f * 16f / 9f) + 0.5f, (p.y - c.y) / 10f + 0.5f, p.z - c.z);
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController(string name) { this.name = name; }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		/// <summary>The state last played.</summary>
		public string state { get; private set; }

		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			isPlaying = true;
			particleCount++;
		}

		public void Stop() { isPlaying = false; }
		public void Emit(int count) { particleCount += count; }
		public void Simulate(float t, bool withChildren) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		/// <summary>The clip last played by PlayOneShot.</summary>
		public AudioClip oneShot { get; private set; }

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot, float volumeScale) { oneShot = shot; }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}
}
