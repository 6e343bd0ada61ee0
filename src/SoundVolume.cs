/*
 * Holds the mute state and the BGM, voice and SE volumes. They start at 0.8, but Init raises all
 * three to 1.0 and unmutes.
 */
using UnityEngine;

public class SoundVolume
{
	public bool Mute = false;

	public float BGM = 0.8f;
	public float Voice = 0.8f;
	public float SE = 0.8f;

    public void Init()
    {
		BGM = 1.0f;
		Voice = 1.0f;
		SE = 1.0f;
		Mute = false;
    }
}
