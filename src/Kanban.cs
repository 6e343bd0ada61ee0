/*
 * Applies a random signboard texture from Resources on start.
 */
using UnityEngine;

public class Kanban : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				// The int Range excludes 5, giving 01 to 04.
				int navi = Random.Range (1, 5);

				this.GetComponent<Renderer> ().material.mainTexture = (Texture)Resources.Load ("FlyingAreaObj/kanban" + "/0" + navi);

		}
	
}
