/*
 * Closes the item popup: plays a sound, refreshes the status panel by calling its OnEnable
 * directly, and updates both MailBatchi badges before obj is destroyed.
 */
using UnityEngine;

public class ItemPopupClose : MonoBehaviour {

	public GameObject obj;
	public void OnClick()
	{
		Manager.Instance.soundManager().PlaySE("close");
		GameObject title = GameObject.Find ("UI_Title");
		title.transform.Find ("StatusPanel").GetComponent<ClipBoradDispController> ().OnEnable ();
		GameObject.Find ("TotalBachi").GetComponent<MailBatchi> ().dispSetting ();
		GameObject.Find ("GachaBachi").GetComponent<MailBatchi> ().dispSetting ();
		
		Destroy (obj);
	}
}
