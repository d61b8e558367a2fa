// Stand-in for Unity's coroutines and yield instructions (Unity engine), resumed on the stand-in's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class CustomYieldInstruction : IEnumerator
	{
		private readonly Func<bool> keepWaiting;

		internal CustomYieldInstruction(Func<bool> keepWaiting)
		{
			this.keepWaiting = keepWaiting;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return this.keepWaiting();
		}

		public void Reset()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// Advance treats this yield like a yield of null, so the coroutine resumes on the next frame
	/// after Update. Unity resumes it right after the next FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		public WaitUntil(Func<bool> predicate) : base(() => !predicate())
		{
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		public WaitWhile(Func<bool> predicate) : base(predicate)
		{
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		// What the coroutine waits for: a time, the end of the frame, another coroutine, a condition.
		internal float resumeTime = float.MinValue;
		internal float resumeRealtime = float.MinValue;
		internal bool atEndOfFrame;
		internal Coroutine waitingFor;
		internal Func<bool> condition;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.stack.Push(routine);
		}

		internal bool Runs(IEnumerator routine)
		{
			return this.stack.Contains(routine);
		}
	}
}
