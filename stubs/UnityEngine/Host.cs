// Stand-in for the Unity engine (not Unity itself): the part of the engine that runs the world.
// It keeps every game object, sends the lifecycle messages, runs frames with their Invokes and
// coroutines, loads scenes through builders that the host program registers, and empties the
// world after Application.Quit.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>A pending Invoke (method set) or a coroutine (routine set).</summary>
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
			public float repeat = -1f;
			public int frame;
		}

		private static List<GameObject> world = new List<GameObject>();
		private static List<GameObject> built;
		private static int frameCount;

		/// <summary>Scene builders: each builds the named scene and gives its index, or gives -1.</summary>
		public static readonly List<Func<string, int>> SceneBuilders = new List<Func<string, int>>();

		/// <summary>True once Application.Quit has run, until the next scene load.</summary>
		public static bool HasQuit { get; private set; }

		internal static GameObject[] Objects() { return world.ToArray(); }

		public static GameObject Find(string name)
		{
			// Unity's GameObject.Find also accepts a hierarchy path with slashes; this stub only
			// compares whole names.
			return Array.Find(Objects(), go => go.name == name && go.activeInHierarchy);
		}

		internal static void Add(GameObject go)
		{
			world.Add(go);
			if (built != null)
			{
				built.Add(go);
			}
		}

		internal static void Added(Component c)
		{
			if (built == null && c is MonoBehaviour b && c.gameObject.activeInHierarchy)
			{
				Wake(b);
			}
		}

		private static void Wake(MonoBehaviour b)
		{
			if (!b.awoken && !b.destroyed)
			{
				b.awoken = true;
				b.Call("Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.Call("OnEnable");
			}
		}

		private static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					foreach (GameObject g in Tree(child.gameObject))
					{
						yield return g;
					}
				}
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (GameObject g in new List<GameObject>(Tree(go)))
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour b)
					{
						if (nowActive && built == null)
						{
							Wake(b);
						}
						else if (!nowActive)
						{
							b.timers.RemoveAll(t => t.routine != null);
							if (b.awoken && b.enabled)
							{
								b.Call("OnDisable");
							}
						}
					}
				}
			}
		}

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour b && b.awoken)
				{
					if (active && b.enabled)
					{
						b.Call("OnDisable");
					}
					b.Call("OnDestroy");
					b.timers.Clear();
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			world.Remove(go);
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = built;
			built = new List<GameObject>();
			GameObject copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				for (Type t = o.GetType(); t != typeof(Component) && o is Component; t = t.BaseType)
				{
					foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(o) is Object value && map.TryGetValue(value, out Object mapped))
						{
							f.SetValue(o, mapped);
						}
					}
				}
			}
			List<GameObject> copies = built;
			built = made;
			made?.AddRange(copies);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (built == null && copy.activeInHierarchy)
			{
				ActivationChanged(copy, true);
			}
			return copy;
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.GetRange(1, original.components.Count - 1))
			{
				Component cc = c.Copy();
				cc.gameObject = copy;
				if (cc is MonoBehaviour b)
				{
					b.awoken = b.started = false;
					b.timers = new List<Timer>();
				}
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		internal static void LoadScene(string sceneName)
		{
			Application.isLoadingLevel = true;
			HasQuit = false;
			foreach (GameObject go in Objects())
			{
				if (!go.transform.root.gameObject.kept)
				{
					Destroy(go);
				}
			}
			GameObject[] survivors = Objects();
			built = new List<GameObject>();
			int index = -1;
			foreach (Func<string, int> builder in SceneBuilders)
			{
				if (index < 0)
				{
					index = builder(sceneName);
				}
			}
			if (index < 0)
			{
				built = null;
				// Unity logs an error for a scene it cannot load instead of throwing; this stub
				// throws when no builder claims the name.
				throw new ArgumentException("No scene builder for " + sceneName);
			}
			List<GameObject> scene = built;
			built = null;
			Application.loadedLevelName = sceneName;
			foreach (GameObject go in scene)
			{
				foreach (MonoBehaviour b in Behaviours(go))
				{
					if (go.activeInHierarchy)
					{
						Wake(b);
					}
				}
			}
			Application.isLoadingLevel = false;
			foreach (GameObject go in survivors)
			{
				if (!go.destroyed)
				{
					foreach (MonoBehaviour b in Behaviours(go))
					{
						if (b.awoken && go.activeInHierarchy)
						{
							b.Call("OnLevelWasLoaded", index);
						}
					}
				}
			}
		}

		private static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour b && !b.destroyed)
				{
					list.Add(b);
				}
			}
			return list;
		}

		private static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
			{
				list.AddRange(Behaviours(go));
			}
			return list;
		}

		private static void Send(string message)
		{
			foreach (MonoBehaviour b in Running())
			{
				if (!b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy)
				{
					b.Call(message);
				}
			}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay, float repeat)
		{
			owner.timers.Add(new Timer { owner = owner, method = method, due = Time.time + delay, repeat = repeat, frame = frameCount });
		}

		/// <summary>Runs a coroutine to its next yield and keeps it until it ends.</summary>
		internal static void Step(Timer timer)
		{
			timer.owner.timers.Remove(timer);
			if (!timer.owner.destroyed && timer.routine.MoveNext())
			{
				WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
				timer.due = wait == null ? Time.time : Time.time + wait.seconds;
				timer.frame = frameCount;
				timer.owner.timers.Add(timer);
			}
		}

		/// <summary>One frame of 0.02 s of game time, scaled by Time.timeScale.</summary>
		public static void Frame()
		{
			frameCount++;
			// Unity's frames vary in length, and Unity runs FixedUpdate at its own fixed step,
			// zero or more times per frame. Here every frame is 0.02 s scaled by timeScale, and
			// FixedUpdate, physics and Update each run exactly once.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Running())
			{
				if (!b.destroyed && b.enabled && b.awoken && !b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			Send("FixedUpdate");
			Physics2D.Step(Time.deltaTime);
			Send("Update");
			List<Timer> due = new List<Timer>();
			foreach (MonoBehaviour b in Running())
			{
				due.AddRange(b.timers.FindAll(t => t.due <= Time.time && t.frame < frameCount));
			}
			foreach (Timer t in due)
			{
				if (!t.owner.timers.Contains(t))
				{
					continue;
				}
				if (t.routine != null)
				{
					Step(t);
					continue;
				}
				if (t.repeat > 0f)
				{
					t.due += t.repeat;
				}
				else
				{
					t.owner.timers.Remove(t);
				}
				if (!t.owner.destroyed && t.owner.gameObject.activeInHierarchy)
				{
					t.owner.Call(t.method);
				}
			}
			Input.EndFrame();
		}

		/// <summary>
		/// Quitting ends a Unity player. This stub instead calls OnApplicationQuit, destroys every
		/// object and resets input, time, timeScale, random and physics, so a later scene load
		/// starts afresh.
		/// </summary>
		internal static void Quit()
		{
			foreach (MonoBehaviour b in Running())
			{
				if (b.awoken)
				{
					b.Call("OnApplicationQuit");
				}
			}
			PlayerPrefs.Save();
			HasQuit = true;
			foreach (GameObject go in Objects())
			{
				Destroy(go);
			}
			world.Clear();
			PlayerPrefs.Forget();
			Input.EndFrame();
			Input.held = false;
			Time.time = 0f;
			Time.timeScale = 1f;
			Random.source = new System.Random(1);
			Physics2D.Forget();
		}
	}
}
