using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the steps that turn buttons on and off.
/// </summary>
public abstract class EventChangeButtonBase : EventItemBase
{
	public SESetting SE = new SESetting();
	
	protected void playSE()
	{
		SE.play();
	}
	
	protected void setActiveBtton( GameObject obj, bool bActive)
	{
		obj.active = bActive;
	}
	
	protected void setActiveBttons( GameObject obj, bool bActive)
	{
		obj.SetActiveRecursively( bActive);
	}
}
