// Stand-in for DOTween (DG.Tweening), the tweening plug-in: tweens, sequences, eases, loops and the
// settings chained on them. Tweens advance after Update each frame, on scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public delegate void TweenCallback<in T>(T value);

	/// <summary>How progress through each loop is shaped; OutQuad is the default.</summary>
	public enum Ease
	{
		Linear, OutSine, OutQuad, InOutQuad
	}

	/// <summary>Restart jumps back to the start value for each loop; Yoyo goes back and forth.</summary>
	public enum LoopType
	{
		Restart, Yoyo
	}

	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();

		static DOTween()
		{
			EngineLoop.AfterUpdate += Update;
			EngineLoop.Resetting += running.Clear;
		}

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
			new ValueTweener<float>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

		public static Sequence Sequence() => new Sequence();

		internal static void Add(Tween tween)
		{
			if (!running.Contains(tween)) running.Add(tween);
		}

		internal static void Remove(Tween tween) => running.Remove(tween);

		/// <summary>Advances every running tween by the frame's scaled time. A tween whose own code
		/// throws (not its callbacks) is logged and dropped.</summary>
		static void Update()
		{
			foreach (Tween tween in running.ToArray())
			{
				if (tween.sequence != null) continue;
				bool done;
				try
				{
					done = tween.Advance(Time.deltaTime);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					tween.killed = done = true;
				}
				if (done) running.Remove(tween);
			}
		}

		/// <summary>Runs a callback of the game; what it throws is logged, as DOTween's safe mode does.</summary>
		internal static void Call(TweenCallback callback)
		{
			try
			{
				callback?.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static void Call(TweenCallback<int> callback, int value)
		{
			try
			{
				callback?.Invoke(value);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.OutSine:
					return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutQuad:
					return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
				default:
					return t * (2 - t);
			}
		}
	}

	/// <summary>
	/// An animation of values over time, made by the DO shortcuts, DOTween.To and DOTween.Sequence.
	/// It waits its delay, reads its start value, then runs its loops and completes; it is killed
	/// silently when its target object is destroyed.
	/// </summary>
	public abstract class Tween
	{
		/// <summary>Multiplies the scaled frame time this tween advances by.</summary>
		public float timeScale = 1;

		internal readonly UnityEngine.Object target;
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenCallback onStart, onComplete;
		internal TweenCallback<int> onWaypointChange;
		internal bool playing = true, autoKill = true, started, complete, killed;
		/// <summary>The sequence that runs this tween instead of the update loop.</summary>
		internal Sequence sequence;
		float waited;

		internal Tween(UnityEngine.Object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			DOTween.Add(this);
		}

		/// <summary>All loops; endless for infinite loops.</summary>
		internal float LoopsDuration => loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);

		/// <summary>Advances by the time given (times timeScale); true once it is to be dropped.</summary>
		internal bool Advance(float deltaTime)
		{
			if (killed) return true;
			if (!(target is null) && target == null)
			{
				killed = true;
				return true;
			}
			if (!playing || complete) return complete && autoKill;
			float dt = deltaTime * timeScale;
			if (!started)
			{
				waited += dt;
				if (waited < delay) return false;
				dt = waited - delay;
				started = true;
				Begin();
				DOTween.Call(onStart);
				if (killed || !playing || !started) return killed;
			}
			if (Step(dt))
			{
				complete = true;
				DOTween.Call(onComplete);
			}
			return killed || complete && autoKill;
		}

		/// <summary>Reads the start value, once the delay is over.</summary>
		internal virtual void Begin()
		{
		}

		/// <summary>Moves on by dt after the start; true when the last loop is done.</summary>
		internal abstract bool Step(float dt);

		/// <summary>Back to before the start: the delay runs again and the start value is read again.</summary>
		internal virtual void Rewind()
		{
			started = complete = false;
			waited = elapsed = 0;
		}

		/// <summary>Plays on from where it is (a completed tween stays complete).</summary>
		internal void Play()
		{
			playing = true;
			if (sequence == null) DOTween.Add(this);
		}
	}

	/// <summary>A tween of one value between its start and end value.</summary>
	public abstract class Tweener : Tween
	{
		internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
		{
		}

		/// <summary>Sets the value at the given progress (0 start, 1 end).</summary>
		internal abstract void Apply(float progress);

		/// <summary>Jumps to the end value now and makes the current value the end.</summary>
		internal abstract void Reverse();

		internal override bool Step(float dt)
		{
			elapsed += dt;
			if (duration <= 0)
			{
				Apply(1);
				return loops >= 0;
			}
			if (elapsed >= LoopsDuration)
			{
				elapsed = LoopsDuration;
				Apply(loopType == LoopType.Yoyo && Math.Max(loops, 1) % 2 == 0 ? 0 : 1);
				return true;
			}
			int loop = (int)(elapsed / duration);
			float t = elapsed / duration - loop;
			Apply(DOTween.Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t));
			return false;
		}
	}

	/// <summary>Tweens a value through its getter and setter; mix gives the value at a progress.</summary>
	sealed class ValueTweener<T> : Tweener
	{
		readonly Func<T> getter;
		readonly Action<T> setter;
		readonly Func<T, T, float, T> mix;
		T start, end;

		internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> mix)
			: base(target, duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.end = end;
			this.mix = mix;
		}

		internal override void Begin() => start = getter();

		internal override void Apply(float progress) => setter(mix(start, end, progress));

		internal override void Reverse()
		{
			T now = getter();
			setter(end);
			end = now;
		}
	}

	/// <summary>Tweens laid out on one timeline: Append adds after everything so far, Join starts
	/// with the previous Append. It plays once and completes when all its tweens have.</summary>
	public sealed class Sequence : Tween
	{
		readonly List<Tween> tweens = new List<Tween>();
		readonly List<float> positions = new List<float>();
		float lastPosition;

		internal Sequence() : base(null, 0)
		{
		}

		public Sequence Append(Tween tween) => Insert(duration, tween);

		public Sequence Join(Tween tween) => Insert(lastPosition, tween);

		Sequence Insert(float position, Tween tween)
		{
			DOTween.Remove(tween);
			tween.sequence = this;
			tweens.Add(tween);
			positions.Add(position);
			lastPosition = position;
			duration = Math.Max(duration, position + tween.delay + tween.LoopsDuration);
			return this;
		}

		internal override bool Step(float dt)
		{
			float before = elapsed;
			elapsed += dt;
			bool done = true;
			for (int i = 0; i < tweens.Count; i++)
			{
				Tween tween = tweens[i];
				if (tween.killed || tween.complete) continue;
				if (elapsed < positions[i])
				{
					done = false;
					continue;
				}
				if (!tween.Advance(elapsed - Math.Max(before, positions[i]))) done = false;
			}
			return done;
		}
	}
}
