/*
 * When width over height is below 0.4736842, lowers this RectTransform once in Awake by a fixed
 * 157 scaled to the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class SafeArea : MonoBehaviour
{

	[SerializeField]
	private CanvasScaler parentCanvas;

	void Awake ()
	{
		var width = (float)Screen.width;
		var height = (float)Screen.height;
		var ratio = (width / height);

		if (ratio < 0.4736842f) 
		{
			float y = 157.0f;
			// Example: a reference height of 1334 on a screen 2436 pixels high gives 157 × 1334 /
			// 2436 ≈ 86.
			y *= parentCanvas.referenceResolution.y / Screen.height;
			var pos = GetComponent<RectTransform>().anchoredPosition;
			pos.y -= y;
			GetComponent<RectTransform>().anchoredPosition = pos;
		}
	}
}
