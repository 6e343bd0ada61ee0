using UnityEngine;

/// <summary>
/// Guide box tied to one mail number: destroyed before that mail is delivered, hidden once the mail
/// counter has passed it.
/// </summary>
public class MissionNaviBox : MonoBehaviour {

	public int mailNo;
	public GameObject obj;

	void Update(){
		if (UserData.mailNo < mailNo) {
			Destroy (obj);
		} else if (mailNo < UserData.mailNo) {
			obj.SetActive (false);
		} else {
			obj.SetActive (true);
		}
	}
}
