/*
 * Exposes the last awakened banner and shows or hides it by activating its object.
 */
using UnityEngine;

public class SideBanner : MonoBehaviour
{
	public static SideBanner Instance
	{
		get { return instance_; }
	}
	
	static SideBanner instance_ = null;
	
	void Awake()
	{
		instance_ = this;
	}
	
	public void setActive( bool bActive)
	{
		gameObject.active = bActive;
	}
}
