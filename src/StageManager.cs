/*
 * Holds the chosen stage number and whether one was chosen, on an object kept across scene loads.
 */
using UnityEngine;

/// <summary>
/// シーンをまたぐ共通の変数（選択中のステージ）を管理する。
/// </summary>
public class StageManager : SingletonMonoBehaviour<StageManager> {

	public int StageNumber;
	public bool isSelected;

	void Awake () {
		// シーンを遷移しても削除しないようにする
		DontDestroyOnLoad (this.gameObject);
	}

	// ステージ選択
	public void selectStage (int number) {
		StageNumber = number;
		isSelected = true;
	}
}
