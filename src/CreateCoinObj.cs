/*
 * Spawns a row of extra coins beside this one at Start when enableDuplicate is set. Copies are
 * placed xLength apart to the right and step up, step down or stay level. Each copy has
 * duplication turned off, so it spawns no copies of its own.
 */
using UnityEngine;

public class CreateCoinObj : MonoBehaviour {
	public enum Type {
		Up,
		Horizontal,
		Down,
	}

	public bool enableDuplicate;
	public bool koteiHorizontal;
	private Type type = Type.Horizontal;
	
	private int duplicateCount = 5;
	public float xLength = 15f;
	
	// Use this for initialization
	void Start () {
		if (enableDuplicate) {
			if (!koteiHorizontal) {
				// The integer Random.Range excludes the upper bound, so 0..2 covers Up, Horizontal
				// and Down.
				type = (Type)Random.Range(0,3);
			}
			// Gives 1 to 9 copies.
			duplicateCount = Random.Range(1,10);
			
			float yLength = 0f;
			for (int i = 0; i < duplicateCount; i++) {
				GameObject go = (GameObject)Instantiate (this.gameObject, Vector3.zero, Quaternion.identity);
				go.transform.position = this.gameObject.transform.position;
				go.GetComponent<CreateCoinObj>().enableDuplicate = false;
				switch (type) {
				case Type.Up:
					yLength += 5f;
					break;
				case Type.Horizontal:
					break;
				case Type.Down:
					yLength -= 5f;
					break;
				default:
					break;
				}
				// Copy i sits xLength*(i+1) to the right. With Up and xLength 15, copy 0 is at +15
				// x and +5 y, and copy 1 is at +30 x and +10 y.
				go.transform.localPosition = Tools.Instance.getVector((xLength * (i + 1)) + transform.localPosition.x, transform.localPosition.y + yLength, transform.localPosition.z);
				go.transform.SetParent(transform.parent, false);
			}
		}
	}

}
