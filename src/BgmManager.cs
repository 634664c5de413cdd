using UnityEngine;

/// <summary>
/// BGM の再生管理。
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class BgmManager : SingletonMonoBehaviour<BgmManager> {

	// フェードせずにすぐ止める
	public void StopImmediately () {
		GetComponent<AudioSource> ().Stop ();
	}
}
