/*
 * Plays a sequence of sprites on a UI Image from a coroutine, waiting a per-frame interval before
 * each one. It either repeats or ends and raises a finish callback, which can also destroy the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimation : MonoBehaviour {

    bool isInited = false;

    public Sprite[] clip;
    /// <summary>
    /// Indexed in step with clip, so it needs at least clip.Length entries; intervals[i] is the
    /// wait before clip[i] appears.
    /// </summary>
    public float[] intervals;
    public float interval;
    public bool isLoop;

    public bool destroyOnFinished;
    public OnFinished onFinished;

    public delegate void OnFinished();

    [SerializeField] private Image animTargetImage;
    private int currentClip;
    // Use this for initialization
    void Awake() {
        if (destroyOnFinished) {
            // Subscribed in Awake, so destroyOnFinished must already be set, for example in the
            // Inspector.
            onFinished += delegate { Destroy(gameObject); };
        }
    }

    void Start ()
    {

    }

    public IEnumerator StartAnimation() {
        if (isInited == false) {
            isInited = true;
        }

        currentClip = 0;
        while (true) {
            if (currentClip < clip.Length) { yield return new WaitForSeconds(intervals[currentClip]); }

            // When looping, the index wraps to 0 here without a wait, so frame 0 follows the last
            // frame at once.
            if (currentClip >= clip.Length) {
                if (isLoop) { currentClip = 0; }
                else { break; }
            }

            animTargetImage.sprite = clip[currentClip];
            animTargetImage.SetNativeSize();
            ++currentClip;
        }

        // Reached only when isLoop is false.
        if(onFinished != null) { onFinished(); }
    }

    /// <summary>
    /// Only waits f_time seconds, then one more frame, and changes no state.
    /// </summary>
    public IEnumerator resetMain(float f_time)
    {
        yield return new WaitForSeconds(f_time);

        yield return null;
    }
}
