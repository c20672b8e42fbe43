// Stand-in for DOTween (DG.Tweening): the global controls, the Transform shortcuts and the tween settings.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();

		static DOTween()
		{
			Host.OnFrame += Update;
			Host.OnReset += active.Clear;
		}

		public static Sequence Sequence() => new Sequence();
		/// <summary>
		/// PauseAll and PlayAll return nothing here, while DOTween's return how many tweens they
		/// changed.
		/// </summary>
		public static void PauseAll() { foreach (Tween t in active) t.paused = true; }
		public static void PlayAll() { foreach (Tween t in active) t.paused = false; }

		internal static void Add(Tween t) => active.Add(t);

		internal static void Remove(Tween t) => active.Remove(t);

		static void Update()
		{
			foreach (Tween t in active.ToArray())
			{
				if (t.paused) continue;
				try { if (t.Step(Time.deltaTime) == -1f) continue; }
				catch (Exception e) { Host.Errors.Add(e); } // a failing callback kills its tween, as DOTween's safe mode does
				active.Remove(t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
			new Tweener(t, () => t.localScale, v => t.localScale = v, end, Vector3.one, duration);

		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
			new Tweener(t, () => t.localPosition, v => t.localPosition = v, end, Vector3.one, duration);

		public static Tweener DOLocalMoveY(this Transform t, float end, float duration) =>
			new Tweener(t, () => t.localPosition, v => t.localPosition = v, new Vector3(0, end, 0), new Vector3(0, 1, 0), duration);

		public static Tweener DOMoveX(this Transform t, float end, float duration) =>
			new Tweener(t, () => t.position, v => t.position = v, new Vector3(end, 0, 0), new Vector3(1, 0, 0), duration);

		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato) =>
			new Tweener(t, () => t.localScale, v => t.localScale = v, punch, Vector3.one, duration, vibrato);
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}
