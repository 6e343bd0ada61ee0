/*
 * Spins this transform each frame at x, y and z degrees per second around its local axes.
 */
using UnityEngine;

public class GimicHeliRotor : MonoBehaviour
{
    public float x;
    public float y;
    public float z;
    public float w;

    void Update()
    {
        this.transform.Rotate(Tools.Instance.getVector(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime));
    }
}
