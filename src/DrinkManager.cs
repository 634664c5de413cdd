/*
 * Plays a timed drink sequence on a UI panel, swapping its sprite once a second, then hides it and
 * shows game over. OnGetDrink starts the coroutine; HidePanel only hides the panel and does not
 * stop a running sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrinkManager : MonoBehaviour {
	[SerializeField]
	private GameObject gameOverlap;

	[SerializeField]
	private GameObject drinkPanel;
	[SerializeField]
	private GameObject gameOverManager;
	[SerializeField]
	private Sprite imageDrink2;
	[SerializeField]
	private Sprite imageDrink3;

	public void OnGetDrink()
	{
		StartCoroutine (doGameOverDrink ());
	}

	IEnumerator doGameOverDrink()
	{
		gameOverlap.SetActive (true);
		drinkPanel.GetComponent<CanvasGroup> ().alpha = 1;
		// Each stage waits one second of scaled time, so game over appears about three seconds
		// after OnGetDrink.
		yield return new WaitForSeconds (1f);
		SoundControl.Instance.StopSE();
		drinkPanel.GetComponent<Image> ().sprite = imageDrink2;
		yield return new WaitForSeconds (1f);
		drinkPanel.GetComponent<Image> ().sprite = imageDrink3;
		yield return new WaitForSeconds (1f);
		SoundControl.Instance.playSE ("s_GO_d", false);
		drinkPanel.GetComponent<CanvasGroup> ().alpha = 0;
		gameOverManager.GetComponent<GameOverManager> ().showGameOver (16);

	}
	
	public void HidePanel()
	{
		drinkPanel.GetComponent<CanvasGroup> ().alpha = 0;
	}
}
