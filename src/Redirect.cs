using UnityEngine;

/// <summary>
/// Switches to the target scene once the delay has run out.
/// </summary>
public class Redirect : MonoBehaviour
{

	public string redirectTarget = "title";

	public float time = 0.2f;

	// Update is called once per frame
	void Update ()
	{
		time-=Time.deltaTime;
		// Fires on every frame after the delay expires until the scene changes.
		if (time < 0) {
			Manager.Instance.stageManager().changeStage(redirectTarget);	
		}
	}
}
