/*
 * Loads the assigned TextAsset into a sampleTable2, finds the rows matched by FindAll_Year for
 * 1997, and logs the first row's Price.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestCsv : MonoBehaviour {

	public TextAsset aaa;

	void Start () {

		sampleTable2 table = new sampleTable2 ();
		table.Load (aaa);
		List<sampleTable2.Row> data = table.FindAll_Year ("1997");
		Debug.Log (data [0].Price);
	}
}
