// Stand-in for the Unity engine's player loop. Frames of simulated time (no real sleeping):
// Start before a behaviour's first Update, input, Update, coroutines, end-of-frame coroutines,
// then end-of-frame Destroy and LoadLevel. Scenes come from a table the player fills in; a name
// that the loaded scene lacks gets a blank placeholder object, made once and kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const double FrameTime = 0.02;
		/// <summary>The build order: scene name and the code that builds it.</summary>
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		/// <summary>Every line printed by Debug.Log and the stand-ins.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static double time { get; private set; }
		public static bool quit { get; internal set; }
		internal static int loadedLevel;
		internal static string dataPath;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frameCount, pendingLevel = -1;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double at;
			public bool endOfFrame;
		}

		/// <summary>
		/// A fresh engine: no objects, prefs read from dataPath (else the GAME_DATA_PATH setting),
		/// Random seeded (else from the GAME_RANDOM_SEED setting), and every stand-in's state cleared.
		/// </summary>
		public static void Reset(string prefsFolder = null, int? seed = null)
		{
			foreach (var o in objects.ToArray())
				DestroyNow(o);
			toDestroy.Clear();
			routines.Clear();
			Lines.Clear();
			frameCount = 0;
			time = 0;
			pendingLevel = -1;
			quit = false;
			Input.Clear();
			AudioListener.pause = false;
			dataPath = prefsFolder ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH")
				?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "food-stand");
			PlayerPrefs.Load(dataPath);
			string seedSetting = Environment.GetEnvironmentVariable("GAME_RANDOM_SEED");
			Random.rng = seed != null ? new System.Random(seed.Value) : seedSetting != null ? new System.Random(int.Parse(seedSetting)) : new System.Random();
			StandIns.Reset();
		}

		public static void Print(string line)
		{
			Lines.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Builds scene index (or name) at once, as the player does for its first scene.</summary>
		public static void Load(string scene)
		{
			int index = scene == null ? 0 : Scenes.FindIndex(s => s.Key == scene);
			if (index < 0)
				throw new ArgumentException("no scene " + scene);
			Build(index);
		}

		static void Build(int index)
		{
			loadedLevel = index;
			Guard(Scenes[index].Value);
		}

		internal static void RequestLevel(int index) { pendingLevel = index; }

		/// <summary>A scene object: GetComponent gives it what the scene would have carried.</summary>
		public static GameObject SceneObject(string name, GameObject parent = null)
		{
			var go = new GameObject(name) { sceneObject = true };
			if (parent != null)
				go.transform.parent = parent.transform;
			return go;
		}

		internal static GameObject Find(string name)
		{
			foreach (var o in objects)
				if (o.name == name && o.activeInHierarchy)
					return o;
			foreach (var o in objects)
				if (o.name == name)
					return null;
			return SceneObject(name);
		}

		public static void Frame(Action input = null)
		{
			frameCount++;
			time = frameCount * FrameTime;
			foreach (var b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			if (input != null)
				Guard(input);
			foreach (var b in Behaviours())
				if (b.started)
					Call(b, "Update");
			foreach (var r in routines.ToArray())
				if (!Alive(r))
					routines.Remove(r);
				else if (!r.endOfFrame && time >= r.at - 1e-9)
					Step(r);
			foreach (var r in routines.ToArray())
				if (r.endOfFrame && Alive(r))
				{
					r.endOfFrame = false;
					Step(r);
				}
			foreach (var o in toDestroy.ToArray())
				DestroyNow(o);
			toDestroy.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				foreach (var o in objects.ToArray())
					if (o.transform.parent == null && !o.kept)
						DestroyNow(o);
				Build(level);
			}
			Input.Clear();
		}

		/// <summary>Runs frames for that many seconds of simulated time, or until Quit.</summary>
		public static void Wait(double seconds)
		{
			for (double end = time + seconds - 1e-9; time < end && !quit; )
				Frame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (var c in o.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && !c.destroyed)
							list.Add((MonoBehaviour)c);
			return list;
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1)
						{
							m = candidate;
							break;
						}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a parameterless engine message (Awake, Start, Update, OnMouse*) if the script has it.</summary>
		internal static void Call(MonoBehaviour b, string name)
		{
			var m = b.destroyed ? null : Method(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0)
				Invoke(b, m, null);
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				var result = m.Invoke(b, args);
				if (result is IEnumerator)
					StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		/// <summary>
		/// SendMessage: the method of that name, public or private, on every script of an active
		/// object, given the argument where it takes one; an IEnumerator result runs as a coroutine.
		/// </summary>
		internal static void Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
		{
			if (!go.activeInHierarchy)
				return;
			bool received = false;
			foreach (var c in go.components.ToArray())
			{
				var b = c as MonoBehaviour;
				var m = b == null ? null : Method(b.GetType(), name);
				if (m == null)
					continue;
				received = true;
				if (m.GetParameters().Length == 0)
					Invoke(b, m, null);
				else if (hasValue)
					Invoke(b, m, new[] { value });
				else
					Print("Failed to call function " + name + " of class " + b.GetType().Name + ": it requires 1 parameter");
			}
			if (!received && requireReceiver)
				Print("SendMessage " + name + " has no receiver!");
		}

		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		static void Report(Exception e)
		{
			Print(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static bool Alive(Routine r)
		{
			return !r.owner.destroyed && r.owner.gameObject != null && r.owner.gameObject.activeInHierarchy;
		}

		static void Step(Routine r)
		{
			bool more = false;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.endOfFrame = r.body.Current is WaitForEndOfFrame;
			r.at = time + Math.Max(wait == null ? 0 : wait.seconds, 1e-6);
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			var go = obj as GameObject;
			if ((object)go == null)
			{
				var c = obj as Component;
				obj.destroyed = true;
				if ((object)c != null && c.gameObject != null)
					c.gameObject.components.Remove(c);
				return;
			}
			if (go.destroyed)
				return;
			foreach (var child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			foreach (var c in go.components)
				c.destroyed = true;
			objects.Remove(go);
		}

		internal static void Keep(Object target)
		{
			var t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.kept = true;
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Clone(original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name) { tag = original.tag, sceneObject = original.sceneObject };
			copy.SetActive(original.activeSelf);
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			foreach (var c in original.components)
				if (!(c is Transform))
				{
					var clone = (Component)c.Copy();
					clone.owner = copy;
					copy.components.Add(clone);
					if (clone is MonoBehaviour)
					{
						((MonoBehaviour)clone).started = false;
						Call((MonoBehaviour)clone, "Awake");
					}
				}
			foreach (var child in original.transform.children)
				Clone(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>A press on the object, the pointer moved to a world point over a few frames, and a release.</summary>
		public static void Drag(GameObject target, Vector2 to, int steps = 8)
		{
			var collider = target.activeInHierarchy ? (Collider)target.Has(typeof(Collider)) : null;
			if (collider == null || !collider.enabled)
			{
				Print("drag: " + target.name + " takes no mouse press");
				return;
			}
			Vector3 from = Camera.main.WorldToScreenPoint(target.transform.position), dest = Camera.main.WorldToScreenPoint(to);
			from.z = dest.z = 0;
			Input.mousePosition = from;
			Frame(() => { Input.buttonDown = true; Send(target, "OnMouseDown", null, false, false); });
			for (int i = 1; i <= steps; i++)
			{
				Input.mousePosition = Vector3.Lerp(from, dest, i / (float)steps);
				Frame(() => Send(target, "OnMouseDrag", null, false, false));
			}
			Frame(() => { Input.buttonUp = true; Send(target, "OnMouseUp", null, false, false); });
		}

		/// <summary>A press and a release of the mouse at a world point, one frame each.</summary>
		public static void Click(Vector2 at)
		{
			var screen = Camera.main.WorldToScreenPoint(at);
			Input.mousePosition = new Vector3(screen.x, screen.y, 0);
			Frame(() => Input.buttonDown = true);
			Frame(() => Input.buttonUp = true);
		}

		public static void Key(KeyCode key) { Frame(() => Input.keys.Add(key)); }

		/// <summary>A button's tap: SendMessage to the object within one frame.</summary>
		public static void Send(GameObject target, string method, object value)
		{
			Frame(() => { if (value == null) target.SendMessage(method); else target.SendMessage(method, value); });
		}
	}
}
