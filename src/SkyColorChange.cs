using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the sky sprite to a colour and can fade it back to its starting colour later.
/// </summary>
public class SkyColorChange : MonoBehaviour
{
	// 空のスプライトレンダラー
	private SpriteRenderer skySpriteRenderer;
	// 戻す色を格納する変数
	private Color defultColor;
	// 戻すタイマー
	private float backTimer;
	// 色戻すフラグ
	private bool changeFlg;

	// Use this for initialization
	void Start ()
	{
		skySpriteRenderer = GetComponent<SpriteRenderer> ();
		// The colour at start is the one that timed changes return to.
		defultColor = skySpriteRenderer.color;
	}
	
	/// <summary>
	/// 空の色を変える
	/// </summary>
	public void changeColor (Color targetColor, float time, float backTime)
	{
		// A back time of zero means an instant, permanent change; the fade time is ignored.
		if (backTime == 0)  {
			changeColor (targetColor);
		} else {
			backTimer = backTime;	
			changeFlg = true;
			changeColor (targetColor, time);
		}
	}

	/// <summary>
	/// 空の色を変える( 瞬時に変える)
	/// </summary>
	void changeColor (Color targetColor)
	{
		skySpriteRenderer.color = targetColor;
	}

	/// <summary>
	/// iTween空の色を変える
	/// </summary>
	void changeColor (Color targetColor, float time)
	{	
		Hashtable ht = new Hashtable ();
		ht.Add ("from", skySpriteRenderer.color);
		ht.Add ("to", targetColor);
		ht.Add ("time", time);
		// iTween calls OnColorUpdated by name with each interpolated colour.
		ht.Add ("onupdate", "OnColorUpdated");
		iTween.ValueTo (gameObject, ht);

	}

	void OnColorUpdated (Color color)
	{
		skySpriteRenderer.color = color;
	}

	// Update is called once per frame
	void Update ()
	{
		// 色戻すフラグがONなら
		if (changeFlg) {
			// タイマー減らす
			backTimer -= Time.deltaTime;
			// タイマーが０になったら
			if (backTimer < 0) {
				// 色もどす
				changeColor (defultColor, 1);
				// Clearing the flag stops the one-second fade back from being restarted every
				// frame.
				backTimer = 0;
				changeFlg = false;
			}	
		}
	}
}
