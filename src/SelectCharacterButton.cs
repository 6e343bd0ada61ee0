/*
 * Right raises UserData.selectCharNo by one and Left lowers it by one; then OnEnable is called
 * directly on the parent's ClipBoradDispController.
 */
using UnityEngine;

public class SelectCharacterButton : MonoBehaviour {

	public enum SelectType{
		Right,
		Left
	}

	public SelectType selectType;

	void OnClick(){

		ClipBoradDispController clipBoard = transform.parent.GetComponent<ClipBoradDispController> ();

		if (selectType == SelectType.Right) {
			UserData.selectCharNo++;
		} else {
			UserData.selectCharNo--;
		}

		clipBoard.OnEnable ();

	}
}
