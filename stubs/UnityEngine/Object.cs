// Stand-in for UnityEngine.Object (Unity engine): names, Unity's null rule, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";

		public virtual string name
		{
			get { return this.objectName; }
			set { this.objectName = value; }
		}
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && this.destroyed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return this.name + " (" + this.GetType().Name + ")";
		}

		public int GetInstanceID()
		{
			// This is the object's default hash code, which need not be unique across live
			// objects, unlike Unity's instance IDs.
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			Object.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float delay)
		{
			if (obj == null)
			{
				return;
			}
			Engine.ScheduleDestroy(obj, delay);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null)
			{
				Engine.DestroyNow(obj);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)Object.FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject root in Engine.Roots())
			{
				foreach (GameObject go in root.SelfAndDescendants())
				{
					if (!go.activeInHierarchy)
					{
						continue;
					}
					if (type.IsInstanceOfType(go))
					{
						return go;
					}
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

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject root in Engine.Roots())
			{
				foreach (GameObject go in root.SelfAndDescendants())
				{
					if (go.activeInHierarchy)
					{
						found.AddRange(go.GetComponents<T>());
					}
				}
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Engine.Clone(original, parent);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			// worldPositionStays is ignored, so this does the same as the two-argument overload;
			// in Unity, false keeps the copy's local position relative to the new parent.
			return (T)Engine.Clone(original, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = (T)Engine.Clone(original, null);
			Engine.TransformOf(copy).position = position;
			Engine.TransformOf(copy).rotation = rotation;
			return copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T copy = (T)Engine.Clone(original, parent);
			Engine.TransformOf(copy).position = position;
			Engine.TransformOf(copy).rotation = rotation;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null);
		}
	}
}
