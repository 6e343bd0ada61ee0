/*
 * Destroys the inspector-assigned destroyObj when an animation event calls doDestroy.
 */
using UnityEngine;

//アニメーションで指定時間後に消去するスクリプト
public class AnimeDestroy : MonoBehaviour {
    public GameObject destroyObj;//消去するオブジェクト

	//アニメーションで指定
	public void doDestroy()
	{
		Debug.Log ("hoge");
		Destroy (destroyObj);//消去
	}
}
