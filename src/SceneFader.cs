/*
 * Fades a black full-screen Image in by tweening its alpha with LeanTween, then loads the named
 * scene when the tween completes. setFadeTarget must assign fadetarget before any fade method
 * runs. The text variant, once black, fades white text in, waits in a coroutine, fades it out,
 * then loads; FadeOutIn darkens and lightens again without loading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneFader : SingletonMonoBehaviour<SceneFader> {
    private GameObject fadetarget;

    void Awake() {
        // Keeps only the object that Instance returns; a duplicate destroys just this component,
        // and its GameObject stays alive.
        if (this != SceneFader.Instance) {
            Destroy(this);
            return;
        }
    }

    public void setFadeTarget(GameObject obj){
        fadetarget = obj;
    }

    public void FadeOutToScene(string scene, float time = 1f){
        fadetarget.SetActive(true);
        LeanTween.value(0f, 1f, time)
                 .setOnUpdate((float val) =>
            {
                fadetarget.GetComponent<Image>().color = new Color(0f, 0f, 0f, val);
            }).setOnComplete(()=>{
                SceneManager.LoadScene(scene);
            });
        // Runs as soon as the tween starts, not after the scene loads.
        Loom.Current.clear();
    }

    public void FadeOutWithText(GameObject objText, string scene, float time = 1f)
    {
        fadetarget.SetActive(true);
        LeanTween.value(0f, 1f, time)
            .setOnUpdate((float val) =>
            {
                fadetarget.GetComponent<Image>().color = new Color(0f, 0f, 0f, val);
            }).setOnComplete(() => {
                LeanTween.value(0f, 1f, 0.2f)
                         .setOnUpdate((float val) =>
                         {
                             objText.GetComponent<Text>().color = new Color(1f,1f,1f, val);
                         });
                StartCoroutine(subFadeOutWithText(objText, scene));
            });
    }

    private IEnumerator subFadeOutWithText(GameObject objText, string scene)
    {
        // Counted from when the screen turns black: the text fades in over 0.2 s during this 3 s
        // wait, then fades out over 0.3 s, so the load comes about 3.3 s later.
        yield return new WaitForSeconds(3f);
        LeanTween.value(1f, 0f, 0.3f)
                 .setOnUpdate((float val) =>
                 {
                     objText.GetComponent<Text>().color = new Color(1f, 1f, 1f, val);
                 }).setOnComplete(() =>
                 {
                SceneManager.LoadScene(scene);
                 });
    }

    public void FadeOutIn()
    {
        fadetarget.SetActive(true);
        LeanTween.value(0f, 1f, 1f)
            .setOnUpdate((float val) =>
            {
                fadetarget.GetComponent<Image>().color = new Color(0f, 0f, 0f, val);
            }).setOnComplete(() => {
                // Leaves fadetarget active at alpha 0.
                LeanTween.value(1f, 0f, 1f)
                         .setOnUpdate((float val) =>
                         {
                             fadetarget.GetComponent<Image>().color = new Color(0f, 0f, 0f, val);
                         });
            });
    }

}
