/*
 * Shows the game-over panel with a numbered image, at once or after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲームオーバー画面。
/// </summary>
public class GameOverManager : MonoBehaviour {

	[SerializeField]
	private GameObject gameOverPanel;
	[SerializeField]
	private Image gameOverImage;

	// delay 秒待ってからゲームオーバー
	public IEnumerator doGameOver (int number, float delay) {
		// Even with a delay of zero, the panel appears only on a later frame, not at the call.
		yield return new WaitForSeconds (delay);
		showGameOver (number);
	}

	// number 番のゲームオーバー画像を出す
	public void showGameOver (int number) {
		gameOverPanel.SetActive (true);
		gameOverImage.sprite = Resources.Load<Sprite> ("GameOver/" + number);
	}
}
