using UnityEngine;

public class AddCoinButton : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				// Only the Amazon build loses this button; every other app type keeps it.
				if (Manager.Instance.appType == Manager.AppType.Amazon) {
						//アマゾン配信用にこのボタンを取り除く
						Destroy (this.gameObject);
				}
		}
	
}
