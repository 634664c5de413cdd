using UnityEngine;
using Lean.Touch; // Required to access the scripts and components

public class SelectStageSwipe : MonoBehaviour
{
	private SnapScrollRect scrollRect;

	protected virtual void OnEnable()
	{
		// Hook into the OnFingerSwipe event
		LeanTouch.OnFingerSwipe += OnFingerSwipe;
	}

	protected virtual void OnDisable()
	{
		// Unhook from the OnFingerSwipe event
		LeanTouch.OnFingerSwipe -= OnFingerSwipe;
	}
	
	public void OnFingerSwipe(LeanFinger finger)
	{
		// Swipes are ignored once a stage is chosen, so the selection cannot scroll away.
		if(SingletonMonoBehaviour<StageManager>.Instance.isSelected){ return; }
		// The scroll view is looked up lazily on the first swipe and cached.
		if(scrollRect == null){ scrollRect = GameObject.Find("Scroll View").GetComponent<SnapScrollRect>(); }
		// 書き方がアレだが、スマートで動いた
		var swipeDirection = finger.SwipeScreenDelta;
		var stageIndex = scrollRect.hIndex;
		// check if it's a horizontal swipe (that matters later in the code)
		if(swipeDirection.x < -(Mathf.Abs(swipeDirection.y)) && stageIndex < 2)
		{
			scrollRect.ScrollTo(stageIndex+1, 0);
		}
		// A right swipe goes back one stage, stopping at index 0.
		if(swipeDirection.x > Mathf.Abs(swipeDirection.y) && stageIndex > 0)
		{
			scrollRect.ScrollTo(stageIndex-1, 0);
		}
	}


}
