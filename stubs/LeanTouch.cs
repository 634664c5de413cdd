// Stand-in for the Lean Touch library: the swipe event that the project listens to, and the call
// through which the host delivers a finger's swipe.
using System;
using UnityEngine;

namespace Lean.Touch
{
	public class LeanFinger
	{
		public Vector2 SwipeScreenDelta { get; set; }
	}

	public static class LeanTouch
	{
		public static event Action<LeanFinger> OnFingerSwipe;

		/// <summary>A finger swiped across the screen by this many pixels.</summary>
		public static void Swipe(Vector2 delta)
		{
			OnFingerSwipe?.Invoke(new LeanFinger { SwipeScreenDelta = delta });
		}
	}
}
