/*
 * Wraps the attached AudioSource so that a clip is queued with Load, then started or stopped
 * either at once or with volume fades driven from Update. Load only records the clip, target
 * volume, loop flag and fade settings. Play and Stop act on these, and Update then moves the
 * volume each frame through UpdateLowlight and UpdateFade. While a lowlight state is active,
 * fading is paused. Init runs from Awake and on a normal stop; it clears the queued clip and
 * states and silences the source.
 */
using UnityEngine;
// AudioSourceの音量を制御する
[RequireComponent (typeof(AudioSource))]
public class CustomAudioSource : MonoBehaviour {
	private AudioSource audioSource;
	//イベント管理
	public enum ExecuteType{
		Nomal,
		Fade
	}
	/// <summary>
	/// When this is Nomal, Update skips UpdateFade, so only fade-started Play or Stop calls change
	/// the volume over time.
	/// </summary>
	private ExecuteType executeType;

	//フェードイン、フェードアウトのステータス管理
	public enum FadeState{
		None,
		FadingOut,
		FadingIn
	}
	private FadeState fadeState;

	public enum LowlightState{
		None,//普通
		LowlightOut,//ローライトからアウト
		LowlightIn//イン
	}
	private LowlightState lowlightState;

	// How fast does the fade happen?
	private float fadeSpeed =1.0f;
	// When is the volume 'off'?
	// When to jump to the next setting.
	private float fadeOutThreshold = 0.1f;
	//小さくなりすぎ攻撃を無効化
	private float lowlightThreshold = 0.2f;

	//低速音をフェードさせる速度
	private float lowlightFadeSpeed = 1.0f;
	//次のクリップ
	private AudioClip nextClip;
	private bool nextClipLoop = false;
	/// <summary>
	/// Target level that both a fade-in and a lowlight recovery climb back to.
	/// </summary>
	private float nextClipVolume;
	//AudioClipプロパティ
	public AudioClip Clip {
		get {
			return audioSource.clip;
		}
	}
	//再生中かどうか
	public bool IsPlaying{
		get {
			return audioSource.isPlaying;
		}
	}
	//ループするか
	public bool Loop{
		get {
			return audioSource.loop;
		}
	}

	//音量
	public float Volume{
		get {
			return audioSource.volume;
		}
	}
	//クリップをロード
	public void Load (AudioClip clip, float volume = 1f, bool loop = true, float fadeSpeed = 1.0f, float fadeOutThreshold = 0.1f) {
		if (audioSource == null) {
			return;
		}

		//違うオーディオクリップだったら次のクリップを更新
		if (clip != null && clip != audioSource.clip)
			this.nextClip = clip;

		// These settings are replaced even when the clip is null or already assigned, in which
		// case the earlier nextClip stays as it was.
		nextClipVolume = volume;
		nextClipLoop = loop;

		this.fadeSpeed = fadeSpeed;
		this.fadeOutThreshold =fadeOutThreshold;
	}


	//クリップを再生
	public void Play (ExecuteType executeType = ExecuteType.Nomal) {
		if (audioSource == null) {
			return;
		}

		//同じクリップなら再生しない
		if (audioSource.isPlaying && nextClip == audioSource.clip) {
			// Repeating Play for the clip already playing neither restarts it nor resets its
			// volume.
			return;
		}

		this.executeType = executeType;

		// With Fade, a playing source first fades down and UpdateFade then switches clips; an idle
		// source switches at once and fades up from its current volume.
		switch (this.executeType) {
			//普通に再生
			case ExecuteType.Nomal:
				NomalToNextClip ();
				break;
				//フェードで再生
			case ExecuteType.Fade:
				// Setup the fade state
				if (IsPlaying) {
					// fade out.
					fadeState = FadeState.FadingOut;
				} else {
					// Otherwise we want to fade back in.
					//次のクリップに切り替えて再生
					FadeToNextClip ();
				}
				break;
			default:
				break;
		}
	}

	//クリップを停止
	public void Stop (ExecuteType executeType = ExecuteType.Nomal) {

		if (audioSource == null) {
			return;
		}

		this.executeType = executeType;

		switch (this.executeType) {
		case ExecuteType.Nomal:
			
			Init ();
			break;
		case ExecuteType.Fade:
			// フェードイン･フェードアウトタイプのイベント再生専用。
			// 停止処理で次のクリップの読み込みをしない
			nextClip = null;

			// まだ再生前なら再生開始。
			if (!audioSource.isPlaying) {
				// Update ignores a stopped source, so it must play for the fade-out to run; that
				// fade ends in FadeToNextClip, which finds nextClip null and calls Init.
				audioSource.Play ();
			}

			// フェードアウト。
			fadeState = FadeState.FadingOut;
			break;
		default:
			break;
		}
	}

	public void LowlightIn (float lowlightThreshold = 0.2f, float lowlightFadeSpeed = 1.0f) {

		this.lowlightFadeSpeed = lowlightFadeSpeed;
		this.lowlightThreshold =lowlightThreshold;

		// Volume falls to lowlightThreshold and holds there, because UpdateLowlight keeps
		// returning true until LowlightOut is called.
		lowlightState = LowlightState.LowlightIn;
	}

	public void LowlightOut (){
		lowlightState = LowlightState.LowlightOut;
	}

	public void Pause () {

		if (audioSource == null) {
			return;
		}
		
		audioSource.Pause ();
	}

	private void Awake () {
		audioSource = GetComponent<AudioSource> ();
		Init ();
	}

	private void Init () {
		lowlightState = LowlightState.None;
		nextClip = null;
		fadeState = FadeState.None;
		audioSource.clip = null;
		audioSource.volume = 0.0f;
		audioSource.Stop ();
	}

	//次のクリップに切り替えて再生
	private void FadeToNextClip () {
		if (nextClip == null) {
			//クリップを読み込んでいない時は何もしないで停止
			Init ();
			return;
		}

		//フェードイン状態で切り替え
		fadeState = FadeState.FadingIn;
		// Volume is left as it is, so after a fade-out the new clip starts near fadeOutThreshold;
		// with fadeSpeed 1, threshold 0.1 and target 1, that is about 0.9 s down and 0.9 s up.
		audioSource.clip = nextClip;
		audioSource.loop = nextClipLoop;
		audioSource.Play ();
	}

	//普通に切り替えて再生
	private void NomalToNextClip () {
		if (nextClip == null) {
			//クリップを読み込んでいない時は何もしないで停止
			Init ();
			return;
		}

		//フェードなしで切り替え
		fadeState = FadeState.None;

		//再生
		audioSource.clip = nextClip;
		audioSource.loop = nextClipLoop;
		audioSource.volume = nextClipVolume;
		audioSource.Play ();
	}

	void Update () {
		if (!audioSource.isPlaying) {
			return;
		}

		//ローライトなら
		if (UpdateLowlight ()) {
			// A fade in progress resumes only after LowlightOut has brought the volume back and
			// reset the state to None.
			return;
		}

		if (executeType == ExecuteType.Nomal) {
			return;
		}

		UpdateFade ();
	}

	//ローライトがアクティブ？
	bool UpdateLowlight () {
		if (lowlightState == LowlightState.None) {
			return false;
		}

		if (lowlightState == LowlightState.LowlightIn) {
			//ローライトイン
			if (audioSource.volume > lowlightThreshold) {
				audioSource.volume -= lowlightFadeSpeed * Time.deltaTime;
			}
		} else if (lowlightState == LowlightState.LowlightOut) {
			//ローライトアウト
			if (audioSource.volume < nextClipVolume) {
				audioSource.volume += lowlightFadeSpeed * Time.deltaTime;
			} else {
				//ローライト終了
				lowlightState = LowlightState.None;
			}
		}
		//上書き禁止状態
		return true;
	}

	void UpdateFade () {
		// Fading out?
		if (fadeState == FadeState.FadingOut) {
			// Fading out stops at the threshold rather than at zero, so the clip switch happens
			// while the old clip still plays at that low level.
			if (audioSource.volume > fadeOutThreshold) {
				// まだボリュームが下がる。
				audioSource.volume -= fadeSpeed * Time.deltaTime;
			} else {
				// もうボリュームが下がらなくなったので次のオーディオクリップに切り替える。
				FadeToNextClip ();
			}
		} else if (fadeState == FadeState.FadingIn) {
			// フェードインなら音量を上げる。
			if (audioSource.volume < nextClipVolume) {
				audioSource.volume += fadeSpeed * Time.deltaTime;
			} else {
				// フェードイン終了。
				fadeState = FadeState.None;
			}
		}
	}
}
