/*
 * Closes the training screen. It plays a sound, reruns the status panel's OnEnable so the panel
 * redraws, recounts the total and gacha badges, and destroys closeObject.
 */
using UnityEngine;

/// <summary>
/// トレーニング閉じるだけ
/// </summary>
public class TrainingCloseButton : MonoBehaviour
{
	//閉じるためのアレ
	public GameObject closeObject;
	public ClipBoradDispController lipBoradDispController;

	//ボタンを押したとき
	public void OnClick ()
	{
		Manager.Instance.soundManager ().PlaySE ("close");
		GameObject ui_title = GameObject.Find ("UI_Title");

		// The panel is found by path under UI_Title, so both names must exist in the scene.
		ui_title.transform.Find ("StatusPanel").GetComponent<ClipBoradDispController> ().OnEnable ();

		GameObject.Find("TotalBachi").GetComponent<MailBatchi>().dispSetting();
		GameObject.Find("GachaBachi").GetComponent<MailBatchi>().dispSetting();

		Destroy (closeObject);
	}

}
