/*
 * Launches each spawned debris piece once with a random impulse scaled by power, biased forward
 * and upward.
 */
using System;
using UnityEngine;

public class BrokenGimic : MonoBehaviour
{
    public float power =30;
    void Start()
    {
        this.GetComponent<Rigidbody>().AddForce((Tools.Instance.getVector(UnityEngine.Random.Range(-power,power*8), UnityEngine.Random.Range(power, power * 1.5f), UnityEngine.Random.Range(-power, power))), ForceMode.Impulse);	
    }
}
