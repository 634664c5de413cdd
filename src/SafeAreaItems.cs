/*
 * Lowers this RectTransform once in Awake when the long side of the screen divided by the short
 * side exceeds 2.15. The distance is 72 plus a per-object offset, scaled by reference height over
 * screen height.
 */
using UnityEngine;
using UnityEngine.UI;
public class SafeAreaItems : MonoBehaviour
{

	[SerializeField]
	private CanvasScaler parentCanvas;
	[SerializeField]
	private float offset;//UI毎のオフセット

	void Awake ()
	{
		var width = (float)Screen.width;
		var height = (float)Screen.height;
		var widthMax = Mathf.Max(width, height);
		var widthMin = Mathf.Min(width, height);
		// Dividing max by min makes the test the same in portrait and landscape; 1125×2436 gives
		// 2.165, just above 2.15.
		var ratio = widthMax / widthMin;

		if (ratio > 2.15f) 
		{
			float y = (72.0f + offset);
			y *= parentCanvas.referenceResolution.y / Screen.height;
			var pos = GetComponent<RectTransform>().anchoredPosition;
			pos.y -= y;
			GetComponent<RectTransform>().anchoredPosition = pos;
		}
	}
}
