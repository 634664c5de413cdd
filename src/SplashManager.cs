/*
 * Keeps a splash canvas alive across scene loads and plays a fade on its panel. Awake finds
 * missing references by name, hides the canvas once a splash has been shown, and only the instance
 * matching Instance is kept with DontDestroyOnLoad. FadeIn tweens the panel's CanvasGroup alpha
 * from 0 to 1 over 1.5s, then to 0.3 over 1.2s, then starts endFade, which marks the splash shown
 * and hides the canvas 0.2s later.
 */
using UnityEngine;
using System.Collections;

public class SplashManager : SingletonMonoBehaviour<SplashManager> {

	public GameObject canvasSplash;
	public GameObject panelSplash;
	/// <summary>
	/// Set only by endFade; Awake reads it from Instance, so later loads hide the canvas at once.
	/// </summary>
	public bool isShowedSplash;

	// Use this for initialization
	public void Awake () {
		// hierarchy上になければgameobjectを合わせる
		if(panelSplash == null){ panelSplash = GameObject.Find("SplashPanel"); }
		if(canvasSplash == null){ canvasSplash = GameObject.Find("CanvasSplash"); }
		// 2度目以降はcanvasスプライトは表示しない
		 if(SplashManager.Instance.isShowedSplash){ this.canvasSplash.SetActive(false); }
		// 他のクラスから参照されたとき，Awakeを無視する．以降は通常通り実行
		if(this != SplashManager.Instance){ return; }
		// シーンを遷移しても削除しないようにする
		DontDestroyOnLoad (this.gameObject); 
	}
	// 他のclassから非表示にしたい時は，hide() を呼び出してほしく．
	public void hide () {
		if(canvasSplash == null){ canvasSplash = GameObject.Find("CanvasSplash"); }
		// The name lookup can still find nothing, and SetActive on a null reference would throw.
		if(canvasSplash != null){ this.canvasSplash.SetActive(false); }
	}

	public void FadeIn(){
		LeanTween.value(0f, 1f, 1.5f)
            .setOnUpdate(
                (val) => {
                    this.panelSplash.GetComponent<CanvasGroup>().alpha = val;
                }
            )
            .setOnComplete(
                () => {
					LeanTween.value(1f, 0.3f, 1.2f)
						.setOnUpdate(
							(val) => {
								this.panelSplash.GetComponent<CanvasGroup>().alpha = val;
							}
						)
						.setOnComplete(
							() => {
								StartCoroutine(endFade());
							}
						);
                }
            );
	}

	IEnumerator endFade() {
	    isShowedSplash = true;
	    yield return new WaitForSeconds (0.2f);
		this.canvasSplash.SetActive(false);
	}

}
