/*
 * Pairs a sound-effect setting with a play time, serialized for inspector editing.
 */
using UnityEngine;

[System.Serializable]
public class SEData
{
	public SESetting	SE = new SESetting();
	public float		PlayTime = 0.0f;
}
