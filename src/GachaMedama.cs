/*
 * Switches the gacha machine's face between two looks as the normal ticket count moves between
 * zero and nonzero, checking every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaMedama : MonoBehaviour {

	public GameObject migime;
	public GameObject hidarime;

	public GameObject migimeText;
	public GameObject hidarimeText;

	/// <summary>
	/// Records which look is shown so that each switch runs once per change rather than every
	/// frame.
	/// </summary>
	private bool doOnes;

	public Text fukidashi;

	void Update () {
		if (!doOnes && UserData.gachaTicket != 0) {
			fukidashi.text="レバー引けばアイテム出てくるよー";
			migime.SetActive(false);
			hidarime.SetActive(false);
			migimeText.SetActive(true);
			hidarimeText.SetActive(true);
			doOnes = true;
		} else if (doOnes && UserData.gachaTicket == 0) {
			migime.SetActive(true);
			hidarime.SetActive(true);
			migimeText.SetActive(false);
			hidarimeText.SetActive(false);
			doOnes = false;
		}

	}
}
