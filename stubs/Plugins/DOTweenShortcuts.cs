// Stand-in for DOTween's shortcuts and settings (DG.Tweening): the DO extension methods that tween
// Unity components, and the chainable settings on tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>Snapping rounds the values to whole numbers.</summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
			Vector(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration);

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
			Float(target, () => target.position.x, x =>
			{
				Vector3 p = target.position;
				p.x = Snap(x, snapping);
				target.position = p;
			}, endValue, duration);

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
			Float(target, () => target.position.y, y =>
			{
				Vector3 p = target.position;
				p.y = Snap(y, snapping);
				target.position = p;
			}, endValue, duration);

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
			Float(target, () => target.localPosition.x, x => target.localPosition.x = Snap(x, snapping), endValue, duration);

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
			Float(target, () => target.localPosition.y, y => target.localPosition.y = Snap(y, snapping), endValue, duration);

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
			Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);

		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			target.DOScale(new Vector3(endValue, endValue, endValue), duration);

		/// <summary>Punches the scale out by punch and lets it swing back vibrato times, the swings
		/// below the start going elasticity (0 to 1) as far, fading to the start scale at the end.</summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) =>
			new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v, punch, duration, (start, amount, t) =>
			{
				float swing = (float)Math.Sin(2 * Math.PI * Math.Max(vibrato, 1) * t) * (1 - t);
				return start + amount * (swing < 0 ? swing * elasticity : swing);
			});

		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
			Float(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration);

		/// <summary>Tweens the volume.</summary>
		public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
			Float(target, () => target.volume, v => target.volume = v, endValue, duration);

		/// <summary>Tweens the alpha of the colour.</summary>
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
			Float(target, () => target.color.a, a => target.color.a = a, endValue, duration);

		/// <summary>Tweens mainTextureOffset.</summary>
		public static Tweener DOOffset(this Material target, Vector2 endValue, float duration) =>
			new ValueTweener<Vector2>(target, () => target.mainTextureOffset, v => target.mainTextureOffset = v, endValue, duration,
				(a, b, t) => a + (b - a) * t);

		static Tweener Float(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration) =>
			new ValueTweener<float>(target, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

		static Tweener Vector(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
			new ValueTweener<Vector3>(target, getter, setter, endValue, duration, Vector3.Lerp);

		static float Snap(float value, bool snapping) => snapping ? (float)Math.Round(value) : value;

		static Vector3 Snap(Vector3 value, bool snapping) => new Vector3(Snap(value.x, snapping), Snap(value.y, snapping), Snap(value.z, snapping));
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>Seconds (of the tween's time) before it starts and reads its start value.</summary>
		public static T SetDelay<T>(this T tween, float delay) where T : Tween
		{
			tween.delay = delay;
			return tween;
		}

		public static T SetEase<T>(this T tween, Ease ease) where T : Tween
		{
			tween.ease = ease;
			return tween;
		}

		/// <summary>-1 loops for ever and never completes.</summary>
		public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
		{
			tween.loops = loops;
			tween.loopType = loopType;
			return tween;
		}

		/// <summary>Jumps to the end value now and tweens back to the current value.</summary>
		public static T From<T>(this T tween) where T : Tweener
		{
			tween.Reverse();
			return tween;
		}

		/// <summary>Called when the delay is over and the tween starts.</summary>
		public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onStart = action;
			return tween;
		}

		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}

		/// <summary>Called with the index of each path point reached; null clears it.</summary>
		public static T OnWaypointChange<T>(this T tween, TweenCallback<int> action) where T : Tween
		{
			tween.onWaypointChange = action;
			return tween;
		}
	}
}
