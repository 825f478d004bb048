// Stand-in for DOTween Pro's components (DG.Tweening): DOTweenPath, which moves its object along
// waypoints, and DOTweenAnimation, here a plain appear animation of the scale.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Moves its transform's localPosition along straight lines from point 0 (where it was when the
	/// tween was made) through the waypoints, at constant speed over duration seconds. The tween is
	/// made paused on the first GetTween or tween call; reaching a point calls OnWaypointChange.
	/// </summary>
	public class DOTweenPath : MonoBehaviour
	{
		/// <summary>The points after point 0, in local coordinates.</summary>
		public List<Vector3> wps = new List<Vector3>();
		public float duration = 4;
		[NonSerialized] PathTween path;

		public Tween tween => GetTween();

		public Tween GetTween() => Path;

		PathTween Path => path ??= new PathTween(transform, wps, duration);

		/// <summary>Back to point 0 and plays, calling OnWaypointChange(0). The path always starts
		/// at its point 0, so fromHere changes nothing.</summary>
		public void DORestart(bool fromHere = false)
		{
			Path.Rewind();
			Path.Play();
			DOTween.Call(path.onWaypointChange, 0);
		}

		public void DOPlay() => Path.Play();

		public void DOPause() => Path.playing = false;

		/// <summary>Back to point 0, paused, without a callback.</summary>
		public void DORewind() => Path.Rewind();
	}

	/// <summary>The tween behind DOTweenPath: position on the path goes with time, linearly.</summary>
	sealed class PathTween : Tween
	{
		readonly Transform transform;
		readonly Vector3[] points;
		/// <summary>How far along the path each point is.</summary>
		readonly float[] distances;
		int reached, rewinds;

		internal PathTween(Transform transform, List<Vector3> wps, float duration) : base(transform, duration)
		{
			this.transform = transform;
			ease = Ease.Linear;
			autoKill = false;
			playing = false;
			points = new[] { transform.localPosition }.Concat(wps ?? new List<Vector3>()).ToArray();
			distances = new float[points.Length];
			for (int i = 1; i < points.Length; i++) distances[i] = distances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
			// A path that does not move still takes its time, spread evenly over its points.
			if (Length <= 0)
				for (int i = 1; i < points.Length; i++) distances[i] = i;
		}

		float Length => distances[distances.Length - 1];

		/// <summary>Passes the points up to where the time has got, calling OnWaypointChange on each;
		/// stops at a point whose callback paused, rewound or restarted the path.</summary>
		internal override bool Step(float dt)
		{
			int last = points.Length - 1;
			elapsed = Math.Min(elapsed + dt, duration);
			float distance = duration <= 0 || elapsed >= duration ? Length : Length * elapsed / duration;
			while (reached < last && distances[reached + 1] <= distance)
			{
				reached++;
				transform.localPosition = points[reached];
				int rewound = rewinds;
				DOTween.Call(onWaypointChange, reached);
				if (killed || rewinds != rewound) return false;
				if (!playing)
				{
					elapsed = duration * distances[reached] / Length;
					return false;
				}
			}
			if (reached == last) return true;
			float along = (distance - distances[reached]) / (distances[reached + 1] - distances[reached]);
			transform.localPosition = Vector3.Lerp(points[reached], points[reached + 1], along);
			return false;
		}

		/// <summary>Back to point 0, paused.</summary>
		internal override void Rewind()
		{
			base.Rewind();
			rewinds++;
			reached = 0;
			playing = false;
			transform.localPosition = points[0];
		}
	}

	/// <summary>
	/// Here a plain appear animation: the transform's scale grows from zero to the scale it had
	/// when first played, over one second.
	/// </summary>
	public class DOTweenAnimation : MonoBehaviour
	{
		[NonSerialized] Tweener appear;

		/// <summary>Plays the animation on from where it is; the first call starts it from zero.</summary>
		public void DOPlay()
		{
			if (appear == null) DORestart();
			else appear.Play();
		}

		/// <summary>Back to zero scale and plays again.</summary>
		public void DORestart()
		{
			if (appear == null)
				appear = new ValueTweener<Vector3>(transform, () => transform.localScale, v => transform.localScale = v, transform.localScale,
					1, Vector3.Lerp) { autoKill = false };
			transform.localScale = Vector3.zero;
			appear.Rewind();
			appear.Play();
		}
	}
}
