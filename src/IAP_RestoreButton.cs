/*
 * Restore button that Start destroys. Its click opens a confirmation, and ok restores past
 * purchases.
 */
using UnityEngine;

public class IAP_RestoreButton : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				//振り返る必要がないので、非表示にして処理しない
				Destroy (this.gameObject);
		}
	
		public void OnClick ()
		{
				StageManager.Instance.createQuestionPopup (
			"購入の復元をします",
			"このアプリで過去に購入したものがあれば、復元します。\nもちろんお金は掛かりません。",
			"復元する",
			"キャンセル",
			this.gameObject);
		}
	
		public void ok ()
		{
				InAppPurchaseManager.Instance.RestorePurchases ();
		}
}
