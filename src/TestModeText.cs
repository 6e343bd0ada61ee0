using UnityEngine;


//シーン切り替え時、遷移するパネルで表示処理をするスクリプト
public class TestModeText : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        //本番モードの場合、表示をOFF
        if (Manager.Instance.appMode == Manager.Mode.ProductionMode)
        {
            // Removes the whole object in production mode; return skips any later code in Start.
            Destroy(gameObject);
            return;
        }


	}
}
