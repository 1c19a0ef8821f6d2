// Stand-in for DOTween (not DOTween itself): a tween reaches its end value after its duration
// and then fires its completion callback; nothing is drawn.
using System;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Tweens here wait out their duration, then jump straight to the end value and fire
	/// OnComplete, unlike DOTween, which animates gradually; SetEase ignores its ease.
	/// </summary>
	public enum Ease { Linear, OutCubic, InCubic, OutBack }

	public class Tween
	{
		internal Action onComplete;
	}

	public class Tweener : Tween { }

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Tweener t = new Tweener();
			TweenRunner.Run(target, duration, () => target.localScale = endValue, t);
			return t;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

		public static T OnComplete<T>(this T t, Action action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}

	class TweenRunner : MonoBehaviour
	{
		static TweenRunner runner;

		internal static void Run(Transform target, float duration, Action end, Tween t)
		{
			if (duration <= 0)
			{
				end();
				return;
			}
			if (runner == null)
			{
				runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
				DontDestroyOnLoad(runner);
			}
			runner.StartCoroutine(runner.Wait(target, duration, end, t));
		}

		System.Collections.IEnumerator Wait(Transform target, float duration, Action end, Tween t)
		{
			yield return new WaitForSeconds(duration);
			if (target == null) yield break;
			end();
			if (t.onComplete != null) t.onComplete();
		}
	}
}
