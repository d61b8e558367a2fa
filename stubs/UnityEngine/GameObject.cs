// Stand-in for UnityEngine.GameObject (Unity engine): active flags, components, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keptOnLoad;
		// A placeholder stands for a scene or prefab object that isn't written: Find, GetComponent and
		// GetComponentInChildren on it make what the code asks for.
		internal bool placeholder;
		// A prefab asset: outside every scene, never active itself; its copies are.
		internal bool asset;
		/// <summary>
		/// Any string is accepted here. Unity throws when a tag that is not defined is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a plain Transform to
			// objects outside the UI.
			RectTransform t = new RectTransform();
			t.gameObject = this;
			this.components.Add(t);
			Engine.AddRoot(this);
		}

		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type type in types)
			{
				this.AddComponent(type);
			}
		}

		public Transform transform
		{
			get { return (Transform)this.components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return this.activeSelfFlag; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = this.transform.parent;
				return this.activeSelfFlag && !this.destroyed && !this.asset && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (this.activeSelfFlag == value)
			{
				return;
			}
			bool wasActive = this.activeInHierarchy;
			this.activeSelfFlag = value;
			if (wasActive != this.activeInHierarchy)
			{
				Engine.ActiveChanged(this, value);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			this.components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)this.GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in this.components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			if (this.placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				return Engine.MakeForPlaceholder(this, type);
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in this.components)
			{
				if (c is T t && !c.destroyed)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)this.GetComponentInChildren(typeof(T), false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)this.GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (GameObject go in this.SelfAndDescendants())
			{
				if (!includeInactive && !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed)
					{
						return c;
					}
				}
			}
			if (this.placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				GameObject child = Engine.MakeChild(this, type.Name);
				return Engine.MakeForPlaceholder(child, type);
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return this.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in this.SelfAndDescendants())
			{
				if (includeInactive || go.activeInHierarchy)
				{
					found.AddRange(go.GetComponents<T>());
				}
			}
			return found.ToArray();
		}

		public static GameObject Find(string path)
		{
			foreach (GameObject root in Engine.Roots())
			{
				if (!root.activeInHierarchy)
				{
					continue;
				}
				if (root.name == path)
				{
					return root;
				}
				foreach (GameObject go in root.SelfAndDescendants())
				{
					if (go.activeInHierarchy && (go.name == path || Engine.PathOf(go).EndsWith("/" + path)))
					{
						return go;
					}
				}
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			this.SendMessage(methodName, null);
		}

		/// <summary>
		/// A message that no component handles is dropped without a word. Unity's default logs a
		/// "has no receiver" error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in this.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					Engine.Call(mb, methodName, value);
				}
			}
		}

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in this.transform.children.ToArray())
			{
				foreach (GameObject go in child.gameObject.SelfAndDescendants())
				{
					yield return go;
				}
			}
		}
	}
}
