/*
 * Draws one row of the mail list from either an information row or a mail row, and gives unread
 * entries a prefixed yellow title. Clicking opens the mail popup and hands it the row and its read
 * state, so the popup can grant the reward and save the entry as read. It then recounts the four
 * badges and hides the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailButton : MonoBehaviour {

	public Text title;
	public Image mailType;
	public Sprite mainImage;
	public Sprite subImage;

	mailTable.Row mailData;
	informationTable.Row infoData;
	bool readed;

	/// <summary>
	/// Chooses which stored row OnClick passes on. Each dispSetting overload sets it.
	/// </summary>
	bool isMail = true;

	public void dispSetting(informationTable.Row mailData){
		isMail = false;

		infoData = mailData;
		if (UserData.loadInfoStatus (mailData.Info_id) == Consts.MailStatus.NotRead) {
			title.text = "【未読】" + mailData.title;
			title.color = Tools.Instance.getColor (246, 255, 0);
			readed = false;
		} else {
			title.text = mailData.title;
			title.color = Color.white;
			readed = true;
		}

		mailType.sprite = subImage;
	}

	public void dispSetting(mailTable.Row mailData){
		isMail = true;

		this.mailData = mailData;
		if (UserData.loadMailStatus(mailData.mail_id) == Consts.MailStatus.NotRead) {
			title.text = "【未読】" + mailData.title;
			title.color = Tools.Instance.getColor (246, 255, 0);
			readed = false;
		} else {
			title.text = mailData.title;
			title.color = Color.white;
			readed = true;
		}

		mailType.sprite = mainImage;
	}

	public void OnClick(){
		Manager.Instance.soundManager ().PlaySE ("click");
		GameObject mailObj =  StageManager.Instance.createPopup ("mail");

		if (isMail) {
			// readed is the state captured when the row was drawn, so the popup grants a reward
			// only if the row was unread at that moment.
			mailObj.GetComponent<MailValue> ().dispSetting (mailData, readed);
		} else {
			mailObj.GetComponent<MailValue> ().dispSetting (infoData, readed);
		}


		// These run after the popup has saved the read status, so the recount already leaves this
		// entry out.
		GameObject.Find("TotalBachi").GetComponent<MailBatchi>().dispSetting();
		GameObject.Find("MissionBachi").GetComponent<MailBatchi>().dispSetting();
		GameObject.Find("InformationBachi").GetComponent<MailBatchi>().dispSetting();
		GameObject.Find("GachaBachi").GetComponent<MailBatchi>().dispSetting();

		AdMobManager.Instance.hideBunner ();
	}


}
