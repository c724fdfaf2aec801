/*
 * Serializable parts of a staged production that plays an animation clip, an event item, or both.
 * For each part, setup resolves the target, optionally from its MainStartCache copy. waitPlay
 * waits out the start delay, play activates the target and starts it, waitPlaying polls until it
 * ends when IsWait is set, and cleanup deactivates it. ProductionData acts only on parts whose
 * TargetObj is set. The play, polling and cleanup calls use the references resolved in setup, so
 * setup has to run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EventItemData
{
	public GameObject	TargetObj		 = null;
	public	float		WaitPlayTime	 = 0.0f;
	/// <summary>
	/// When true, the event item comes from the object's MainStartCache copy rather than from
	/// TargetObj.
	/// </summary>
	public	bool		UseCache	 	 = false;
	public	bool	   	IsWait		 = false;
	
	private	EventItemBase	eventItem_ = null;
	
	public void setup()
	{
		if( UseCache == true)
		{
			eventItem_ = TargetObj.GetComponent<MainStartCache>().getCacheObj().GetComponent<EventItemBase>();
		}
		else
		{
			eventItem_ = TargetObj.GetComponent<EventItemBase>();
		}
		if( eventItem_ == null)
		{
			Debug.LogWarning("EventItem NULL!!! : " + TargetObj);
		}
	}
	
	public IEnumerator waitPlay()
	{
		yield return new WaitForSeconds( WaitPlayTime);
	}
	
	/// <summary>
	/// Starts the event on EventPlayer without waiting; isPlaying or waitPlaying report when it
	/// ends.
	/// </summary>
	public void playEvent()
	{
		eventItem_.gameObject.SetActiveRecursively(true);
		EventPlayer.Instance.StartCoroutine( EventPlayer.Instance.callPlayEvent( null, eventItem_));
	}
	
	public bool isPlaying()
	{
		return eventItem_.isPlayingEvent();
	}
	
	public IEnumerator waitPlaying()
	{
		if( IsWait == true)
		{
			while( isPlaying() == true)
			{
				yield return null;
			}
		}
	}
	
	public void cleanup()
	{
		eventItem_.gameObject.SetActiveRecursively(false);
	}
}

[System.Serializable]
public class AnimationData
{
	public GameObject	TargetObj		 = null;
	public	string		AnimeName		 = null;
	public	float		WaitPlayTime	 = 0.0f;
	public	bool		UseCache	 	 = false;
	public	bool	   	IsWait		 = false;
	
	private	Animation	anime_         = null;
	
	public void setup()
	{
		if( UseCache == true)
		{
			anime_ = TargetObj.GetComponent<MainStartCache>().getCacheObj().animation;
		}
		else
		{
			anime_ = TargetObj.animation;
		}
		if( anime_ == null)
		{
			Debug.LogWarning("Animation NULL!!! : " + TargetObj);
		}
	}
	
	public IEnumerator waitPlay()
	{
		yield return new WaitForSeconds( WaitPlayTime);
	}
	
	public void playAnime()
	{
		anime_.gameObject.SetActiveRecursively(true);
		anime_.Play( AnimeName);
	}
	
	public bool isPlaying()
	{
		return anime_.IsPlaying( AnimeName);
	}
	
	public IEnumerator waitPlaying()
	{
		if( IsWait == true)
		{
			while( anime_.IsPlaying( AnimeName) == true)
			{
				yield return null;
			}
		}
	}
	
	public void cleanup()
	{
		anime_.gameObject.SetActiveRecursively(false);
	}
}

[System.Serializable]
public class ProductionData
{
	public AnimationData	AnimeData		 = null;
	public EventItemData	EventData		 = null;
	
	private bool isAnimeData()
	{
		if( AnimeData != null && AnimeData.TargetObj != null)
		{
			return true;
		}
		return false;
	}
	
	private bool isEventData()
	{
		if( EventData != null && EventData.TargetObj != null)
		{
			return true;
		}
		return false;
	}
	
	public void setup()
	{
		if( isAnimeData() == true)
		{
			AnimeData.setup();
		}
		
		if( isEventData() == true)
		{
			EventData.setup();
		}
		
		if( isAnimeData() == false && isEventData() == false)
		{
			Debug.LogWarning("Event Null!!!");
		}
	}
	
	/// <summary>
	/// True if either configured part has a positive start delay; the animation part is checked
	/// first.
	/// </summary>
	public bool isWaitPlay()
	{
		if( isAnimeData() == true && AnimeData.WaitPlayTime > 0.0f)
		{
			return true;
		}
		else if( isEventData() == true && EventData.WaitPlayTime > 0.0f)
		{
			return true;
		}
		return false;
	}
	
	public bool isWaitPlaying()
	{
		if( isAnimeData() == true && AnimeData.IsWait== true)
		{
			return true;
		}
		else if( isEventData() == true && EventData.IsWait== true)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The two delays run one after the other, so 0.5 and 1.0 seconds wait 1.5 seconds in total.
	/// </summary>
	public IEnumerator waitPlay()
	{
		yield return EventPlayer.Instance.StartCoroutine( AnimeData.waitPlay());
		yield return EventPlayer.Instance.StartCoroutine( EventData.waitPlay());
	}
	
	public void play()
	{
		if( isAnimeData() == true)
		{
			AnimeData.playAnime();
		}
		
		if( isEventData() == true)
		{
			EventData.playEvent();
		}
	}
	
	public bool isPlaying()
	{
		if( isAnimeData() == true && AnimeData.isPlaying() == true)
		{
			return true;
		}
		else if( isEventData() == true && EventData.isPlaying() == true)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Waits for the animation first, then the event; each waits only if its IsWait is set.
	/// </summary>
	public IEnumerator waitPlaying()
	{
		yield return EventPlayer.Instance.StartCoroutine( AnimeData.waitPlaying());
		yield return EventPlayer.Instance.StartCoroutine( EventData.waitPlaying());
	}
	
	public void cleanup()
	{
		if( isAnimeData() == true)
		{
			AnimeData.cleanup();
		}
		
		if( isEventData() == true)
		{
			EventData.cleanup();
		}
	}
}
