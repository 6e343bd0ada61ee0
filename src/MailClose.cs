/*
 * Closes the mail popup. It counts up a fixed set of mail numbers, rebuilds the tab the entry came
 * from, shows the banner again and destroys the popup.
 */
using UnityEngine;

public class MailClose : MonoBehaviour {

	public GameObject obj;
	public bool isMail;

	public void OnClick(){
		Manager.Instance.soundManager().PlaySE ("close");
		UserData.countUpMailNo (15);
		UserData.countUpMailNo (12);
		UserData.countUpMailNo (7);
		UserData.countUpMailNo (3);
		UserData.countUpMailNo (1);

		// Mail 4 is counted up only when the selected character's training 2 is above level 1.
		if(1 < UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, 2)){
			UserData.countUpMailNo (4);
		}

		// MailValue sets isMail to match the opened entry.
		if (isMail) {
			GameObject.Find ("mailButton").GetComponent<MailMenuCreate> ().OnClick ();
		} else {
			GameObject.Find ("informaionButton").GetComponent<MailMenuCreate> ().OnClick ();
		}
		AdMobManager.Instance.ShowBunner ();

		Destroy (obj);
	}
}
