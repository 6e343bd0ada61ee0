/*
 * Builds the rows of one mail screen tab, newest first. Only the mail tab builds itself on Start.
 * Either tab rebuilds when clicked or when MailClose calls OnClick.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MailMenuCreate : MonoBehaviour {

	public bool isMail = true;

	public GameObject menuObj;
	public Transform content;

	public Image image;
	public Image image2;
	
	public Sprite enable;
	public Sprite disable;

	void Start(){
		if (isMail) {
			OnClick ();
		}
	}



	public void OnClick(){
		image.sprite = enable;
		image2.sprite = disable;

		// Old rows are destroyed before new ones are created, so the list never shows both.
		foreach(Transform t in content){
			Destroy (t.gameObject);
		}


		if (isMail) {
			List<mailTable.Row> maildatas = CSVManager.Instance.maildata.GetRowList ();
			// Delivered mails are the first mailNo table rows. With mailNo 3, rows 2, 1 and 0 are
			// shown in that order, so mailNo must not exceed the row count.
			for (int i = UserData.mailNo; 0 < i; i--) {	

				GameObject newObj = Tools.Instance.createObject (menuObj, content);
				newObj.GetComponent<MailButton> ().dispSetting (maildatas [i-1]);

			}
		} else {
			List<informationTable.Row> infotable = CSVManager.Instance.information.GetRowList ();
			List<informationTable.Row> selectTable = new List<informationTable.Row> ();


			foreach (informationTable.Row row in infotable) {
				if (row.delete_flg != "1" && int.Parse (row.count) <= UserData.flightCount) {
					selectTable.Add (row);
				}


			}

			// The filtered list is walked backwards, so later table rows appear on top.
			for (int i = selectTable.Count - 1; 0 <= i; i--) {
				GameObject newObj = Tools.Instance.createObject (menuObj, content);
				newObj.GetComponent<MailButton> ().dispSetting (selectTable [i]);
			}




		
		}
	}


}
