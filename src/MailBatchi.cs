/*
 * Computes the number on a notification badge and hides the badge when the number is not positive.
 * Total adds unread information entries and unread delivered mails, Info and Mission each count
 * one of those parts, and Gacha shows the sum of the three ticket kinds. The count is redone on
 * enable and whenever another screen calls dispSetting after an entry changes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MailBatchi : MonoBehaviour {

	public Text batchCountText;
	public GameObject batchObj;
	public Type type = Type.Total;

	public enum Type{
		Total,
		Mission,
		Info,
		Gacha
	}

	void OnEnable(){
		dispSetting ();
	}

	public void dispSetting(){

		int readedCount = 0;
		int infoUnreadCount = 0;
		int totalCount = 0;

		if (type == Type.Info || type == Type.Total) {
			//インフォメーション
			List<informationTable.Row> infoTable = CSVManager.Instance.information.GetRowList ();
			foreach(informationTable.Row mData in infoTable){

				// An entry counts only once the flight count has reached its count column, it is
				// not flagged deleted, and its saved status is NotRead.
				if (int.Parse (mData.count) <= UserData.flightCount && mData.delete_flg != "1" && UserData.loadInfoStatus (mData.Info_id) == Consts.MailStatus.NotRead) {
					infoUnreadCount++;
				}
					
			}


			totalCount+=infoUnreadCount;
		}

		if (type == Type.Mission || type == Type.Total) {
			//メール
			List<mailTable.Row> mailTable = CSVManager.Instance.maildata.GetRowList();
			foreach (mailTable.Row mData in mailTable) {
				if (UserData.loadMailStatus (mData.mail_id) == Consts.MailStatus.Readed) {
					readedCount++;
				}
			}
			// Unread mails are the delivered count mailNo minus the mails saved as Readed. For
			// example, mailNo 5 with 3 read gives 2.
			totalCount+=UserData.mailNo - readedCount;
		}

		// Gacha replaces the total rather than adding to it.
		if (type == Type.Gacha) {
			totalCount = UserData.gachaTicket + UserData.gachaRareTicket + UserData.gachaSRareTicket;
		}

		if (0 < totalCount) {
			batchObj.SetActive (true);
			batchCountText.text = totalCount.ToString ();
		} else {
			batchObj.SetActive (false);
		}
	}
}
