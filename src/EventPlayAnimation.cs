using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimTargetParam
{
	public GameObject Target;
	public string AnimeName;
}

/// <summary>
/// Plays a clip on each target together and ends when none of them is playing.
/// </summary>
[AddComponentMenu("MR/Event/PlayAnimation")]
public class EventPlayAnimation : EventItemBase
{
	public AnimTargetParam[] AnimTarget;
	
	public override IEnumerator play( GameObject obj)
	{
		foreach( AnimTargetParam target in AnimTarget)
		{
			target.Target.SetActiveRecursively( true);
			target.Target.animation.Play( target.AnimeName);
		}
		foreach( AnimTargetParam target in AnimTarget)
		{
			while( target.Target.animation.IsPlaying( target.AnimeName) == true)
			{
				yield return null;
			}
		}
	}
}
