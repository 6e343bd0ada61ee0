/*
 * On OnClick, loads the Popup_Result prefab from the Resources popup path and instantiates it
 * under Manager's UiContainer.
 */
using UnityEngine;

public class Result : MonoBehaviour {

	void OnClick (){
		Tools.Instance.createObject (Resources.Load (Consts.RESOURCE_POPUP_PATH + "Popup_Result"), Manager.Instance.UiContainer.transform);
	}
}
