/*
 * Builds the selected character's status screen each time the object is enabled. It looks up the
 * character's base data and saved record, adds training bonuses and then equipment bonuses to each
 * stat, and stores the combined result in Manager.Instance.nowSelectCharacterData. It then fills
 * the stat bars and record texts and hides the equipment-slot locks that are open. The UI is found
 * by path under both this transform and its parent. First throws if no character data has the
 * selected id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class ClipBoradDispController : MonoBehaviour
{
		private int selectCharacter;
		
		private GameObject CharacterPic;
		private GameObject Name;
		
		private GameObject NextChar;
		private GameObject BackChar;

		public void OnEnable()
		{
				this.selectCharacter = UserData.selectCharNo;
				this.Name = transform.parent.Find ("CharNameRibbon/Text").gameObject;
			
				this.NextChar = transform.parent.Find ("CharNameRibbon/NextChar").gameObject;
				this.BackChar = transform.parent.Find ("CharNameRibbon/BackChar").gameObject;
			
				//キャラクターデーターの値をセットする
				List<CharacterData> characterList = Manager.Instance.CharacterDataSetting ().characterDatas;
				// This call must come after NextChar and BackChar are found, because fingerSetting
				// toggles them.
				fingerSetting(characterList.Count);
				//選択したボールのIDからボールデーターを取得
				CharacterData charData = characterList.First (bean => bean.id == this.selectCharacter);
		
				// The saved record is loaded separately from the base data, and below it supplies
				// the training lookups and the best records.
				CharacterData userCharData = UserData.loadCharacterUserData(this.selectCharacter);
				Name.GetComponent<Text>().text = charData.name;
		
				// An id of 0 marks a character with no saved record, so a record holding only the
				// selected id is saved.
				if(userCharData.id == 0){
						UserData.saveCharacterUserData(new CharacterData(){
								id = this.selectCharacter
						});
				}
		
				//トレーニングによるステ
				int strangs = charData.strangs + UserData.loadTrainingLv(userCharData.id, 1) * Consts.TRAINING_BASE_PARAM_STRANGS;
				// Each stat is base plus training level times a per-stat constant. The category
				// numbers are 1 strangs, 2 candle, 3 speed, 4 stamina, 5 controll and 6 attack, so
				// stamina reads 4 and speed reads 3. For example, base 20 with level 3 and a
				// constant of 5 gives 35.
				int candle = charData.candle + UserData.loadTrainingLv(userCharData.id, 2) * Consts.TRAINING_BASE_PARAM_CANDLE;
				int stamina = charData.stamina + UserData.loadTrainingLv(userCharData.id, 4) * Consts.TRAINING_BASE_PARAM_STAMINA;
				int speed = charData.speed + UserData.loadTrainingLv(userCharData.id, 3) * Consts.TRAINING_BASE_PARAM_SPEED;
				int controll = charData.controll + UserData.loadTrainingLv(userCharData.id, 5) * Consts.TRAINING_BASE_PARAM_CONTROLL;
				int attack = charData.attack + UserData.loadTrainingLv(userCharData.id, 6) * Consts.TRAINING_BASE_PARAM_ATTACK;
				//最大ステージで設定
				CharacterData userData = new CharacterData();
				// The stored data adds the equipment bonus on top of the trained stats and copies
				// the best distance and height from the saved record.
				userData.id = UserData.selectCharNo;
				userData.strangs = strangs + UserData.loadEquipmentItemParam(Consts.ParamCategory.Strangs);
				userData.candle = candle + UserData.loadEquipmentItemParam(Consts.ParamCategory.Candle);
				userData.stamina = stamina + UserData.loadEquipmentItemParam(Consts.ParamCategory.Stamina);
				userData.speed = speed + UserData.loadEquipmentItemParam(Consts.ParamCategory.Speed);
				userData.controll = controll + UserData.loadEquipmentItemParam(Consts.ParamCategory.Controll);
				userData.attack = attack + UserData.loadEquipmentItemParam(Consts.ParamCategory.Attack);
				userData.best_distance = userCharData.best_distance;
				userData.best_height = userCharData.best_height;

				// Shared state: other components read the chosen character from here, for example
				// its id for reward amounts.
				Manager.Instance.nowSelectCharacterData = userData;
		
				// The value bars show trained stats without equipment. Candle and attack scale
				// against 500 and the rest against 100, so strangs 35 fills 0.35 and candle 250
				// fills 0.5.
				transform.Find ("Strangs/value").GetComponent<Image> ().fillAmount = strangs / 100f;
				transform.Find ("Candle/value").GetComponent<Image> ().fillAmount = candle / 500f;
				transform.Find ("Stamina/value").GetComponent<Image> ().fillAmount = stamina / 100f;
				transform.Find ("Speed/value").GetComponent<Image> ().fillAmount = speed / 100f;
				transform.Find ("Controll/value").GetComponent<Image> ().fillAmount = controll / 100f;
				transform.Find ("Attack/value").GetComponent<Image> ().fillAmount = attack / 500f;
		
				//装備補正設定
				transform.Find ("Strangs/ItemValue").GetComponent<Image> ().fillAmount = (strangs + UserData.loadEquipmentItemParam(Consts.ParamCategory.Strangs)) / 100f;
				// The ItemValue bars add the equipment bonus, so the gap between the two fills is
				// the equipment share.
				transform.Find ("Candle/ItemValue").GetComponent<Image> ().fillAmount = (candle + UserData.loadEquipmentItemParam(Consts.ParamCategory.Candle)) / 500f;
				transform.Find ("Stamina/ItemValue").GetComponent<Image> ().fillAmount = (stamina + UserData.loadEquipmentItemParam(Consts.ParamCategory.Stamina)) / 100f;
				transform.Find ("Speed/ItemValue").GetComponent<Image> ().fillAmount = (speed + UserData.loadEquipmentItemParam(Consts.ParamCategory.Speed)) / 100f;
				transform.Find ("Controll/ItemValue").GetComponent<Image> ().fillAmount = (controll + UserData.loadEquipmentItemParam(Consts.ParamCategory.Controll)) / 100f;
				transform.Find ("Attack/ItemValue").GetComponent<Image> ().fillAmount = (attack + UserData.loadEquipmentItemParam(Consts.ParamCategory.Attack)) / 500f;
		
				//記録の表示
				transform.parent.Find ("Record/MaxDistanse").GetComponent<Text> ().text = userCharData.best_distance.ToString ();
				transform.parent.Find ("Record/MaxHight").GetComponent<Text> ().text = userCharData.best_height.ToString ();
		//装備によるアンロック表示非表示をセットする
				if (UserData.unlockEquipmentCheck (2)) {
						// Locks are only ever hidden here, never re-shown, so a hidden lock stays
						// hidden on later enables.
						transform.parent.Find ("ItemBox2/lock").gameObject.SetActive (false);
				}
				if (UserData.unlockEquipmentCheck (3)) {
						transform.parent.Find ("ItemBox3/lock").gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Chooses the arrows by position, with ids running from 1 to listSize. Id 1 shows only
		/// Next, and an id of listSize or more shows only Back. With five characters, id 5 shows
		/// only Back and id 3 shows both. With one character, id 1 still takes the first branch and
		/// shows Next. An id of 0 or less changes neither arrow.
		/// </summary>
		private void fingerSetting(int listSize)
		{
			if(selectCharacter == 1){
						NextChar.SetActive (true);
						BackChar.SetActive (false);
				}else if(listSize <= selectCharacter){
						NextChar.SetActive (false);
						BackChar.SetActive (true);
				}else if(0 < selectCharacter && selectCharacter < listSize){
						NextChar.SetActive (true);
						BackChar.SetActive (true);
				}
		}
}
