/*
 * Waits for the player to tap so a message can advance. A press counts only if a ray from cam_
 * hits the block-all-icon object while the select window is inactive and no title removal is in
 * progress. After a counted press it waits for release, plays the sound effect and sets the touch
 * flag. setForceDestroy ends the wait at any check without setting the flag; setCamera must supply
 * the ray camera before a press is tested.
 */
using UnityEngine;
using System.Collections;

public class EventSendMessage : EventWaitTouch
{
	public SESetting	SE = new SESetting();
	
	private	bool	bTouch		 = false;
	private	bool	bForceDestroy = false;
	
	private	Camera	cam_ = null;
	
	public bool isTouch()
	{
		return bTouch;
	}
	
	public void setForceDestroy()
	{
		bForceDestroy = true;
	}	
	
	public void setCamera( Camera cam)
	{
		cam_ = cam;
	}
	public override IEnumerator play( GameObject obj)
	{
		// Both flags are cleared on each play, so isTouch reports only the current wait.
		bForceDestroy = false;
		bTouch 		  = false;
		
		// With the debug menu present, input is not read while parts are being operated through
		// debug.
		if( DebugMenuFactory.Instance != null)
		{
			while( TalkResources.Instance.debugPartsOperate == true)
			{
				yield return null;
			}
		}
		bool bNoTouch = false;
		while( bNoTouch == false)
		{
			while( Input.GetMouseButtonDown( 0) == false)
			{
				if( bForceDestroy == true)
				{
					yield break;
				}
				yield return 0;
			}
			
			if( bForceDestroy == true)
			{
				yield break;
			}
			
			Ray ray = cam_.ScreenPointToRay( Input.mousePosition);
	    	RaycastHit hit = new RaycastHit();
	    	if( Physics.Raycast( ray, out hit) == true)
	    	{
				// Presses that hit anything else are ignored, and the loop waits for the next
				// press.
				if( hit.collider.gameObject == BlockAllIcon.Instance.gameObject && SelectWindow.Instance.gameObject.active == false && EventPlayer.Instance.isRemoveTitle() == false)
				{
					bNoTouch = true;
				}
			}
			yield return 0;
		}
		
		while( Input.GetMouseButtonUp( 0) == false)
		{
			if( bForceDestroy == true)
			{
				yield break;
			}
			yield return 0;
		}
		
		SE.play();
		bTouch = true;
		
		yield return null;
	}
}
