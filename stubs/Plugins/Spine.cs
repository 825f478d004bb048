// Stand-in for the Spine runtime (Spine) and its Unity renderer (Spine.Unity): animation tracks with
// queues and their events, and the skeleton's settings. Nothing is drawn; every animation lasts 1 s.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
	public delegate void StartDelegate(AnimationState state, int trackIndex);

	public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

	public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

	/// <summary>An event keyed in an animation. The stand-in's animations key one at their start.</summary>
	public class Event
	{
	}

	/// <summary>One animation set or queued on a track.</summary>
	public class TrackEntry
	{
		internal readonly string animation;
		internal readonly bool loop;
		/// <summary>Seconds played; below zero while a queued delay runs.</summary>
		internal float time;
		internal int loopsDone;
		internal bool started;

		/// <summary>Raised on the first update that plays the entry.</summary>
		public event StartDelegate Start;

		/// <summary>Raised at the end of each loop, with the number of loops done.</summary>
		public event CompleteDelegate Complete;

		internal TrackEntry(string animation, bool loop, float delay)
		{
			this.animation = animation;
			this.loop = loop;
			time = -Math.Max(delay, 0);
		}

		internal void RaiseStart(AnimationState state, int trackIndex) => Start?.Invoke(state, trackIndex);

		internal void RaiseComplete(AnimationState state, int trackIndex) => Complete?.Invoke(state, trackIndex, loopsDone);
	}

	/// <summary>
	/// Plays animations on numbered tracks. Each track has a current entry and a queue; a queued
	/// entry takes over when the current one ends, or, if it loops, at the end of its current loop.
	/// </summary>
	public class AnimationState
	{
		/// <summary>The length of every animation in the stand-in, in seconds.</summary>
		internal const float AnimationDuration = 1;

		readonly SortedDictionary<int, Track> tracks = new SortedDictionary<int, Track>();

		/// <summary>Raised once as each entry starts, with an event named after its animation.</summary>
		public event EventDelegate Event;

		/// <summary>Replaces the track's current entry and drops its queue; the new entry starts on
		/// the next update.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Track track = Get(trackIndex);
			track.queue.Clear();
			track.current = new TrackEntry(animationName, loop, 0);
			return track.current;
		}

		/// <summary>Queues an entry after the last one on the track (or plays it if the track is
		/// empty). A positive delay holds it that many seconds longer before it starts.</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			Track track = Get(trackIndex);
			var entry = new TrackEntry(animationName, loop, delay);
			if (track.current == null) track.current = entry;
			else track.queue.Add(entry);
			return entry;
		}

		public void ClearTrack(int trackIndex) => tracks.Remove(trackIndex);

		public void ClearTracks() => tracks.Clear();

		/// <summary>The animation of the track's current entry, or null.</summary>
		internal string CurrentAnimation(int trackIndex) => tracks.TryGetValue(trackIndex, out Track track) ? track.current?.animation : null;

		/// <summary>Plays every track on by delta seconds, raising Start, Event and Complete as
		/// entries start and loops end; handlers may change the tracks.</summary>
		internal void Update(float delta)
		{
			foreach (int index in tracks.Keys.ToList())
			{
				float remaining = delta;
				for (int guard = 0; guard < 1000 && tracks.TryGetValue(index, out Track track) && track.current != null; guard++)
				{
					TrackEntry entry = track.current;
					entry.time += remaining;
					remaining = 0;
					if (!entry.started)
					{
						if (entry.time < 0) break;
						entry.started = true;
						entry.RaiseStart(this, index);
						Event?.Invoke(this, index, new Spine.Event());
						if (!IsCurrent(index, entry)) continue;
					}
					if (Finish(index, entry, ref remaining)) continue;
					break;
				}
			}
		}

		/// <summary>Ends the loops the entry has played through; true if another entry took over.</summary>
		bool Finish(int index, TrackEntry entry, ref float remaining)
		{
			Track track = tracks[index];
			while (entry.loop || entry.loopsDone == 0)
			{
				float loopEnd = (entry.loopsDone + 1) * AnimationDuration;
				if (entry.time < loopEnd) return false;
				entry.loopsDone++;
				entry.RaiseComplete(this, index);
				if (!IsCurrent(index, entry)) return true;
				if (track.queue.Count > 0)
				{
					remaining = entry.time - loopEnd;
					Next(track);
					return true;
				}
			}
			// A finished entry holds its last pose until something is queued.
			if (track.queue.Count == 0) return false;
			Next(track);
			return true;
		}

		bool IsCurrent(int index, TrackEntry entry) => tracks.TryGetValue(index, out Track track) && track.current == entry;

		static void Next(Track track)
		{
			track.current = track.queue[0];
			track.queue.RemoveAt(0);
		}

		Track Get(int index) => tracks.TryGetValue(index, out Track track) ? track : tracks[index] = new Track();

		sealed class Track
		{
			internal TrackEntry current;
			internal readonly List<TrackEntry> queue = new List<TrackEntry>();
		}
	}

	public class Skeleton
	{
		public bool flipX;
		/// <summary>The skin set last; nothing is drawn with it.</summary>
		internal string skin;

		/// <summary>Bones, slots and attachments are not modelled, so there is no pose to put back.</summary>
		public void SetToSetupPose()
		{
		}

		public void SetSkin(string skinName) => skin = skinName;
	}
}

namespace Spine.Unity
{
	/// <summary>
	/// A skeleton with its animation state; its Update plays the state on by the scaled frame time
	/// times timeScale, so it runs only while active and enabled.
	/// </summary>
	public class SkeletonAnimation : MonoBehaviour
	{
		/// <summary>Whether setting AnimationName loops the animation.</summary>
		public bool loop;
		public float timeScale = 1;
		[NonSerialized] AnimationState animationState;
		[NonSerialized] Skeleton skeletonState;

		public AnimationState state => animationState ??= new AnimationState();
		public Skeleton skeleton => skeletonState ??= new Skeleton();

		/// <summary>The animation on track 0; setting it plays that one there with the current loop
		/// flag (null or empty clears the track).</summary>
		public string AnimationName
		{
			get => state.CurrentAnimation(0);
			set
			{
				if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
				else state.SetAnimation(0, value, loop);
			}
		}

		void Update() => state.Update(Time.deltaTime * timeScale);
	}
}
