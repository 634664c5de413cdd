/*
 * On awake, makes the sibling CanvasScaler match width on screens narrower than 9:16, else height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScreenAutoFix : MonoBehaviour
{
	void Awake()
	{
		if (1.0f * Screen.width / Screen.height < 9f / 16f) {
				GetComponent<CanvasScaler> ().matchWidthOrHeight = 0.0f;
			} else {
				GetComponent<CanvasScaler> ().matchWidthOrHeight = 1.0f;
			}
	}
}
