/*
 * On offClick, sets the sky color to gray at 80/255 per channel and dims the Directional light to
 * an intensity of 0.1.
 */
using UnityEngine;

public class Off : MonoBehaviour {

	public void offClick () {
		Manager.Instance.flyingAreaSetting ().skyColorChange(new Color (80f / 255,80f / 255, 80f / 255), 0, 0);
		GameObject.Find ("Directional light").GetComponent<Light>().intensity = 0.1f;
	}
}
