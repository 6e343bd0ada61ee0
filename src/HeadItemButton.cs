/*
 * UI button that exposes whether it is currently held, so other scripts can poll it every frame.
 * IsOn turns true on pointer down and false on pointer up or when the pointer leaves, each time
 * after the base Button handling runs.
 */
using UnityEngine;
//  ボタンのどの操作が他のスクリプトから検知出来るように、
//  Buttonの子クラスを作成する。

public class HeadItemButton : UnityEngine.UI.Button
{
	//  以下の関数は仮想関数なので、そのままではオーバーライドされる。
	//  従って、ボタンのタップ時にスクリプトが検知して関数が実行されるように、
	//  子クラスでオーバーライドしてそれぞれの処理を入れる。
	
	//  ボタンの状態を保持する、他のスクリプトから呼び出す用のフラグ。
	public bool IsOn;		//  他のスクリプトから呼ばれてボタンを押下した状態にしたい場合に、初めからtrueで作成するかDLLインポートなど使用して無理やり書き換える必要がある。
	
	//  ボタンが押し込まれた時に呼ばれる関数 
	//  引数：  eventData：イベントシステム, カーソル・タッチ・レイキャストなどの情報を持つ
	public override void OnPointerDown (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerDown (eventData);	//  親クラスの入力判定を呼ばないと、ボタンの挙動との齟齬が予測し辛い。
		IsOn = true;					//  フラグをオン
	}
	
	//  ボタンが離された時に呼ばれる関数      引数に関しては同上
	public override void OnPointerUp (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerUp (eventData);
		IsOn = false;
	}
	
	//  カーソルがボタンから外れた時に呼ばれる関数      引数に関しては同上
	public override void OnPointerExit (UnityEngine.EventSystems.PointerEventData eventData)
	{
		base.OnPointerExit (eventData);
		// Leaving the button clears IsOn even while the pointer is still pressed, so dragging off
		// ends the hold.
		IsOn = false;
	}
}
