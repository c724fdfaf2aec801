using UnityEngine;
using System.Collections;

public enum eAudio
{
	BGM,
	SE,
}

/// <summary>
/// Plays the common sounds; a sound plays while its volume is above zero.
/// </summary>
public class CommonSndPlayer : MonoBehaviour
{
	public static CommonSndPlayer Instance
	{
		get { return instance_; }
	}
	
	public float FadeTime = 0.5f;
	
	static CommonSndPlayer instance_ = null;
	float[] volume_ = new float[ 2 ];
	
	void Awake()
	{
		instance_ = this;
	}
	
	public void playDefault( eAudio audio)
	{
		volume_[ (int)audio ] = 1.0f;
	}
	
	public void playSE( eSE se)
	{
		Debug.Log( "SE " + se);
	}
	
	public bool isPlaying( eAudio audio)
	{
		return volume_[ (int)audio ] > 0.0f;
	}
	
	/// <summary>
	/// Fades the sound out over FadeTime.
	/// </summary>
	public IEnumerator stopDefault( eAudio audio)
	{
		while( isPlaying( audio) == true)
		{
			yield return null;
			volume_[ (int)audio ] = Mathf.Clamp( volume_[ (int)audio ] - Time.deltaTime / FadeTime, 0.0f, 1.0f);
		}
	}
}
