using UnityEngine;
using System.Collections;

/// <summary>
/// Plays event steps and reserves scene loads; the steps' coroutines run on it.
/// </summary>
public class EventPlayer : MonoBehaviour
{
	public static EventPlayer Instance
	{
		get { return instance_; }
	}
	
	static EventPlayer instance_ = null;
	bool isRemoveTitle_ = false;
	
	void Awake()
	{
		instance_ = this;
	}
	
	public IEnumerator callPlayEvent( GameObject obj, EventItemBase item)
	{
		item.setPlayingEvent( true);
		yield return StartCoroutine( item.play( obj));
		item.setPlayingEvent( false);
	}
	
	/// <summary>
	/// The current scene is on its way out for one frame, then the next one is loaded in its place.
	/// </summary>
	public IEnumerator reserveLoadLevel( string scene)
	{
		isRemoveTitle_ = true;
		yield return null;
		isRemoveTitle_ = false;
		Application.LoadLevel( scene);
	}
	
	public bool isRemoveTitle()
	{
		return isRemoveTitle_;
	}
}
