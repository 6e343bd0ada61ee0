/*
 * Forwards the inspector-set title, massage text and button label to the stage manager's message
 * popup when a button event runs OnClick.
 */
using UnityEngine;

//このスクリプトをボタンにつけると
//ボタンのメソッドにここのOnCreateを指定すると
//ボタンを押すとポップアップが出現する
//ラベルに文章が表示される(?では2行までしか表示されませんでした）
public class HelpMessageCreate : MonoBehaviour
{
    public string title;//タイトル

    [Multiline]
    public string massage;//文章

    public string button = "分かった!!";//ボタンに表示するテキスト

    //ボタンを押した時のクリックリバントで呼びだすメソッド
    public void OnClick()
    {
        Manager.Instance.stageManager().createMessagePopup(title, massage, button);
    }
}
