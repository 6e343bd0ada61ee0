/*
 * Binds a slider to the saved BGM or SE volume. On enable the slider is loaded from the saved
 * value, and OnClick saves it back and has the sound manager apply it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOnOffButton : MonoBehaviour {

	public enum Type{
		BGM,
		SE
	}

	public Type type;
	public Slider slider;

	void OnEnable(){
		if (type == Type.SE) {
			slider.value = UserData.SEvolume;
		} else if (type == Type.BGM) {
			slider.value = UserData.BGMvolume;
		}
	}

	public void OnClick () {
		if (type == Type.SE) {
			UserData.SEvolume = slider.value;
		} else if (type == Type.BGM) {
			UserData.BGMvolume = slider.value;
		}

		Manager.Instance.soundManager ().changeVolume ();
	}
}
