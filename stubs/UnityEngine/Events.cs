// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with runtime listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent : ICopiedOnInstantiate
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			this.listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			this.listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			this.listeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in this.listeners.ToArray())
			{
				call();
			}
		}

		/// <summary>
		/// Gives an empty event of the same type. This stub keeps no persistent listeners, which
		/// Unity's Instantiate would copy.
		/// </summary>
		public object CopyForInstance()
		{
			return System.Activator.CreateInstance(this.GetType());
		}
	}

	public class UnityEvent<T0> : ICopiedOnInstantiate
	{
		private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			this.listeners.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			this.listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			this.listeners.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in this.listeners.ToArray())
			{
				call(arg0);
			}
		}

		public object CopyForInstance()
		{
			return System.Activator.CreateInstance(this.GetType());
		}
	}
}
