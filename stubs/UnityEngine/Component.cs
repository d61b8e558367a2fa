// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine): lifecycle messages,
// coroutines and Invoke run on the stand-in's frames (see Engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return this.owner; }
			internal set { this.owner = value; }
		}

		public Transform transform
		{
			get { return this.owner.transform; }
		}

		// A component's name is its object's name.
		public override string name
		{
			get { return this.owner != null ? this.owner.name : base.name; }
			set
			{
				if (this.owner != null)
				{
					this.owner.name = value;
				}
				else
				{
					base.name = value;
				}
			}
		}

		public string tag
		{
			get { return this.owner.tag; }
			set { this.owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return this.owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return this.owner.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return this.owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return this.owner.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return this.owner.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return this.owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return this.owner.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value)
		{
			this.owner.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return this.enabledFlag; }
			set
			{
				if (this.enabledFlag == value)
				{
					return;
				}
				bool wasLive = this.isActiveAndEnabled;
				this.enabledFlag = value;
				if (wasLive != this.isActiveAndEnabled)
				{
					Engine.EnabledChanged(this, value);
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return this.enabledFlag && this.owner != null && this.owner.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.PendingInvoke> invokes = new List<Engine.PendingInvoke>();

		/// <summary>
		/// Here the coroutine is started and run to its first yield even when its object is
		/// inactive. Unity would log an error and not start a coroutine on an inactive game object.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			this.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return this.StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
				this.coroutines.Remove(routine);
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in this.coroutines.ToArray())
			{
				if (c.Runs(routine))
				{
					this.StopCoroutine(c);
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in this.coroutines.ToArray())
			{
				this.StopCoroutine(c);
			}
		}

		public void Invoke(string methodName, float time)
		{
			this.invokes.Add(new Engine.PendingInvoke(methodName, Time.time + time, -1f));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			this.invokes.Add(new Engine.PendingInvoke(methodName, Time.time + time, repeatRate));
		}

		public void CancelInvoke()
		{
			this.invokes.Clear();
		}

		public void CancelInvoke(string methodName)
		{
			this.invokes.RemoveAll(i => i.method == methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return this.invokes.Exists(i => i.method == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
