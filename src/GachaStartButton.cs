/*
 * Drives one gacha start button of a given Type. dispSet sets the label, the background and
 * enableGacha from the matching ticket count. OnClick spends a ticket, or for Normal falls back to
 * coin, and then gacha starts the lever through GachaButton.OnClick and refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaStartButton : MonoBehaviour {
	
	public Animator anime;
	public GameObject fukidashi;
	
	public CreateGachaCoin createGachaCoin;
	
	public Text text;
	public Type type;
	public bool enableGacha;

	public GachaButton lever;

	/// <summary>
	/// The int values 0, 1 and 2 of these members are passed to GachaButton, which compares them
	/// against Rare and SRare.
	/// </summary>
	public enum Type
	{
        Nomal,
		Rare,
		SRare,
	}
	
	
	public int gachaPrice = 1000;//ガチャ回す際の値段
	
	public void Awake(){
		dispSet ();
	}
	
	public void dispSet(){
		
		
		Image back = GetComponent<Image>();
		
		if (type == Type.Nomal) {
			if(0 < UserData.gachaTicket){
				back.color = Color.white;
				text.text =  "ノーマルガチャ\n<color=#ffff00ff>"+UserData.gachaTicket.ToString()+ "枚チケット所持</color>";
			}else{
				text.text =  "ノーマルガチャ\n1回1000G";
			}
			// Normal stays enabled even with no ticket, because it can also be paid with coin.
			enableGacha = true;
		} else if (type == Type.Rare) {

			if(0 < UserData.gachaRareTicket){
				back.color = Color.white;
				text.text =  "R以上確定ガチャ\n<color=#ffff00ff>"+UserData.gachaRareTicket.ToString()+ "枚チケット所持</color>";
				enableGacha = true;
			}else{
				// A gray background marks a button that cannot be used.
				back.color = new Color(130f/255f,130f/255f,130f/255f);
				text.text =  "R以上確定ガチャ\nチケット持ってないよ";
				enableGacha = false;
			}
		} else if (type == Type.SRare) {
			
			if(0 < UserData.gachaSRareTicket){
				back.color = Color.white;
				text.text =  "SR以上確定ガチャ\n<color=#ffff00ff>"+UserData.gachaSRareTicket.ToString()+ "枚チケット所持</color>";
				enableGacha = true;
			}else{
				back.color = new Color(130f/255f,130f/255f,130f/255f);
				text.text =  "SR以上確定ガチャ\nチケット持ってないよ";
				enableGacha = false;
			}
		}
		
	}
	
	public void OnClick()
	{
		// Skipped while a draw is running, so a second click cannot spend twice.
		if (enableGacha && !lever.nowGacha) {
			if (type == Type.Nomal) { 

				// Tickets are spent before coin.
				if(0 < UserData.gachaTicket){

					UserData.gachaTicket--;
					gacha(type);

				} else if(gachaPrice <= UserData.coin){ 

					UserData.coin -= gachaPrice;
					gacha(type);

				} else{ //ガチャ不可能

					// With too little gold, the store build opens the coin shop and Amazon shows a
					// message.
					if(Manager.Instance.appType == Manager.AppType.iOS_Android){
						
						Manager.Instance.stageManager().createPopup("addCoin");
						return;
						
					}else if(Manager.Instance.appType == Manager.AppType.Amazon){
						
						Manager.Instance.stageManager().createMessagePopup("ゴールドないよ","飛んでゴールドを貯めてね","あいよ");
						return;
						
					}

				}
			}else if (type == Type.Rare) {
				// Rare and SRare decrement with no further check, relying on enableGacha, which
				// dispSet sets from the ticket count.
				UserData.gachaRareTicket--;
				gacha(type);
			} else if (type == Type.SRare) {
				UserData.gachaSRareTicket--;
				gacha(type);
			}
		}
	}

	private void gacha(Type type)
	{
		anime.SetTrigger("wait");
		fukidashi.SetActive(false);
		createGachaCoin.limitFlg = false;

		lever.OnClick ((int)type);

		// Refreshes the label so the new ticket count shows, and the button is disabled once its
		// last ticket is used.
		dispSet ();
	}

}
