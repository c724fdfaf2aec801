using UnityEngine;

/// <summary>
/// Base of the steps that wait for the player's tap.
/// </summary>
public abstract class EventWaitTouch : EventItemBase
{
}
