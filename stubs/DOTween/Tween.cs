// Stand-in for DOTween (DG.Tweening): tweens and sequences stepped each frame by UnityEngine.Host.OnFrame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only these two eases exist here, while DOTween's Ease has many more; OutQuad is the default
	/// in both.
	/// </summary>
	public enum Ease { Linear, OutQuad }

	public abstract class Tween
	{
		internal const float Killed = -2f;
		internal float duration, delay, elapsed;
		internal bool started, paused;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onPlay, onComplete;

		internal Tween() { DOTween.Add(this); }

		// Advances by dt; returns -1 while running, the unused time once finished, Killed when its target is gone.
		internal float Step(float dt)
		{
			if (!Alive()) return Killed;
			elapsed += dt;
			if (elapsed < delay - 1e-4f) return -1f;
			if (!started) { started = true; Begin(); onPlay?.Invoke(); }
			float left = Run(Math.Max(0f, elapsed - delay));
			if (left < 0f) return left;
			onComplete?.Invoke();
			return left;
		}

		internal virtual bool Alive() => true;
		internal virtual void Begin() { }
		internal abstract float Run(float time);
	}

	public class Tweener : Tween
	{
		readonly Transform target;
		readonly Func<Vector3> get;
		readonly Action<Vector3> set;
		readonly Vector3 end, mask;
		readonly int vibrato; // > 0: a punch that goes back to the start value
		Vector3 from;

		internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, Vector3 mask, float duration, int vibrato = 0)
		{
			this.target = target; this.get = get; this.set = set; this.end = end; this.mask = mask; this.duration = duration; this.vibrato = vibrato;
		}

		internal override bool Alive() => target != null;
		internal override void Begin() { from = get(); }

		internal override float Run(float time)
		{
			float t = time >= duration - 1e-4f ? 1f : time / duration;
			float k = vibrato > 0 ? (float)Math.Sin(t * vibrato * Math.PI) * (1f - t) : ease == Ease.Linear ? t : 1f - (1f - t) * (1f - t);
			Vector3 now = get();
			set(new Vector3(Pick(now.x, from.x, end.x, k, mask.x, t), Pick(now.y, from.y, end.y, k, mask.y, t), Pick(now.z, from.z, end.z, k, mask.z, t)));
			return t < 1f ? -1f : Math.Max(0f, time - duration);
		}

		float Pick(float now, float a, float b, float k, float use, float t)
		{
			if (use == 0f) return now;
			if (vibrato > 0) return t < 1f ? a + b * k : a;
			return t < 1f ? a + (b - a) * k : b;
		}
	}

	/// <summary>
	/// Only Append exists here, while DOTween's Sequence also has Join, Insert, AppendInterval and
	/// AppendCallback, among others.
	/// </summary>
	public class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		int index;
		float done;

		public Sequence Append(Tween t)
		{
			DOTween.Remove(t);
			items.Add(t);
			return this;
		}

		internal override float Run(float time)
		{
			float left = time - done;
			done = time;
			while (index < items.Count)
			{
				left = items[index].Step(left);
				if (left == Killed) return Killed;
				if (left < 0f) return -1f;
				index++;
			}
			return left;
		}
	}
}
