/*
 * Plays music and sound effects through two AudioSources that it adds to its own object in Awake.
 * Clips are loaded by name from Resources Sound/BGM and Sound/SE. Volumes are read from UserData
 * each time something plays or changeVolume is called.
 */
using UnityEngine;

//BGMとSEを鳴らすスクリプト（Managerオブジェクトに付ける）
public class SoundManager : MonoBehaviour {

	protected static SoundManager instance;
	public static SoundManager Instance {
		get {
			if (instance == null) {
				// The instance is found once and cached; if none exists, the error is logged, null
				// is returned, and the search runs again on the next access.
				instance = (SoundManager)FindObjectOfType (typeof(SoundManager));

				if (instance == null) {
					Debug.LogError ("SoundManager Instance Error");
				}
			}

			return instance;
		}
	}

	AudioSource bgmSource;
	AudioSource seSource;

	void Awake () {
		bgmSource = gameObject.AddComponent<AudioSource> ();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource> ();
	}

	//BGMをループ再生
	public void PlayBGM (string name) {
		bgmSource.clip = Resources.Load<AudioClip> ("Sound/BGM/" + name);
		bgmSource.volume = UserData.BGMvolume;
		bgmSource.Play ();
	}

	public void StopBGM () {
		bgmSource.Stop ();
	}

	//SEを一回再生
	public void PlaySE (string name) {
		seSource.volume = UserData.SEvolume;
		seSource.PlayOneShot (Resources.Load<AudioClip> ("Sound/SE/" + name));
	}

	//保存した音量を反映
	public void changeVolume () {
		bgmSource.volume = UserData.BGMvolume;
		seSource.volume = UserData.SEvolume;
	}

	//動画リワード再生中はBGMを一時停止
	public void moveRewardTempStop () {
		bgmSource.Pause ();
	}

	public void moveRewardTempPlay () {
		bgmSource.UnPause ();
	}
}
