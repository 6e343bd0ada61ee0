/*
 * Fills the mail popup with the title and body of one entry. If the entry was unread, it grants
 * the reward and saves the entry as read, so each reward is paid once. It also tells the popup's
 * MailClose which tab to rebuild on closing, and shows a link button when the entry has one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailValue : MonoBehaviour {

	public Text title;
	public Text value;
	public Text reward;
	public Image itemTypeImage;
	public Sprite coinSprite;
	public Sprite nomalSprite;
	public Sprite rSprite;
	public Sprite srSprite;

	public Text text2;

	mailTable.Row mailData;
	public GameObject rewardObj;

	public MailClose mailClose;
	public GameObject buttonObj;

	public void dispSetting(informationTable.Row mailData, bool readed){
		title.text = mailData.title;
		value.text = Tools.Instance.brReplese (mailData.value);
		// With this set, closing the popup rebuilds the information tab instead of the mail tab.
		mailClose.isMail = false;

		// An entry with an empty url hides the link button.
		if (mailData.url != string.Empty) {
			buttonObj.SetActive (true);
			buttonObj.GetComponent<OpenURL> ().url = mailData.url;
			buttonObj.transform.GetChild (0).GetComponent<Text> ().text = mailData.url_title;
		} else {
			buttonObj.SetActive (false);
		}
	

		// The reward panel shows only for unread entries, matching the grant below.
		rewardObj.SetActive (!readed);

		if (!readed) {
			Manager.Instance.soundManager ().PlaySE ("coin_get");
			reward.text = mailData.reward;
			// The item column holds the enum value as decimal text, and the reward column is
			// parsed as an integer amount. An item value matching none of the four types still
			// plays the sound, but grants nothing and is still saved as read.
			if (mailData.item == ((int)Consts.AchievmentItemType.Coin).ToString ()) {
				itemTypeImage.sprite = coinSprite;
				UserData.coin += int.Parse (mailData.reward); 
			} else if (mailData.item == ((int)Consts.AchievmentItemType.GachaNomal).ToString ()) {
				itemTypeImage.sprite = nomalSprite;
				UserData.gachaTicket += int.Parse (mailData.reward); 
			} else if (mailData.item == ((int)Consts.AchievmentItemType.GachaRare).ToString ()) {
				itemTypeImage.sprite = rSprite;
				UserData.gachaRareTicket += int.Parse (mailData.reward); 
			} else if (mailData.item == ((int)Consts.AchievmentItemType.GachaSRare).ToString ()) {
				itemTypeImage.sprite = srSprite;
				UserData.gachaSRareTicket += int.Parse (mailData.reward); 
			}

			// The status is saved after the grant, so reopening the entry finds it Readed and
			// skips this block.
			UserData.saveInfoStatus (mailData.Info_id, Consts.MailStatus.Readed);
		}
	}

	public void dispSetting(mailTable.Row mailData, bool readed){
		title.text = mailData.title;
		value.text = Tools.Instance.brReplese (mailData.value);
		mailClose.isMail = true;

		rewardObj.SetActive (!readed);

		// Only mail "13" gets the button, and it points to the Android store page.
		if (mailData.mail_id == "13") {
			buttonObj.SetActive (true);
			buttonObj.GetComponent<OpenURL> ().url = Manager.Instance.storeUrlAndroid;
			buttonObj.transform.GetChild (0).GetComponent<Text> ().text = "レビューしに行く!!";
		} else {
			buttonObj.SetActive (false);
		}



		if (!readed) {
			Manager.Instance.soundManager ().PlaySE ("coin_get");
			reward.text = mailData.reward;
			if (mailData.item == ((int)Consts.AchievmentItemType.Coin).ToString ()) {
				itemTypeImage.sprite = coinSprite;
				UserData.coin += int.Parse (mailData.reward); 
			} else if (mailData.item == ((int)Consts.AchievmentItemType.GachaNomal).ToString ()) {
				itemTypeImage.sprite = nomalSprite;
				UserData.gachaTicket += int.Parse (mailData.reward); 
			} else if (mailData.item == ((int)Consts.AchievmentItemType.GachaRare).ToString ()) {
				itemTypeImage.sprite = rSprite;
				UserData.gachaRareTicket += int.Parse (mailData.reward); 
			} else if (mailData.item == ((int)Consts.AchievmentItemType.GachaSRare).ToString ()) {
				itemTypeImage.sprite = srSprite;
				UserData.gachaSRareTicket += int.Parse (mailData.reward); 
			}

			// Same as the information case: this is saved last, so the grant above runs once per
			// mail.
			UserData.saveMailStatus (mailData.mail_id, Consts.MailStatus.Readed);
		}
	}




}
