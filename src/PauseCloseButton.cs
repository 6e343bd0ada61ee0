/*
 * Closes the pause popup: plays the close sound, restores Time.timeScale to 1 and destroys the
 * popup object.
 */
using UnityEngine;

public class PauseCloseButton : MonoBehaviour {

	public GameObject destroyObj;

	public void OnClick(){
		SoundManager.Instance.PlaySE ("close");
		Time.timeScale = 1;
		Destroy (this.destroyObj);
	}


}
