/*
 * Asks for iOS notification permission, then creates one TrainingButton under this object for each
 * menu entry.
 */
using UnityEngine;

public class TrainingMenuCreate : MonoBehaviour
{
	
	public GameObject menuObj;
	

	void Start ()
	{

		ISN_Singleton<IOSNotificationController>.Instance.RequestNotificationPermissions();

		foreach (var data in Manager.Instance.menuDatas) {
			GameObject newMenu = (GameObject)Instantiate (menuObj, Vector3.zero, Quaternion.identity);
			newMenu.transform.SetParent (this.transform);
			newMenu.transform.localScale = Vector3.one;
			// menuData is set before dispSetting because dispSetting reads it.
			newMenu.GetComponent<TrainingButton> ().menuData = data;
			newMenu.GetComponent<TrainingButton> ().dispSetting ();
		}
	}
}
