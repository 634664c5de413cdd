/*
 * Shows the clear panel with a numbered ending image and records the stage as cleared.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// クリア画面。クリアしたステージを記録する。
/// </summary>
public class ClearManager : MonoBehaviour {

	[SerializeField]
	private GameObject clearPanel;
	[SerializeField]
	private Image clearImage;

	// number 番のクリア画像を出して、stage をクリア済みにする。クリア画面が出ていれば何もしない
	public IEnumerator doClear (int number, int stage) {
		// The body runs only when started as a coroutine; an open panel stops it before the save.
		if (clearPanel.activeSelf) yield break;
		PlayerPrefs.SetInt (Const.CLEARED_SCENE_ + stage, 1);
		clearPanel.SetActive (true);
		clearImage.sprite = Resources.Load<Sprite> (Const.ENDING_IMAGE_PATH + number);
		yield break;
	}
}
