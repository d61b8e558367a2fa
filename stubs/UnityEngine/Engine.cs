// The engine stand-in's own loop (Unity engine): the scene roots, the lifecycle messages in Unity's order,
// coroutines, Invoke, end-of-frame destruction, Instantiate's copy, scene loading with the serialized
// fields filled, placeholders for the scene and prefab objects that aren't written, and the printed
// hierarchy. The host drives it: it registers scenes, loads one, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances the clocks by exactly this many seconds, scaled by timeScale for
		/// Time.time. Unity measures the real time each frame took.
		/// </summary>
		public const float FrameSeconds = 0.02f;
		private static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly List<string> sceneOrder = new List<string>();
		private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		private static readonly List<Component> pendingWake = new List<Component>();
		private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		private static int loadDepth;
		private static string pendingScene;
		private static float fixedAccumulator;
		public static event Action FrameUpdate;
		// Which component types the scene holds inactive until the code opens them (the scene files did).
		public static Func<FieldInfo, bool> StartsInactive = f => false;
		// Run once a scene's fields are filled, before its Awake: the scene's own content that the code reads.
		public static Action SceneFilled;
		// How many elements a serialized array of scene objects holds (the scene files set it).
		public static int ArrayLength = 4;
		public static string ActiveSceneName = "";
		public static int FrameCount;

		internal sealed class PendingInvoke
		{
			internal readonly string method;
			internal float due;
			internal readonly float repeat;

			internal PendingInvoke(string method, float due, float repeat)
			{
				this.method = method;
				this.due = due;
				this.repeat = repeat;
			}
		}

		// Ends every object and forgets the scenes and the clock: a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject root in Engine.roots.ToArray())
			{
				Engine.DestroyNow(root);
			}
			Engine.roots.Clear();
			Engine.scenes.Clear();
			Engine.sceneOrder.Clear();
			Engine.destroyQueue.Clear();
			Engine.pendingWake.Clear();
			Engine.pendingScene = null;
			Engine.FrameUpdate = null;
			Engine.SceneFilled = null;
			Engine.FrameCount = 0;
			Engine.fixedAccumulator = 0f;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Application.quitting = false;
			// A tap of the last run must not fall on the next one's frames.
			Input.pressFrame = -1;
			Input.releaseFrame = -1;
		}

		public static void RegisterScene(string name, Action build)
		{
			Engine.scenes[name] = build;
			Engine.sceneOrder.Add(name);
		}

		internal static void RequestScene(string name)
		{
			if (!Engine.scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			Engine.pendingScene = name;
		}

		internal static void RequestScene(int index)
		{
			Engine.RequestScene(Engine.sceneOrder[index]);
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject root in Engine.roots.ToArray())
			{
				if (!root.keptOnLoad)
				{
					Engine.DestroyNow(root);
				}
			}
			Engine.ActiveSceneName = name;
			Engine.BeginLoad();
			Engine.scenes[name]();
			Engine.EndLoad();
		}

		internal static IEnumerable<GameObject> Roots()
		{
			return Engine.roots.ToArray();
		}

		// A root object of a scene that isn't written: it carries the component, and its children are made
		// as the code finds them.
		public static T AddSceneRoot<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.placeholder = true;
			return go.AddComponent<T>();
		}

		internal static void AddRoot(GameObject go)
		{
			Engine.roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			Engine.roots.Remove(go);
		}

		// Frames

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !Application.quitting; i++)
			{
				Engine.Frame();
			}
		}

		public static void RunSeconds(float seconds)
		{
			Engine.RunFrames(Mathf.CeilToInt(seconds / Engine.FrameSeconds));
		}

		public static void Frame()
		{
			Engine.FrameCount++;
			Time.unscaledDeltaTime = Engine.FrameSeconds;
			Time.realtimeSinceStartup += Engine.FrameSeconds;
			Time.deltaTime = Engine.FrameSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount = Engine.FrameCount;
			foreach (MonoBehaviour mb in Engine.Live())
			{
				if (!mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					Engine.Call(mb, "Start", null);
				}
			}
			Engine.fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (Engine.fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				Engine.fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Engine.Message("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			Engine.Message("Update");
			Engine.RunInvokes();
			Engine.RunCoroutines(false);
			Engine.Message("LateUpdate");
			if (Engine.FrameUpdate != null)
			{
				Engine.FrameUpdate();
			}
			Engine.RunCoroutines(true);
			Engine.RunDestroys();
			if (Engine.pendingScene != null)
			{
				string name = Engine.pendingScene;
				Engine.pendingScene = null;
				Engine.LoadScene(name);
			}
		}

		/// <summary>
		/// Only awoken, enabled behaviours on active objects are collected. So while a behaviour is
		/// disabled, its Update messages, its Invoke calls and its coroutines all wait until it is
		/// enabled again. Unity keeps running the coroutines and Invoke calls of a disabled script,
		/// and stops coroutines only when the object is deactivated.
		/// </summary>
		private static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject root in Engine.roots.ToArray())
			{
				Engine.CollectLive(root, live);
			}
			return live;
		}

		private static void CollectLive(GameObject go, List<MonoBehaviour> live)
		{
			if (!go.activeSelfFlag || go.destroyed)
			{
				return;
			}
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.enabledFlag && mb.awoken && !mb.destroyed)
				{
					live.Add(mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Engine.CollectLive(child.gameObject, live);
			}
		}

		private static void Message(string method)
		{
			foreach (MonoBehaviour mb in Engine.Live())
			{
				if (mb.started && mb.isActiveAndEnabled)
				{
					Engine.Call(mb, method, null);
				}
			}
		}

		private static void RunInvokes()
		{
			foreach (MonoBehaviour mb in Engine.Live())
			{
				foreach (PendingInvoke invoke in mb.invokes.ToArray())
				{
					if (invoke.due > Time.time || !mb.isActiveAndEnabled)
					{
						continue;
					}
					if (invoke.repeat > 0f)
					{
						invoke.due += invoke.repeat;
					}
					else
					{
						mb.invokes.Remove(invoke);
					}
					Engine.Call(mb, invoke.method, null);
				}
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (MonoBehaviour mb in Engine.Live())
			{
				foreach (Coroutine c in mb.coroutines.ToArray())
				{
					if (c.done || c.atEndOfFrame != endOfFrame)
					{
						continue;
					}
					if (endOfFrame || (Engine.FrameCount >= c.resumeFrame && Time.time >= c.resumeTime && Time.realtimeSinceStartup >= c.resumeRealtime && (c.waitingFor == null || c.waitingFor.done)))
					{
						Engine.Advance(c);
					}
				}
			}
		}

		internal static void Advance(Coroutine c)
		{
			c.atEndOfFrame = false;
			c.waitingFor = null;
			c.resumeFrame = 0;
			c.resumeTime = float.MinValue;
			c.resumeRealtime = float.MinValue;
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					break;
				}
				if (!moved)
				{
					c.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is WaitForSeconds ws)
				{
					c.resumeTime = Time.time + ws.seconds;
				}
				else if (current is WaitForSecondsRealtime wr)
				{
					c.resumeRealtime = Time.realtimeSinceStartup + wr.seconds;
				}
				else if (current is WaitForEndOfFrame)
				{
					c.atEndOfFrame = true;
				}
				else if (current is Coroutine other)
				{
					if (other.done)
					{
						continue;
					}
					c.waitingFor = other;
				}
				else if (current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				else
				{
					c.resumeFrame = Engine.FrameCount + 1;
				}
				return;
			}
			c.done = true;
			c.owner.coroutines.Remove(c);
		}

		// Lifecycle

		internal static object Call(MonoBehaviour mb, string method, object arg)
		{
			Type type = mb.GetType();
			string key = type.FullName + ":" + method;
			MethodInfo info;
			if (!Engine.methodCache.TryGetValue(key, out info))
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && info == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == method && m.GetParameters().Length <= 1)
						{
							info = m;
							break;
						}
					}
				}
				Engine.methodCache[key] = info;
			}
			if (info == null)
			{
				return null;
			}
			try
			{
				object[] args = info.GetParameters().Length == 0 ? null : new object[] { arg };
				object result = info.Invoke(mb, args);
				if (method == "Start" && result is IEnumerator routine)
				{
					mb.StartCoroutine(routine);
					return null;
				}
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		private static void BeginLoad()
		{
			Engine.loadDepth++;
		}

		private static void EndLoad()
		{
			if (Engine.loadDepth > 1)
			{
				Engine.loadDepth--;
				return;
			}
			for (int i = 0; i < Engine.pendingWake.Count; i++)
			{
				Engine.Fill(Engine.pendingWake[i]);
				if (i == Engine.pendingWake.Count - 1 && Engine.SceneFilled != null)
				{
					Action filled = Engine.SceneFilled;
					Engine.SceneFilled = null;
					filled();
				}
			}
			Engine.loadDepth--;
			Component[] toWake = Engine.pendingWake.ToArray();
			Engine.pendingWake.Clear();
			foreach (Component c in toWake)
			{
				Engine.Wake(c);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (Engine.loadDepth > 0)
			{
				Engine.pendingWake.Add(c);
			}
			else
			{
				Engine.Wake(c);
			}
		}

		private static void Wake(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.awoken = true;
				Engine.Call(mb, "Awake", null);
				if (mb.isActiveAndEnabled && !mb.destroyed)
				{
					Engine.Call(mb, "OnEnable", null);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					if (nowActive)
					{
						if (!mb.awoken)
						{
							Engine.Wake(mb);
						}
						else if (mb.isActiveAndEnabled)
						{
							Engine.Call(mb, "OnEnable", null);
						}
					}
					else if (mb.awoken && mb.enabledFlag)
					{
						Engine.Call(mb, "OnDisable", null);
						mb.StopAllCoroutines();
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelfFlag)
				{
					Engine.ActiveChanged(child.gameObject, nowActive);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool nowEnabled)
		{
			if (b is MonoBehaviour mb && mb.awoken)
			{
				Engine.Call(mb, nowEnabled ? "OnEnable" : "OnDisable", null);
			}
			else if (b is MonoBehaviour fresh && nowEnabled)
			{
				Engine.Wake(fresh);
			}
		}

		// Destruction

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in Engine.destroyQueue.ToArray())
			{
				if (entry.Value <= Time.time)
				{
					Engine.destroyQueue.Remove(entry);
					if (entry.Key != null)
					{
						Engine.DestroyNow(entry.Key);
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				bool live = go.activeInHierarchy;
				foreach (GameObject each in new List<GameObject>(go.SelfAndDescendants()))
				{
					foreach (Component c in each.components.ToArray())
					{
						Engine.DestroyComponent(c, live && each.activeInHierarchy);
					}
				}
				Transform parent = go.transform.parent;
				if (parent != null)
				{
					parent.children.Remove(go.transform);
				}
				else
				{
					Engine.roots.Remove(go);
				}
				foreach (GameObject each in new List<GameObject>(go.SelfAndDescendants()))
				{
					each.destroyed = true;
				}
			}
			else if (obj is Component c && !(c is Transform))
			{
				Engine.DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
		}

		private static void DestroyComponent(Component c, bool live)
		{
			if (c.destroyed)
			{
				return;
			}
			if (c is MonoBehaviour mb && mb.awoken)
			{
				if (live && mb.enabledFlag)
				{
					Engine.Call(mb, "OnDisable", null);
				}
				Engine.Call(mb, "OnDestroy", null);
				mb.coroutines.Clear();
				mb.invokes.Clear();
			}
			c.destroyed = true;
		}

		// Instantiate

		internal static Transform TransformOf(Object obj)
		{
			return obj is GameObject go ? go.transform : ((Component)obj).transform;
		}

		internal static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject || original is Component)
			{
				GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				Engine.BeginLoad();
				GameObject copy = Engine.CopyTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component from)
					{
						Engine.CopyFields(from, (Component)pair.Value, map);
					}
				}
				if (parent != null)
				{
					copy.transform.SetParent(parent, false);
				}
				Engine.EndLoad();
				return map[original];
			}
			// Any other object comes back as itself rather than as a copy. Unity's Instantiate
			// also makes copies of assets such as a ScriptableObject.
			return original;
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.placeholder = source.placeholder;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			Transform from = source.transform;
			Transform to = copy.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.localRotation = from.localRotation;
			if (from is RectTransform fr && to is RectTransform tr)
			{
				tr.anchorMin = fr.anchorMin;
				tr.anchorMax = fr.anchorMax;
				tr.pivot = fr.pivot;
				tr.sizeDelta = fr.sizeDelta;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.gameObject = copy;
				if (c is Behaviour b)
				{
					((Behaviour)made).enabledFlag = b.enabledFlag;
				}
				copy.components.Add(made);
				map[c] = made;
				Engine.ComponentAdded(made);
			}
			foreach (Transform child in source.transform.children)
			{
				if (child.destroyed)
				{
					continue;
				}
				GameObject childCopy = Engine.CopyTree(child.gameObject, map);
				Engine.roots.Remove(childCopy);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		private static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Engine).Assembly;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// For game types, only public fields whose types pass Serializable are copied.
					// A private field marked SerializeField, or a field of a serializable class or
					// struct defined by the game, keeps its default in the copy. Unity's
					// Instantiate copies both.
					if (f.IsNotSerialized || (!Engine.IsEngineType(t) && !(f.IsPublic && Engine.Serializable(f.FieldType))))
					{
						continue;
					}
					f.SetValue(to, Engine.Remap(f.GetValue(from), map));
				}
			}
		}

		private static bool Serializable(Type type)
		{
			if (type.IsArray)
			{
				return Engine.Serializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Engine.Serializable(type.GetGenericArguments()[0]);
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || (type.IsValueType && Engine.IsEngineType(type));
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Engine.Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Engine.Remap(item, map));
				}
				return copy;
			}
			if (value is ICopiedOnInstantiate fresh)
			{
				return fresh.CopyForInstance();
			}
			return value;
		}

		// Scene filling and placeholders

		private static void Fill(Component c)
		{
			for (Type t = c.GetType(); t != null && !Engine.IsEngineType(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Type type = f.FieldType;
					if (f.IsNotSerialized || f.GetValue(c) != null)
					{
						continue;
					}
					if (type.IsArray && Engine.Fillable(type.GetElementType()))
					{
						Array array = Array.CreateInstance(type.GetElementType(), Engine.ArrayLength);
						for (int i = 0; i < array.Length; i++)
						{
							array.SetValue(Engine.FillOne(c, f, f.Name + "[" + i + "]", type.GetElementType()), i);
						}
						f.SetValue(c, array);
					}
					else if (Engine.Fillable(type))
					{
						f.SetValue(c, Engine.FillOne(c, f, f.Name, type));
					}
				}
			}
		}

		private static bool Fillable(Type type)
		{
			return (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && !type.IsAbstract;
		}

		// The scene's existing object of a game type, else a new child named after the field that carries it.
		private static Object FillOne(Component c, FieldInfo field, string name, Type type)
		{
			Object existing = Engine.IsEngineType(type) ? null : Engine.FindInScene(type);
			if (existing != null)
			{
				return existing;
			}
			GameObject child = Engine.MakeChild(c.gameObject, name);
			child.activeSelfFlag = !Engine.StartsInactive(field);
			if (type == typeof(GameObject))
			{
				return child;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				return child.transform;
			}
			return child.AddComponent(type);
		}

		private static Object FindInScene(Type type)
		{
			foreach (GameObject root in Engine.roots)
			{
				foreach (GameObject go in root.SelfAndDescendants())
				{
					foreach (Component c in go.components)
					{
						if (type.IsInstanceOfType(c) && !c.destroyed)
						{
							return c;
						}
					}
				}
			}
			return null;
		}

		public static GameObject MakeChild(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.placeholder = true;
			child.transform.SetParent(parent.transform, false);
			return child;
		}

		internal static Component MakeForPlaceholder(GameObject go, Type type)
		{
			Engine.BeginLoad();
			Component c = go.AddComponent(type);
			Engine.EndLoad();
			return c;
		}

		// Paths and the printed hierarchy (the renderer's stand-in)

		public static string PathOf(GameObject go)
		{
			Transform parent = go.transform.parent;
			return parent == null ? go.name : Engine.PathOf(parent.gameObject) + "/" + go.name;
		}

		// A root object of a scene that isn't written, found by the code under its name: its children are made as
		// the code finds them.
		public static GameObject AddSceneRoot(string name)
		{
			GameObject go = new GameObject(name);
			go.placeholder = true;
			return go;
		}

		public static GameObject FindPath(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject root in Engine.roots)
			{
				if (root.name != parts[0])
				{
					continue;
				}
				GameObject current = root;
				for (int i = 1; i < parts.Length && current != null; i++)
				{
					// name#k: the child of that name that comes k-th after the first.
					string name = parts[i];
					int mark = name.LastIndexOf('#');
					int skip = 0;
					if (mark > 0 && int.TryParse(name.Substring(mark + 1), out skip))
					{
						name = name.Substring(0, mark);
					}
					GameObject next = null;
					foreach (Transform child in current.transform.children)
					{
						if (child.gameObject.name == name && !child.destroyed && skip-- == 0)
						{
							next = child.gameObject;
							break;
						}
					}
					current = next;
				}
				if (current != null)
				{
					return current;
				}
			}
			return null;
		}

		public static string Describe(GameObject from)
		{
			StringBuilder text = new StringBuilder();
			if (from == null)
			{
				foreach (GameObject root in Engine.roots)
				{
					Engine.Describe(root, 0, text);
				}
			}
			else
			{
				Engine.Describe(from, 0, text);
			}
			return text.ToString();
		}

		private static void Describe(GameObject go, int depth, StringBuilder text)
		{
			if (!go.activeSelfFlag || go.destroyed)
			{
				return;
			}
			text.Append(new string(' ', depth * 2)).Append(go.name);
			foreach (Component c in go.components)
			{
				if (c is IDisplayedText shown && shown.Shown() != null)
				{
					text.Append(" \"").Append(shown.Shown().Replace("\n", "\\n")).Append('"');
				}
			}
			text.Append('\n');
			foreach (Transform child in go.transform.children)
			{
				Engine.Describe(child.gameObject, depth + 1, text);
			}
		}
	}

	// A component whose text the printed hierarchy shows (Text, InputField).
	public interface IDisplayedText
	{
		string Shown();
	}

	// A serialized value that Instantiate makes afresh for the copy (an event without its runtime listeners).
	public interface ICopiedOnInstantiate
	{
		object CopyForInstance();
	}
}
