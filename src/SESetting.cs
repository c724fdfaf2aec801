/*
 * A serializable switch for one sound effect: play passes it to CommonSndPlayer only when enabled,
 * set to a real effect and a player exists.
 */
using UnityEngine;

public enum eSE
{
	Invalid = -1,
	Decide,
	Cancel,
	Touch,
	Radio,
	RadioNoise,
}

[System.Serializable]
public class SESetting
{
	public bool IsPlay = false;
	public eSE SE = eSE.Invalid;
	
	public SESetting()
	{
	}
	
	public SESetting( bool isPlay, eSE se)
	{
		IsPlay = isPlay;
		SE = se;
	}
	
	public void play()
	{
		if( IsPlay == true && SE != eSE.Invalid && CommonSndPlayer.Instance)
		{
			CommonSndPlayer.Instance.playSE( SE);
		}
	}
}
