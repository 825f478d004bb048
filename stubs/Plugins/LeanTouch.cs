// Stand-in for Lean Touch (Lean), the touch input plug-in: one finger, moved by the host through
// the stand-in's Down, Drag and Up, with its events and the drag of each frame.
using System;
using UnityEngine;

namespace Lean
{
	public class LeanFinger
	{
		/// <summary>Where the finger is, in pixels.</summary>
		public Vector2 ScreenPosition;

		/// <summary>The point under the finger, distance in front of the camera.</summary>
		public Vector3 GetWorldPosition(float distance, Camera camera) =>
			camera.ScreenToWorldPoint(new Vector3(ScreenPosition.x, ScreenPosition.y, distance));
	}

	public static class LeanTouch
	{
		static readonly LeanFinger finger = new LeanFinger();
		static Vector2 pendingDelta;

		public static event Action<LeanFinger> OnFingerDown, OnFingerDrag, OnFingerUp;

		/// <summary>Pixels the finger moved during this frame.</summary>
		public static Vector2 DragDelta { get; private set; }

		static LeanTouch()
		{
			EngineLoop.BeforeUpdate += () =>
			{
				DragDelta = pendingDelta;
				pendingDelta = Vector2.zero;
			};
			EngineLoop.AfterFrame += () => DragDelta = Vector2.zero;
			EngineLoop.Resetting += () =>
			{
				pendingDelta = Vector2.zero;
				OnFingerDown = OnFingerDrag = OnFingerUp = null;
			};
		}

		/// <summary>Stand-in only: the finger touches the screen at this point.</summary>
		public static void Down(Vector2 screen)
		{
			Move(screen);
			Input.mouseHeld = true;
			Raise(OnFingerDown);
		}

		/// <summary>Stand-in only: the finger moves to this point; the pixels moved make the next
		/// frame's DragDelta.</summary>
		public static void Drag(Vector2 screen)
		{
			pendingDelta = pendingDelta + (screen - finger.ScreenPosition);
			Move(screen);
			Raise(OnFingerDrag);
		}

		/// <summary>Stand-in only: the finger leaves the screen.</summary>
		public static void Up()
		{
			Input.mouseHeld = false;
			Raise(OnFingerUp);
		}

		static void Move(Vector2 screen)
		{
			finger.ScreenPosition = screen;
			Input.mousePosition = screen;
		}

		/// <summary>Calls each handler; what one throws is logged, as Unity does for its scripts.</summary>
		static void Raise(Action<LeanFinger> handlers)
		{
			if (handlers == null) return;
			foreach (Action<LeanFinger> handler in handlers.GetInvocationList())
			{
				try
				{
					handler(finger);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
