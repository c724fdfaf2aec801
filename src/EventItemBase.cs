using UnityEngine;
using System.Collections;

/// <summary>
/// One step of an event. EventPlayer plays it, and it counts as playing until its play ends.
/// </summary>
public abstract class EventItemBase : MonoBehaviour
{
	private bool isPlaying_ = false;
	
	public abstract IEnumerator play( GameObject obj);
	
	public bool isPlayingEvent()
	{
		return isPlaying_;
	}
	
	public void setPlayingEvent( bool bPlaying)
	{
		isPlaying_ = bPlaying;
	}
}
