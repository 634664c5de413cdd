/*
 * Turns Lean Touch swipes into one-page steps on a SnapScrollRect, listening to the global swipe
 * event only while this component is enabled.
 */
using UnityEngine;
using Lean.Touch;

/// <summary>
/// スワイプによるスクロール
/// </summary>
public class ItemLibrarySwipe : MonoBehaviour
{
    /// <summary>
    /// Found by object name on the first swipe, then reused.
    /// </summary>
    private SnapScrollRect scrollRect;

    protected virtual void OnEnable()
    {
        // Hook into the OnFingerSwipe event
        LeanTouch.OnFingerSwipe += OnFingerSwipe;
    }

    /// <summary>
    /// Unsubscribing stops a disabled instance from still handling swipes.
    /// </summary>
    protected virtual void OnDisable()
    {
        // Unhook the OnFingerSwipe event
        LeanTouch.OnFingerSwipe -= OnFingerSwipe;
    }

    public void OnFingerSwipe(LeanFinger finger)
    {

        if (scrollRect == null)
        {
            scrollRect = GameObject.Find("Scroll View").GetComponent<SnapScrollRect>();
        }

        var swipe = finger.SwipeScreenDelta;
        int selectIndex = scrollRect.hIndex;
        // Counts only mostly-horizontal swipes; a delta of (-80, 30) moves page 1 to 2, and page 3
        // is the highest reachable.
        if (swipe.x < -Mathf.Abs(swipe.y) && selectIndex < 3) // 左にスワイプ
        {
            // 選択ページ、必ず左にスライドするように調整
            scrollRect.ScrollTo(selectIndex+1, 0);
        }
        if (swipe.x > Mathf.Abs(swipe.y) && selectIndex > 0) // 右にスワイプ
        {
            // 選択ページ、必ず右にスライドするように調整
            scrollRect.ScrollTo(selectIndex-1, 0);
        }
    }
}
