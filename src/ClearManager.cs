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

	// number 番のクリア画像を出して、stage をクリア済みにする
	public IEnumerator doClear (int number, int stage) {
		PlayerPrefs.SetInt (Const.CLEARED_SCENE_ + stage, 1);
		clearPanel.SetActive (true);
		clearImage.sprite = Resources.Load<Sprite> (Const.ENDING_IMAGE_PATH + number);
		yield break;
	}
}
