/*
 * A step that fades the screen to covered or to clear over FadeTime, ending when the fade ends.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("MR/Event/Fade")]
public class EventFade : EventItemBase
{
	public bool FadeOut = true;
	public float FadeTime = 0.5f;
	
	public override IEnumerator play( GameObject obj)
	{
		yield return EventPlayer.Instance.StartCoroutine( FadeOut ? Fade.startFadeOut( FadeTime) : Fade.startFadeIn( FadeTime));
	}
}
