/*
 * Counts a UI Text up from 0 to 100 with iTween, then opens a message popup when the count
 * finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountUpTest : MonoBehaviour {

	public Text text;

	void Start () {
		Hashtable table = new Hashtable();
		table.Add("from",0);
		table.Add("to",100f);
		// iTween waits 2 seconds, then calls ValueChange by name on each update for 1.5 seconds,
		// and calls Complete at the end.
		table.Add("delay",2f);
		table.Add("time",1.5f);
		table.Add("onupdatetarget",this.gameObject);
		table.Add("onupdate","ValueChange");
		table.Add("oncomplete","Complete");
		iTween.ValueTo(this.gameObject, table);//gameObjectで数値を変化させる
	}

	void ValueChange(float value){
		// The "0" format rounds, so 42.6 shows as 43.
		text.text = value.ToString ("0");
		Debug.Log ("value" + value.ToString ());
	}

	void Complete() {
		StageManager.Instance.createMessagePopup ("ok","right", "ok");
	}
}
