/*
 * Plays the capsule sound and passes wareta on to GachaButton.doGacha.
 */
using UnityEngine;

public class GachaResultWindowCreate : MonoBehaviour {

	public GachaButton gachaButton;


	public void playSECapsule(){
		
		SoundManager.Instance.PlaySE ("capsule");
	}

	public void wareta()
	{
		gachaButton.doGacha ();
	}
}
