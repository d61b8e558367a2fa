// Stand-in for DOTween (DG.Tweening; not served by a registry): tweens run on the engine stand-in's
// frames, move their target to the end value over their duration, then fire onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum RotateMode
	{
		Fast,
		FastBeyond360,
		WorldAxisAdd,
		LocalAxisAdd
	}

	public class Tween
	{
		private static readonly List<Tween> running = new List<Tween>();
		public TweenCallback onComplete;
		private readonly UnityEngine.Object target;
		private readonly float duration;
		private readonly Action<float> apply;
		private float elapsed;

		internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			Engine.FrameUpdate -= Tween.Step;
			Engine.FrameUpdate += Tween.Step;
			Tween.running.Add(this);
		}

		private static void Step()
		{
			foreach (Tween tween in Tween.running.ToArray())
			{
				if (tween.target == null)
				{
					Tween.running.Remove(tween);
					continue;
				}
				tween.elapsed += Time.deltaTime;
				float t = tween.duration <= 0f ? 1f : Mathf.Clamp(tween.elapsed / tween.duration, 0f, 1f);
				tween.apply(t);
				if (t >= 1f)
				{
					Tween.running.Remove(tween);
					if (tween.onComplete != null)
					{
						try
						{
							tween.onComplete();
						}
						catch (Exception e)
						{
							Debug.LogException(e);
						}
					}
				}
			}
		}
	}

	public class Tweener : Tween
	{
		internal Tweener(UnityEngine.Object target, float duration, Action<float> apply) : base(target, duration, apply)
		{
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.localScale;
			return new Tweener(target, duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			Vector3 start = target.localEulerAngles;
			// Fast and FastBeyond360 both lerp the Euler angles straight here, while DOTween's
			// Fast turns the shortest way round.
			Vector3 end = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd ? start + endValue : endValue;
			return new Tweener(target, duration, t => target.localEulerAngles = Vector3.Lerp(start, end, t));
		}

		/// <summary>
		/// This stub ignores snapping; DOTween rounds the tweened values to whole numbers when it
		/// is true.
		/// </summary>
		public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping)
		{
			Vector3 start = target.anchoredPosition3D;
			return new Tweener(target, duration, t => target.anchoredPosition3D = Vector3.Lerp(start, endValue, t));
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			float start = target.color.a;
			return new Tweener(target, duration, t =>
			{
				Color c = target.color;
				c.a = Mathf.Lerp(start, endValue, t);
				target.color = c;
			});
		}
	}
}
