/*
 * OnClick opens a test question popup with this object passed as its target, and ok shows a
 * follow-up message popup.
 */
using UnityEngine;

public class QuesTest : MonoBehaviour {

	public void OnClick() {
		StageManager.Instance.createQuestionPopup ("test", "どうかな", "okよ", "noだ", this.gameObject);
	}

	public void ok() {
		StageManager.Instance.createMessagePopup ("ok", "ダイジョブ", "ok");
	}
}
