/*
 * Shows the selected character's home model and, once a second, plays the animation of the
 * training it is doing. OnEnable rebuilds the model with its equipment. Update polls
 * checkTraining, clears every training flag on the Animator and sets only the one for the current
 * kind.
 */
using UnityEngine;

public class HomeCharactorSetting : MonoBehaviour {

	[HideInInspector]
	public GameObject useChar;
	Animator animetor;
	/// <summary>
	/// Starts at 0, so the first Update checks training at once.
	/// </summary>
	float timer;

	/// <summary>
	/// The home model is rebuilt each time this object is enabled, using the selected character and
	/// its equipment; the previous model is destroyed.
	/// </summary>
	void OnEnable () {
		Destroy (useChar);
		useChar = Tools.Instance.createObject("Character/Home/" + UserData.selectCharNo,this.transform);
		EquipmentDispController.equipment(useChar);
		animetor = useChar.GetComponent<Animator>();
	}
	void Update()
	{
		timer -= Time.deltaTime;
		if (timer < 0) {
			int kind = checkTraining();
			animetor.SetBool("kaerutobi",false);
			animetor.SetBool("kusshin",false);
			animetor.SetBool("seikenzuki",false);
			animetor.SetBool("rousokuKenkyu",false);
			animetor.SetBool("torinomane",false);
			animetor.SetBool("ikarusNomane",false);
			switch (kind) {
			case 1:
				animetor.SetBool("kaerutobi",true);
				// Speed grows by a tenth per training level: level 5 gives 1.5.
				animetor.speed = 1.0f + UserData.loadTrainingLv(UserData.selectCharNo,1) / 10.0f;
				break;
			case 2:
				// Kinds 2 and 4 leave speed at whatever an earlier kind set.
				animetor.SetBool("rousokuKenkyu",true);
				break;
			case 3:
				animetor.SetBool("kusshin",true);
				animetor.speed = 1.0f + UserData.loadTrainingLv(UserData.selectCharNo,3) / 10.0f;
				break;
			case 4:
				animetor.SetBool("ikarusNomane",true);
				break;
			case 5:
				animetor.SetBool("torinomane",true);
				animetor.speed = 1.0f + UserData.loadTrainingLv(UserData.selectCharNo,5) / 10.0f;
				break;
			case 6:
				animetor.SetBool("seikenzuki",true);
				animetor.speed = 1.0f + UserData.loadTrainingLv(UserData.selectCharNo,6) / 10.0f;
				break;
			default:
				break;
			}
			timer = 1.0f;
		}
	}

	private int checkTraining()
	{
		// The queue is a comma-separated list of training kinds, and the first one whose end time
		// is still in the future counts as in progress. An empty queue, or one where every kind
		// has finished, gives 0, which leaves every flag off.
		string queue = UserData.loadTrainingQueue(Manager.Instance.nowSelectCharacterData.id);
		if (queue != string.Empty) {
			string[] queues = queue.Split(',');
			System.DateTime nowTime = System.DateTime.Now;
			foreach(string kind in queues){
				string sTime = UserData.loadTrainingTime(Manager.Instance.nowSelectCharacterData.id,int.Parse(kind));
				System.DateTime timeData = Tools.Instance.createDateTimeFormat(sTime);
				if (nowTime < timeData) {
					return int.Parse(kind);
				}
			}
		}
		return 0;
	}

}
