using UnityEngine;

/// <summary>
/// Guide box tied to one mail number: hidden before that mail is delivered, destroyed once the mail
/// counter has passed it.
/// </summary>
public class MissionNaviBox : MonoBehaviour {

	public int mailNo;
	public GameObject obj;

	void Update(){
		if (UserData.mailNo < mailNo) {
			obj.SetActive (false);
		} else if (mailNo < UserData.mailNo) {
			Destroy (obj);
		} else {
			obj.SetActive (true);
		}
	}
}
