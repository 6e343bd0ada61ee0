using UnityEngine;

/// <summary>
/// This component has no behaviour.
/// </summary>
public class DoubleCoinValueTo : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}
}
