/*
 * Drives one training menu entry for the selected character. Each menu's end time is saved as a
 * yyyyMMddHHmmss string, with "-1" meaning finished and waiting to be collected. A per-character,
 * comma-separated queue of menu ids has the running training at its head. dispSetting derives the
 * status from these saved values, Click starts, queues or collects a training, and Update checks
 * the clock each second to move entries from queued to running to complete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TrainingButton : MonoBehaviour
{
	/// <summary>
	/// Only Ready and Complite react to Click. The other states return at once.
	/// </summary>
	public enum Status
	{
		Ready,
		NowTraining,
		Complite,
		Queue,
		MaxLevel
	}

	public Status status = Status.Ready;
	/// <summary>
	/// Coins Click charges: menu coin times the current level, set by dispSetting. For example,
	/// coin 100 at level 2 gives 200.
	/// </summary>
	public int needCoin;
	/// <summary>
	/// Seconds a training lasts: menu time times the level cubed, set by dispSetting. For example,
	/// time 60 at level 2 gives 480.
	/// </summary>
	public int needTime;
	/// <summary>
	/// Level saved for this menu at the last dispSetting. Click raises it by one when collecting.
	/// </summary>
	public int lv;
	public GameObject Nomal;
	public GameObject NowTraining;
	public GameObject Complite;
	public GameObject Queue;
	/// <summary>
	/// Must be set before dispSetting, which reads menuId, coin, time, maxLevel, title and
	/// description from it.
	/// </summary>
	public MenuData menuData;

	/// <summary>
	/// Seconds until Update next reads the clock. It is reset to one second after each check.
	/// </summary>
	private float timer = 1.0f;

	/// <summary>
	/// 表示設定をする
	/// </summary>
	public void dispSetting ()
	{
		// そのトレーニングの時刻（文字列）
		string stirngTrainingTime = UserData.loadTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);

		// それを時刻に変換する
		DateTime trainingTime = Tools.Instance.createDateTimeFormat (stirngTrainingTime);
		// 今の時刻
		DateTime nowTime = DateTime.Now;

		// 内部確認処理　何番目に並んでいるか　なお-1なら登録がない
		int queueNo = getQueueNoAndAutoDelete (trainingTime, nowTime);
		// 並んでいるかどうか
		if (queueNo == 0) {
			// 今やっているトレーニング
			status = Status.NowTraining;
		} else if (stirngTrainingTime == "-1") {
			// 終わっているトレーニング
			status = Status.Complite;
		} else if (trainingTime != DateTime.MinValue && trainingTime < nowTime) {
			// 終わっているトレーニング
			status = Status.Complite;
		} else if (queueNo < 0) {
			// 登録されていないトレーニング
			if (UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId) < menuData.maxLevel) {
				// This is reached only when the menu is not queued and has no past end time, so
				// the level alone picks Ready or MaxLevel. A finished entry that
				// getQueueNoAndAutoDelete has just removed still has its old past time, so the
				// Complite branch above takes it.
				status = Status.Ready;
			} else {
				status = Status.MaxLevel;
			}

		} else if (0 < queueNo) {
			//キューに入ってるトレーニング
			status = Status.Queue;
		} else {
			// queueNo is negative, zero or positive, so the branches above cover every value.
			Debug.LogError ("ありえん");
		}

		//--------------------
		// 表示設定
		//--------------------
		// 指定したトレーニングが調査中かどうか
		if (status == Status.NowTraining) {

			// queueNo 0 means the end time was not yet past, so this difference is zero or
			// positive.
			TimeSpan diff = trainingTime - nowTime;
			Nomal.SetActive (false);
			NowTraining.SetActive (true);
			Complite.SetActive (false);
			Queue.SetActive (false);

			// The label shows the level the training will reach, one above the saved level.
			transform.Find ("NowTraining/NewLv").GetComponent<Text> ().text = "Lv." + (UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId) + 1).ToString ();
			NowTraining.transform.Find ("Time/TimeCount").GetComponent<Text> ().text = Tools.Instance.createTimeFormat (diff);

		} else if (status == Status.Complite) {
			Nomal.SetActive (false);
			NowTraining.SetActive (false);
			Complite.SetActive (true);
			Queue.SetActive (false);
			transform.Find ("Complite/NewLv").GetComponent<Text> ().text = "Lv." + (UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId) + 1).ToString ();
		} else if (status == Status.Queue) {
			Nomal.SetActive (false);
			NowTraining.SetActive (false);
			Complite.SetActive (false);
			Queue.SetActive (true);
			transform.Find ("Queue/NewLv").GetComponent<Text> ().text = "Lv." + (UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId) + 1).ToString ();
			transform.Find ("Queue/Time/TimeCount").GetComponent<Text> ().text = queueNo.ToString () + " Queue";
		} else if (status == Status.Ready) {
			Nomal.SetActive (true);
			NowTraining.SetActive (false);
			Complite.SetActive (false);
			Queue.SetActive (false);
			// The price shown equals the needCoin computed below: menu coin times the current
			// level.
			transform.Find ("Nomal/Coin/CoinCount").GetComponent<Text> ().text = (menuData.coin * UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId)).ToString ();
		} else if (status == Status.MaxLevel) {
			Nomal.SetActive (true);
			NowTraining.SetActive (false);
			Complite.SetActive (false);
			Queue.SetActive (false);
			transform.Find ("Nomal/Coin/CoinCount").GetComponent<Text> ().text = "MAX Level";
		}
		// 必要コイン数
		needCoin = menuData.coin * UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
		// 所要時間
		needTime = menuData.time * UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId) * UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId) * UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
		// レベル
		lv = UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);

		// タイトル
		transform.Find ("Title").GetComponent<Text> ().text = menuData.title;
		// 説明文
		transform.Find ("Description").GetComponent<Text> ().text = menuData.description;
		// レベル表示
		transform.Find ("Lv").GetComponent<Text> ().text = "Lv." + UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId).ToString ();
	}

	/// <summary>
	/// Returns the menu's first position in the saved queue. If the menu is queued but its end time
	/// has passed, it saves "-1", removes the menu from the queue and returns -1. It also returns
	/// -1 when the time equals DateTime.MinValue, the queue is empty or the menu is absent. For
	/// example, queue "3,1,5" for menu 1 gives 1.
	/// </summary>
	int getQueueNoAndAutoDelete (DateTime trainingTime, DateTime nowTime)
	{

		if (trainingTime == DateTime.MinValue)
			return -1;

		//キュー全体を取ってくる
		string queues = UserData.loadTrainingQueue (Manager.Instance.nowSelectCharacterData.id);
		int queueIndex = -1;
		if (queues != string.Empty) {

			//キューをカンマ区切りで分割して、指定したトレーニングのキューかどうか
			string[] splitQueue = queues.Split (new char[]{ ',' });
			for (int i = 0; i < splitQueue.Length; i++) {
				// Every queue element must parse as an int, because int.Parse throws on other
				// text.
				if (menuData.menuId == int.Parse (splitQueue [i])) {
					queueIndex = i;
					break;
				}
			}
			//キューに入っていて既に終わっていればキューから削除する
			if (0 <= queueIndex && trainingTime < nowTime) {
				UserData.saveTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId, "-1");
				UserData.deleteOneTrainingQueue (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
				return -1;
			} else {
				return queueIndex;	
			}
		}

		return -1;
	}

	/// <summary>
	/// Does the same lookup without the time check or removal. With no break, it returns the last
	/// matching position.
	/// </summary>
	int getQueueNo ()
	{
		//キュー全体を取ってくる
		string queues = UserData.loadTrainingQueue (Manager.Instance.nowSelectCharacterData.id);
		int queueIndex = -1;
		if (queues != string.Empty) {

			//キューをカンマ区切りで分割して、指定したトレーニングのキューかどうか
			string[] splitQueue = queues.Split (new char[]{ ',' });
			for (int i = 0; i < splitQueue.Length; i++) {
				if (menuData.menuId == int.Parse (splitQueue [i])) {
					queueIndex = i;
				}
			}
			return queueIndex;
		}

		return -1;
	}

	// ボタンが押されたときの挙動
	public void Click ()
	{
		// Running, queued and maxed entries ignore clicks.
		if (status == Status.NowTraining || status == Status.Queue || status == Status.MaxLevel) {
			return;
		} else if (status == Status.Complite) {
			//完了してたら
			if (menuData.menuId == 2) {
				//毎日走る毎日が楽しいよ！
				UserData.countUpMailNo (4);
			}

			Manager.Instance.soundManager ().PlaySE ("levelup");

			status = Status.Ready;
			//成長する
			UserData.saveTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId, lv + 1);
			lv++;
			//形跡を消す
			UserData.saveTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId, "0");

			dispSetting ();

		} else {
			//トレーニングを開始する
			//お金が足りていたら
			if (needCoin <= UserData.coin) {
				Manager.Instance.soundManager ().PlaySE ("trainingSelect");

				//足りてたら
				//お金を削る
				UserData.coin = UserData.coin - needCoin;
				//待機キュー
				string trainingQueue = UserData.loadTrainingQueue (Manager.Instance.nowSelectCharacterData.id);
				// An empty queue means nothing is running, so this training starts now and becomes
				// the queue head.
				if (trainingQueue == string.Empty) {
					//今トレーニングしてない
					DateTime nowTime = DateTime.Now;
					// For example, now 10:00:00 with needTime 480 saves the string for 10:08:00.
					UserData.saveTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId, nowTime.AddSeconds (needTime).ToString ("yyyyMMddHHmmss"));
					UserData.addTrainingQueue (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
					Nomal.SetActive (false);
					NowTraining.SetActive (true);
					NowTraining.transform.Find ("NewLv").GetComponent<Text> ().text = "Lv." + (lv + 1).ToString ();
					// The saved string is reloaded so the countdown uses the same second-precision
					// time that Update reads later.
					string stirngTrainingTime = UserData.loadTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
					DateTime trainingTime = Tools.Instance.createDateTimeFormat (stirngTrainingTime);
					TimeSpan diff = trainingTime - nowTime;
					Debug.Log ("nowTime " + nowTime +
					" trainingTime " + trainingTime +
					" diffTime " + diff);
					NowTraining.transform.Find ("Time/TimeCount").GetComponent<Text> ().text = Tools.Instance.createTimeFormat (diff);
					status = Status.NowTraining;

				} else {
					//トレーニングしてるなら
					UserData.saveTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId, getTrainingTime ());
					UserData.addTrainingQueue (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
					Nomal.SetActive (false);
					Queue.SetActive (true);
					Queue.transform.Find ("NewLv").GetComponent<Text> ().text = "Lv." + (UserData.loadTrainingLv (Manager.Instance.nowSelectCharacterData.id, menuData.menuId) + 1).ToString ();
					// Shows the zero-based position, so a value of 1 means one training is ahead
					// of it.
					Queue.transform.Find ("Time/TimeCount").GetComponent<Text> ().text = getQueueNo ().ToString () + " Queue";

					status = Status.Queue;
				}


			} else {
				//足りてないなら
				if (Manager.Instance.appType == Manager.AppType.iOS_Android) {
					Manager.Instance.stageManager().createPopup("addCoin");
				} else if (Manager.Instance.appType == Manager.AppType.Amazon) {
					Manager.Instance.stageManager().createMessagePopup("ゴールドないよ","飛んでゴールドを貯めてね", "あいよ");
				}
				// Keeps the Ready layout visible after a failed purchase.
				Nomal.SetActive (true);
				NowTraining.SetActive (false);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{

		// Only running or queued entries check the clock, and about once per second through timer.
		if (status == Status.NowTraining || status == Status.Queue) {
			timer -= Time.deltaTime;
			if (timer < 0) {
				string stirngTrainingTime = UserData.loadTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
				DateTime trainingTime = Tools.Instance.createDateTimeFormat (stirngTrainingTime);
				DateTime nowTime = DateTime.Now;
				TimeSpan diff = trainingTime - nowTime;



				// A running training is accepted as done when its end time is within one second of
				// now. It then saves "-1", leaves the queue and redraws as Complite, so the next
				// queued button finds itself at position 0 on its own next check.
				if (status == Status.NowTraining) {
					//鍛錬中のやつの時間を管理
					if (trainingTime <= (nowTime.AddSeconds (1))) {
						//完了
						status = Status.Complite;
						UserData.saveTrainingTime (Manager.Instance.nowSelectCharacterData.id, menuData.menuId, "-1");
						UserData.deleteOneTrainingQueue (Manager.Instance.nowSelectCharacterData.id, menuData.menuId);
						dispSetting ();
					} else {
						NowTraining.transform.Find ("Time/TimeCount").GetComponent<Text> ().text = Tools.Instance.createTimeFormat (diff);
					}
				} else if (status == Status.Queue) {
					//キューの管理
					int queueNo = getQueueNoAndAutoDelete (trainingTime, nowTime);
					if (queueNo == 0) {
						Queue.SetActive (false);
						NowTraining.SetActive (true);
						NowTraining.transform.Find ("NewLv").GetComponent<Text> ().text = "Lv." + (lv + 1).ToString ();
						NowTraining.transform.Find ("Time/TimeCount").GetComponent<Text> ().text = Tools.Instance.createTimeFormat (diff);
						status = Status.NowTraining;
					} else if (queueNo < 0) {
						// 既に終わっていてキューから外れた: 完了として表示し直す
						dispSetting ();
					} else {
						Queue.transform.Find ("Time/TimeCount").GetComponent<Text> ().text = getQueueNoAndAutoDelete (trainingTime, nowTime).ToString () + " Queue";
					}
				}



				// Restarts the one-second wait only after a check has run.
				timer = 1f;
			}
		}
	}

	// 終了時刻を作る
	string getTrainingTime ()
	{
		// 今の時刻
		DateTime nowTime = DateTime.Now;
		//待機キュー
		string trainingQueue = UserData.loadTrainingQueue (Manager.Instance.nowSelectCharacterData.id);
		// まだ何も登録されていないなら
		if (trainingQueue == string.Empty) {
			// Matches the empty-queue start in Click: the training ends needTime seconds from now.
			return nowTime.AddSeconds (needTime).ToString ("yyyyMMddHHmmss");	
		} else {
			//トレーニングしてるなら
			//キューをカンマ区切りで分割する
			string[] splitQueue = trainingQueue.Split (new char[]{ ',' });
			//キューの最後の時間を調べる
			int lastQueue = int.Parse (splitQueue [splitQueue.Length - 1]);
			// Reads the end time of the last id in the queue. For example, queue "2,4" reads menu
			// 4's time.
			string stringTrainingTime = UserData.loadTrainingTime (Manager.Instance.nowSelectCharacterData.id, lastQueue);

			// For example, a last end of 12:00:00 plus needTime 480 gives an end time of 12:08:00.
			DateTime trainingTime = Tools.Instance.createDateTimeFormat (stringTrainingTime);
			//最後のキューの完了時間に所要時間を足して登録する	
			return trainingTime.AddSeconds (needTime).ToString ("yyyyMMddHHmmss");
		}


	}


}
