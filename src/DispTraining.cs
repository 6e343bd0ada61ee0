/*
 * Refreshes the training display for the selected character about once a second. checkBatch counts
 * the menus whose training is ready and shows that count on a badge. It also labels the time left
 * on the last queued training. checkNowTraining lights the id1 to id6 marker of the first queued
 * training still running. The queue is a comma-separated list of menu ids read from user data.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DispTraining : MonoBehaviour {

	public GameObject batch;
	private Text batchText;
	private Text trainingTimeLabel;
	public GameObject id1;
	public GameObject id2;
	public GameObject id3;
	public GameObject id4;
	public GameObject id5;
	public GameObject id6;

	/// <summary>
	/// Countdown to the next refresh; the first periodic refresh comes about a second after Start's
	/// own check.
	/// </summary>
	private float time = 1f;

	// Use this for initialization
	void Start () {
		batchText = batch.transform.Find("BatchCount").GetComponent<Text>();
		trainingTimeLabel = transform.Find("TrainingTimeLabel").GetComponent<Text>();
		checkBatch();
	}
	
	// Update is called once per frame
	void Update () {
		time -= Time.deltaTime;
		if (time < 0) {
			time = 1;

			checkBatch();
			checkNowTraining();
		}
	}

	private void checkBatch() {
		int batchCount = 0;
		DateTime nowTime = DateTime.Now;
		foreach (MenuData menu in Manager.Instance.menuDatas) {
			string time = UserData.loadTrainingTime(Manager.Instance.nowSelectCharacterData.id, menu.menuId);
			DateTime trainingTime = Tools.Instance.createDateTimeFormat(time);

			// A stored time of "-1" counts as ready. Otherwise a time that parsed (not MinValue)
			// and falls at most one second ahead also counts, so a training ending within the next
			// tick already shows as ready.
			if (time == "-1") {
				batchCount++;
			} else if (trainingTime != DateTime.MinValue && trainingTime <= nowTime.AddSeconds(1)) {
				batchCount++;
			}
		}

		if (0 < batchCount) {
			batch.SetActive(true);
			batchText.text = batchCount.ToString();
		} else {
			batch.SetActive(false);
		}

		trainingTimeLabel.text = getLastTrainingTime();
	}

	private void checkNowTraining() {
		// All six markers are cleared first, so at most one is on. None is on when the queue is
		// empty or every queued training has ended.
		id1.SetActive(false);
		id2.SetActive(false);
		id3.SetActive(false);
		id4.SetActive(false);
		id5.SetActive(false);
		id6.SetActive(false);

		string queue = UserData.loadTrainingQueue(Manager.Instance.nowSelectCharacterData.id);
		if (queue == string.Empty) {
			return;
		}
		string[] queues = queue.Split(',');


		int nowTraining = 0;
		DateTime nowTime = DateTime.Now;
		foreach (string kind in queues) {
			string time = UserData.loadTrainingTime(Manager.Instance.nowSelectCharacterData.id, int.Parse(kind));
			DateTime trainingTime = Tools.Instance.createDateTimeFormat(time);

			// Queue order is kept: the first entry whose end time is still in the future is taken
			// as running now.
			if (nowTime < trainingTime) {
				nowTraining = int.Parse(kind);
				break;
			}
		}

		// nowTraining stays 0 when nothing is running, and 0 matches no case.
		switch (nowTraining) {
			case 1:
				id1.SetActive(true);
				break;
			case 2:
				id2.SetActive(true);
				break;
			case 3:
				id3.SetActive(true);
				break;
			case 4:
				id4.SetActive(true);
				break;
			case 5:
				id5.SetActive(true);
				break;
			case 6:
				id6.SetActive(true);
				break;
		}
	}

	private string getLastTrainingTime() {
		// Returned unchanged when the queue is empty or the last training ends within a second.
		string result = "空き";
		
		//	トレーニングのキュー情報を取得(カンマ区切りの1~6の数字)
		string queue = UserData.loadTrainingQueue(Manager.Instance.nowSelectCharacterData.id);
		if (queue == string.Empty) {
			return result;
		}
		string[] queues = queue.Split(',');

		//	キューの最後を取得、そのトレーニングの時間を取得
		int lastQueue = int.Parse(queues[queues.Length - 1]);

		DateTime nowTime = DateTime.Now;
		string time = UserData.loadTrainingTime(Manager.Instance.nowSelectCharacterData.id, lastQueue);
		DateTime trainingTime = Tools.Instance.createDateTimeFormat(time);
		
		// Only the last queue entry is checked. For example, an end time 90 s away gives a 90 s
		// span to createTimeFormat.
		if (nowTime.AddSeconds(1) < trainingTime) {
			TimeSpan remaining = trainingTime - nowTime;
			result = Tools.Instance.createTimeFormat(remaining);
		}
		return result;
	}
}
