/*
 * Plays sound effects on a single AudioSource, loading clips by resource name; each new effect
 * replaces the one playing.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 効果音の再生。SEConst のリソース名のクリップを SE 用の AudioSource で鳴らす。
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundControl : SingletonMonoBehaviour<SoundControl> {

	private AudioSource seSource;

	void Awake () {
		// playSE and StopSE need Awake to have run first, as only it sets seSource.
		seSource = GetComponent<AudioSource> ();
	}

	public void playSE (string name, bool loop = false) {
		seSource.clip = Resources.Load<AudioClip> (name);
		seSource.loop = loop;
		seSource.Play ();
	}

	public void StopSE () {
		seSource.Stop ();
	}

	// delay 秒後に再生
	public IEnumerator playDelayedSE (string name, float delay) {
		yield return new WaitForSeconds (delay);
		playSE (name);
	}
}
