/*
 * Plays one iTween move to local x 40 over one second, then snaps back to local (-23, 0, 0).
 */
using UnityEngine;
using System.Collections;

public class RepeatMove : MonoBehaviour {

	Hashtable table = new Hashtable();
	bool doOnes;

	void Update(){
		// doOnes is set after the first tween, so the move is started only once.
		if (!doOnes) {
			table.Add ("x",40);
			table.Add ("time", 1f);
			table.Add ("islocal", true);
			// iTween calls the method named here, end, when the move finishes.
			table.Add ("oncomplete", "end");
			iTween.MoveTo (this.gameObject, table);
			doOnes = true;
		}
	}

	void end(){
		doOnes = true;
		this.transform.localPosition = new Vector3 (-23, 0, 0);

	}

}
