using UnityEngine;

/// <summary>
/// When IsStop is set, stop() starts fading the BGM out; the caller goes on at once.
/// </summary>
[System.Serializable]
public class BGMStopEvent
{
	public bool IsStop = false;
	
	public void stop()
	{
		if( IsStop == true && CommonSndPlayer.Instance)
		{
			EventPlayer.Instance.StartCoroutine( CommonSndPlayer.Instance.stopDefault( eAudio.BGM));
		}
	}
}
