using UnityEngine;

//一定時間後に自動消滅するスクリプト
public class AutoDestroy : MonoBehaviour {
    public float time;//消去までの時間
	
	// Update is called once per frame
	void Update () {
        // Counts the remaining seconds down by the frame time.
        time -= Time.deltaTime;//表示の最初から数えた時間を引く

		// Strictly below zero, so a time of 0 is removed on the next frame.
		if(time <0)
		{
			Destroy (gameObject);//自身を消す
		}
	}
}
