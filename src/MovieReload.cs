/*
 * Destroys itself in ProductionMode. Otherwise, OnClick calls initializeMovieReward through the
 * Adfurikun movie-reward manager singleton.
 */
using UnityEngine;

public class MovieReload : MonoBehaviour {
	
	void Start () {
		if (Manager.Instance.appMode == Manager.Mode.ProductionMode) {
			Destroy (this.gameObject);
		}
	}

	public void OnClick () {
		AdfurikunMovieRewardManager.Instance.adfriUtility.initializeMovieReward ();
	}
}
