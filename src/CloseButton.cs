/*
 * Plays the close sound and destroys the assigned object when clicked.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour
{
	public GameObject closeObject;
	
	public void OnClick()
	{
		Manager.Instance.soundManager ().PlaySE("close");
		
		Destroy(this.closeObject);
	}
}
