/*
 * Plays screen flashes in order, one per FlashConfig entry. Each entry sets the colour, plays its
 * sound, flashes in to 1.0 over inTime, holds for waitTime, then fades to 0.0 over outTime.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlashConfig
{
	public float inTime = 0.5f;
	public float waitTime = 0.5f;
	public float outTime = 0.2f;
	public Color color = new Color(1.0f,1.0f,1.0f,1.0f);
	public SESetting SE = new SESetting();
}

public class EventFlash :EventItemBase {
	public FlashConfig[] Flashs;

	public override IEnumerator play(GameObject obj)
	{
		int count = 0;
		// An empty array plays no flash and only waits one frame.
		while(Flashs.Length > count)
		{
			FlashConfig param = Flashs[count];
			Flash.setColor(param.color);
			param.SE.play();
			yield return EventPlayer.Instance.StartCoroutine( Flash.flash(true,1.0f,param.inTime) );
			yield return new WaitForSeconds(param.waitTime);
			yield return EventPlayer.Instance.StartCoroutine( Flash.flash(false,0.0f,param.outTime) );
			count++;
		}
		yield return null;
	}
}
